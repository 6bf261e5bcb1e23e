/*
 * Builds the settings screen, a three-row grid of buttons that open other screens and toggles for
 * sound, music and haptics. Sound and music toggles send mute events through the event dispatcher,
 * while haptics writes straight to Global, and all globals are saved when the screen hides. In
 * expo mode a Dev Tools button takes the cell that otherwise holds the achievements button.
 */
using CyleBex;
using CyleBex.Events;
using CyleBex.UI;
using UnityEngine;

public class SettingsScreen : UIScreenComponent
{
    public UIButton ChangeCarButton;

    public SettingsScreen(CrazyUIManager manager, RectTransform parent, float screenWidth) : base(manager, parent, screenWidth) { }

    public override void BuildComponent()
    {
        Screen = Manager.CreateScreen<UIScreen>("Border", Parent, "UI_Screen Settings");
        Screen.Title.Text = "Settings";
        Screen.RectTransform.SetWidth(ScreenWidth);
        Screen.OnShown += PauseManager.Instance.Pause;
        Screen.OnHidden += PauseManager.Instance.Unpause;
        // Haptic_OnToggled only changes Global.Bool without saving, so this save on hide keeps
        // that setting.
        Screen.OnHidden += Global.SaveGlobals;
        var grid = Manager.ApplyDefaultGrid(Screen, 3, 4);

        // Kept as a public field, unlike the other buttons; it spans cells (0,0) to (0,1).
        ChangeCarButton = Manager.CreateButtonWithText("Change Car", Screen.ContentArea, true, Manager.ShowChangeCarScreen);
        Manager.ApplyGrid(ChangeCarButton.RectTransform, grid, 0, 0, 0, 1);
        ChangeCarButton.AddNavParent(Screen);

        if (Constants.ExpoMode)
        {
            var devToolsButton = Manager.CreateButtonWithText("Dev Tools", Screen.ContentArea, false, Manager.ShowDevToolsScreen);
            Manager.ApplyGrid(devToolsButton.RectTransform, grid, 0, 2);
        }
        else
        {
            var viewCreditsButton = Manager.CreateButtonWithIcon("Trophy", Screen.ContentArea, false, Achievements_OnClicked);
            Manager.ApplyGrid(viewCreditsButton.RectTransform, grid, 0, 2);
        }

        var leaderboardButton = Manager.CreateButtonWithIcon("Leaderboard", Screen.ContentArea, false, Leaderboards_OnClicked);
        Manager.ApplyGrid(leaderboardButton.RectTransform, grid, 0, 3);

        var muteAllToggle = Manager.CreateToggleButtonWithIcons("Sound_On", "Sound_Off", Screen.ContentArea, MuteAll_OnToggled);
        Manager.ApplyGrid(muteAllToggle.RectTransform, grid, 1, 0);
        // Toggled means on, so the stored mute flag is inverted: with MuteSound false the toggle
        // starts toggled.
        muteAllToggle.SetToggledState(!Global.Bool.MuteSound);

        var muteMusicToggle = Manager.CreateToggleButtonWithIcons("Music_On", "Music_Off", Screen.ContentArea, MuteMusic_OnToggled);
        muteMusicToggle.SetToggledState(!Global.Bool.MuteMusic);
        Manager.ApplyGrid(muteMusicToggle.RectTransform, grid, 1, 1);

        var hapticsToggle = Manager.CreateToggleButtonWithIcons("Haptic_On", "Haptic_Off", Screen.ContentArea, Haptic_OnToggled);
        hapticsToggle.SetToggledState(Global.Bool.HapticsEnabled);
        Manager.ApplyGrid(hapticsToggle.RectTransform, grid, 1, 2);
        // On devices without haptics the button is still placed, but it cannot be toggled.
        hapticsToggle.Toggleable = Constants.Device.HapticsSupported;
        var creditsButton = Manager.CreateButtonWithIcon("Info", Screen.ContentArea, false, CreditsButton_OnClick);
        Manager.ApplyGrid(creditsButton.RectTransform, grid, 1, 3);
        
        var closeButton = Manager.CreateButtonWithText("Close", Screen.ContentArea, false, Screen.Hide);
        Manager.ApplyGrid(closeButton.RectTransform, grid, 2, 0, 2, 3);
    }

    private void Achievements_OnClicked()
    {
        Manager.ShowDialog("Coming soon!");
    }

    private void MuteAll_OnToggled(bool state)
    {
        // The toggle state means sound on, so it is inverted into the mute value for the main
        // mixer.
        EventDispatcher.Dispatch(EventCache.GetMuteEvent(AudioMixerType.Main, !state));
    }

    private void MuteMusic_OnToggled(bool state)
    {
        EventDispatcher.Dispatch(EventCache.GetMuteEvent(AudioMixerType.Music, !state));
    }

    private void Haptic_OnToggled(bool state)
    {
        Global.Bool.HapticsEnabled = state;
    }

    private void Leaderboards_OnClicked()
    {
        PlatformServices.Instance.ShowLeaderboard();
    }

    private void CreditsButton_OnClick()
    {
        Manager.ShowCreditsScreen();
    }
}
