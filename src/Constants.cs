using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Encapsulates all constant values used throughout the codebase.
/// This allows code to reference these constants without hard-coded values throughout classes, making them
/// easier to maintain and document.
/// </summary>
public static class Constants
{
    #region Configurations
    public static bool ExpoMode { get { return false; } }
    public static bool DevMode { get { return false; } }
    #if UNITY_SWITCH
    public static bool DebugPlatformServices = true;
    #endif
    #endregion

    public class Device
    {
        public static bool HapticsSupported { get { return SystemInfo.supportsVibration; } }
    }

    #region Player Preferences
    /// <summary>
    /// Encapsulates values used when accessing Player Preferences.
    /// </summary>
    public static class PlayerPrefs
    {
        public static readonly PlayerPref<int> HighScore = new PlayerPref<int>("highScore", 0);
        public static readonly PlayerPref<int> Tips = new PlayerPref<int>("tipsCount", 0);
        public static readonly PlayerPref<bool> HapticsEnabled = new PlayerPref<bool>("haptics", true);
        public static readonly PlayerPref<bool> MuteMusic = new PlayerPref<bool>("muteMusic", false);
        public static readonly PlayerPref<bool> MuteSound = new PlayerPref<bool>("muteSound", false);

        // Tutorial
        public static readonly PlayerPref<bool> ShowTutorial = new PlayerPref<bool>("showTutorial", true);
        public static readonly PlayerPref<bool> ShowSkinTutorial = new PlayerPref<bool>("showSkinTutorial", true);
        public static readonly PlayerPref<bool> ShowCreditTutorial = new PlayerPref<bool>("showCreditTutorial", true);

        // Misc
        public static readonly PlayerPref<string> ActiveSkin = new PlayerPref<string>("activeSkin", "default");
    }
    #endregion

    public static class PlatformLeaderboards
    {
        public static class PlatezDelivered
        {
            public static string ID
            {
                get
                {
                    return "YOUR_LEADERBOARD_ID";
                }
            }
        }
    }

    public static class Data
    {
        public class Editor
        {
            public const string UnlockableSkinPath = "Data/Unlockable Skin";
            public const string UnlockableSkinFilename = "Unlockable Skin";
            public const string SkinMenuListingPath = "Data/Skin Menu Listing";
            public const string SkinMenuListingFilename = "Skin Menu Listing";
        }
    }

    #region Tutorial
    public static class Tutorial
    {
        public static bool AlwaysShow { get { return Constants.ExpoMode || ConstantsDebugger.Instance.AlwaysShowTutorial; } }
    }
    #endregion

    public const int 
        TargetFramerate = 60,
        UITargetFramerate = 30;
    public const string NumberPlaceholder = "[n]";
    public const float MixerMuteLevel = -100f;
    public const int WHILE_LOOP_BOUNDS = 400;

    #region Shaders

    public static class Shaders
    {
        public static class Crazy
        {
            public const string Path = "Crazy";

            public static class TilingSpriteAtlas
            {
                public const string Path = Crazy.Path + "/Tiling Sprite Atlas";

                public static class Unlit
                {
                    public const string Name = TilingSpriteAtlas.Path + "/Unlit";
                    public static readonly Shader Shader = Shader.Find(Name);

                    public static class Properties
                    {
                        public static readonly int
                            FlashAmount = new ShaderProp("_FlashAmount"),
                            FlashColor = new ShaderProp("_FlashColor"),
                            BuildingScaleX = new ShaderProp("_BuildingScaleX"),
                            BuildingScaleY = new ShaderProp("_BuildingScaleY"),
                            BuildingScaleZ = new ShaderProp("_BuildingScaleZ"),
                            BuildingLocation = new ShaderProp("_BuildingLocation");
                    }
                }
            }
        }

        private struct ShaderProp
        {
            public ShaderProp(string prop)
            {
                this.Name = prop;
                this.ID = Shader.PropertyToID(prop);
            }

            public string Name { get; private set; }
            public int ID { get; private set; }

            /// <summary>
            /// Converts the instance of ShaderProp to an int representing the shader ID, so it can be passed to Shader/Material methods.
            /// </summary>
            /// <param name="prop">The instance of ShaderProp</param>
            public static implicit operator int(ShaderProp prop)
            {
                return prop.ID;
            }
        }
    }

    #endregion

    public static class UI
    {
        public const string
            Prefix = "UI_",
            ImageSuffix = "Image",
            ButtonSuffix = "Button",
            ToggleButtonSuffix = "Toggle " + ButtonSuffix,
            ScreenSuffix = "Screen",
            TextSuffix = "Text",
            ScrollViewSuffix = "Scroll " + "View",
            MaskSuffix = "Mask";

        public const string
            ImageName = Prefix + ImageSuffix,
            ButtonName = Prefix + ButtonSuffix,
            ToggleButtonName = Prefix + ToggleButtonSuffix,
            ScreenName = Prefix + ScreenSuffix,
            TextName = Prefix + TextSuffix,
            ScrollViewName = Prefix + ScrollViewSuffix,
            MaskName = Prefix + MaskSuffix;

        private static Sprite sourcePixel;
        public static Sprite SourcePixel
        {
            get
            {
                if (sourcePixel == null)
                {
                    Texture2D texture = new Texture2D(1, 1);
                    texture.SetPixel(0, 0, UnityEngine.Color.white);
                    texture.Apply();
                    // Pivot is 0.5, 0.5 so that scaling the source pixel preserves world position.
                    sourcePixel = Sprite.Create(texture, new Rect(0f, 0f, 1f, 1f), new Vector2(0.5f, 0.5f));
                }

                return sourcePixel;
            }
        }

        public static readonly UnityEngine.Color DefaultTextColor = new UnityEngine.Color() { r = 1f, g = 0.9803922f, b = 0.2980392f, a = 1f };

        public static class Graphic
        {
            public const bool RaycastTargetDefault = false;
        }

        public static class Icons
        {
            public const string
                BugReport = "Bug",
                Pause = "Pause",
                Settings = "Settings",
                Alert = "Alert",
                Leaderboard = "Leaderboard",
                SoundOn = "Sound_On",
                SoundOff = "Sound_Off",
                HapticOn = "Haptic_On",
                HapticOff = "Haptic_Off",
                MusicOn = "Music_On",
                MusicOff = "Music_Off",
                Coin = "Coin",
                TouchDown = "Touch_Down",
                TouchUp = "Touch_Up",
                Trophy = "Trophy",
                Info = "Info";
        }

        public static class Image
        {
            public const bool PreserveAspectDefault = true;
        }

        public static class Messages
        {
            public const string ComingSoon = "Coming soon!";
        }

        public static class ScreenTitles
        {
            public const string
                Pause = "Paused",
                Settings = "Settings",
                ChangeCar = "Change Car",
                DevTools = "Dev Tools",
                Credits = "Credits";
                
        }

        public static class ScrollViewDefault
        {
            public const ScrollRect.MovementType MovementType = ScrollRect.MovementType.Elastic;
            public const float Elasticity = 0.1f;
            public const bool ScrollHorizontal = false, ScrollVertial = true;
            public const bool Inertia = true;
            public const float DecelerationRate = 0.135f;
            public const float ScrollSensitivity = 1f;
            public const string ViewportName = "UI_Viewport", ContentAreaName = "UI_Content";
        }

        public static class SortingLayers
        {
            public const string
                Default = "Default",
                Overlay = "Overlay",
                Debug = "Debug";

           
        }

        public static class StyleDefProperties
        {
            public const string
                Screen = "Screen",
                Text = "Text",
                Button = "Button",
                Image = "Image";
        }

        public static class Styles
        {
            public const string
                Flat = "Flat",
                Border = "Border",
                BorderNoTitle = "Border-NoTitle",
                Dropshadow = "Dropshadow",
                Invisible = "Invisible";
        }
    }

    #region Analytics


    public static class Analytics
    {
        public const string TutorialID = "beta_tutorial";

        public static class CustomEvent
        {
            public const string NewHighScore = "new_high_score";
        }

        public static class Param
        {
            public const string Score = "score";
        }

        public static class Screen
        {
            public const string Settings = "settings";
            public const string Pause = "pause";
        }

        public static class ScreenEvent
        {
            public const string FromScreen = "from_screen";
        }
    }
    #endregion

    #region Animator
    public static class CarryingPlateAnimator
    {
        public static class Parameters
        {
            public static class Triggers
            {
                public const string
                    ScaleUp = "Scale Up",
                    ScaleDown = "Scale Down";
            }
        }
    }

    public static class TutorialTextAnimator
    {
        public static class Parameters
        {
            public static class Triggers
            {
                public const string
                    FadeOut = "Fade_Out"
                    ;
            }
        }
    }
    #endregion

    #region Scenes
    public enum Scene
    {
        Splash,
        Classic,
        FourPlayer
    }

    public static string GetSceneName(Scene s)
    {
        switch (s)
        {
            case Scene.Splash:
                return Scenes.Splash;
            case Scene.Classic:
                return Scenes.Classic;
            case Scene.FourPlayer:
                return Scenes.FourPlayer;
        }
        return null;
    }
    #endregion
    public static class InputAction
    {
        public const string
            Horizontal = "Horizontal",
            Restart = "Restart",
            Horn = "Horn";
    }

    public static class Color
    {
        public const float
            AlphaOpaque = 1f,
            AlphaInvisible = 0f;
    }

    public static class Globals
    {
        public const bool AutoLoad = true;
    }

    public static class Layers
    {
        public const int UI = 5;
    }

    public static class World
    {
        public const float TileSize = 4f;

        public static class BuildingSearch
        {
            public const int MaxSearchExpandAttempts = 5;
            public const int SearchExpandFactor = 2;
        }
    }

    public static class MainMixer
    {
        public const string Path = "MainMixer";

        public static class Snapshots
        {
            public const string
                SinglePlayer = "Single Player",
                Multiplayer = "Multiplayer";
        }

        public static class MixerGroups
        {
            public static class Master
            {
                public const string
                    Name = "Master",
                    Pitch = "MasterPitch",
                    Volume = "MasterVolume";

                public static class Music
                {
                    public const string
                        Name = "Music",
                        Volume = "MusicVolume",
                        Pitch = "MusicPitch";
                }

                public static class SFX
                {
                    public const string
                        Name = "SFX",
                        Volume = "SFXVolume";

                    public static class Car
                    {
                        public const string Name = SFX.Name + "/Car";

                        public static class Engine
                        {
                            public const string Name = Car.Name + "/Engine";
                        }

                        public static class Horn
                        {
                            public const string Name = Car.Name + "/Horn";
                        }

                        public static class Screech
                        {
                            public const string Name = Car.Name + "/Screech";
                        }
                    }

                    public static class Environment
                    {
                        public const string Name = SFX.Name + "/Environment";
                    }

                    public static class GearShift
                    {
                        public const string Name = SFX.Name + "/GearShift";
                    }

                    public static class System
                    {
                        public const string Name = SFX.Name + "/System";
                    }
                }
            }
        }
    }

    public static class SystemInputAction
    {
        public const string
            MuteAll = "MuteAll",
            MuteMusic = "MuteMusic",
            MuteSFX = "MuteSFX",
            Pause = "Pause",
            TutorialNext = "TutorialNext";
    }

    public static class Tags
    {
        public const string 
            Building = "Building",
            Destructable = "Destructable",
            Grass = "Grass",
            Player = "Player",
            TargetZone = "Target Zone",
            Obstacle = "Obstacle";
    }

    public static class Scenes
    {
        public const string
            Splash = "splash",
            Classic = "classic-main",
            FourPlayer = "classic-4p";
    }

    public static class Material
    {
        public static class STM
        {
            #region UIDropshadowOutline Shader
            public static class UIDropshadowOutline
            {
                public const string
                    ShadowColor = "_ShadowColor",
                    OutlineColor = "_OutlineColor";
            }
            #endregion
        }
    }
}
