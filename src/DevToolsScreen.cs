/*
 * Builds the developer tools screen, a paused grid of buttons that edit saved globals and debug
 * switches. Tip, high score and tutorial flag buttons write to Global and save at once, the skin
 * reset goes through SkinManager, and the restart button hides the open menus and stops the game.
 * The two debug toggles write to ConstantsDebugger and can only be used while it is enabled,
 * except that expo mode forces the tutorial toggle on and locks it.
 */
using CyleBex;
using CyleBex.UI;
using UnityEngine;

public class DevToolsScreen : UIScreenComponent
{
    public DevToolsScreen(CrazyUIManager manager, RectTransform parent, float screenWidth) : base(manager, parent, screenWidth) { }

    public override void BuildComponent()
    {
        Screen = Manager.CreateScreen<UIScreen>("Border", Parent, "UI_Screen Dev Tools");
        Screen.Title.Text = "Dev Tools";
        Screen.RectTransform.SetWidth(ScreenWidth);
        Screen.OnShown += PauseManager.Instance.Pause;
        Screen.OnHidden += PauseManager.Instance.Unpause;
        // Four rows by six columns; the single-cell buttons fill column 0 of rows 0 to 3 and the
        // close button takes row 3 across columns 0 to 5.
        var grid = Manager.ApplyDefaultGrid(Screen, 4, 6);

        var closeButton = Manager.CreateButton<UIButton>("Flat", Screen.ContentArea, "UI_Button Close", Screen.Hide);
        Manager.ApplyGrid(closeButton.RectTransform, grid, 3, 0, 3, 5);
        Manager.AddTextToButton(closeButton, "Close");
        
        new UITipsScoreboard(Manager, (RectTransform)Screen.Title.RectTransform.parent, AnchorType.MiddleRight,
                             new Vector2(-28f, 0f), 28f).BuildComponent();

        var button = Manager.CreateButtonWithText("Add 5000 tips", Screen.ContentArea, false, delegate
        {
            Global.Int.Tips += 5000;
            Global.SaveGlobals();
        });
        Manager.ApplyGrid(button.RectTransform, grid, 0, 0);
        
        button = Manager.CreateButton<UIButton>("Flat", Screen.ContentArea, "UI_Button Restart Game", delegate
        {
            // The pause and settings screens are hidden before the game stops, so no menu is left
            // open over it.
            Screen.Hide();
            Manager.HidePauseScreen();
            Manager.HideSettingsScreen();
            GameManager.Instance.StopGame();
        });
        Manager.ApplyGrid(button.RectTransform, grid, 1, 4, 1, 5);
        Manager.AddTextToButton(button, "Restart Game");
        
        // The plate counter widget is given the grid rectangle from cell (0,4) to (0,5) and lays
        // itself out inside it.
        new UISetPlatezDelivered(Manager, Screen.ContentArea, grid.GetRect(0, 4, 0, 5), AnchorType.TopLeft).BuildComponent();

        button = Manager.CreateButton<UIButton>("Flat", Screen.ContentArea, "UI_Button Reset Tips", delegate
        {
            Global.Int.Tips = 0;
            Global.SaveGlobals();
        });
        Manager.ApplyGrid(button.RectTransform, grid, 0, 1);
        Manager.AddTextToButton(button, "Reset Tips");

        button = Manager.CreateButtonWithText("Reset Owned Skins", Screen.ContentArea, "UI_Button Reset Skins", false,
                                              delegate { SkinManager.Instance.DisownAll(); });
        Manager.ApplyGrid(button.RectTransform, grid, 0, 2);
        
        button = Manager.CreateButton<UIButton>("Flat", Screen.ContentArea, "UI_Button Reset Score", delegate
        {
            Global.Int.HighScore = 0;
            Global.SaveGlobals();
        });
        Manager.ApplyGrid(button.RectTransform, grid, 0, 3);
        Manager.AddTextToButton(button, "Reset High Score");

        var preCaption = "Always Show Tutorial: ";
        // The tutorial toggle's label switches between the on and off captions as it is toggled.
        var tutorialButton = Manager.CreateToggleButtonWithText("Flat", preCaption + " on", preCaption + " off", Screen.ContentArea,
                                                                      "UI_Toggle Button Tutorial",
                                                                      delegate (bool toggled)
        {
            ConstantsDebugger.Instance.AlwaysShowTutorial = toggled;
        });

        // In expo mode the toggle is shown as on and cannot be changed, whatever ConstantsDebugger
        // holds.
        if (Constants.ExpoMode)
        {
            tutorialButton.SetToggledState(true);
            tutorialButton.Button.interactable = false;
        }
        else
        {
            tutorialButton.SetToggledState(ConstantsDebugger.Instance.AlwaysShowTutorial);
            // Outside expo mode the toggle starts from the stored debugger value and can only be
            // used when ConstantsDebugger.Enabled is true.
            tutorialButton.Button.interactable = ConstantsDebugger.Enabled;
        }
        Manager.ApplyGrid(tutorialButton.RectTransform, grid, 1, 0, 1, 1);

        var resetTutorialFlag = Manager.CreateButtonWithText("Reset Tutorial Shown Flag", Screen.ContentArea);
        resetTutorialFlag.Button.onClick.AddListener(delegate
        {
            // Both the main and skin tutorial flags are set back to true, so each tutorial appears
            // again, and the button turns itself off until the next show.
            Global.Bool.ShowTutorial = true;
            Global.Bool.ShowSkinTutorial = true;
            Global.SaveGlobals();
            resetTutorialFlag.Button.interactable = false;
        });
        // Each time the screen opens, the reset button is usable only if the main tutorial has
        // already been dismissed.
        Screen.OnShown += delegate { resetTutorialFlag.Button.interactable = !Global.Bool.ShowTutorial; };
        Manager.ApplyGrid(resetTutorialFlag.RectTransform, grid, 1, 2, 1, 3);

        preCaption = "Infinite gas: ";
        var infLivesButton = Manager.CreateToggleButtonWithText("Flat", preCaption + " on", preCaption + " off", Screen.ContentArea,
                                                                      "UI_Toggle Button Infinite Gas",
                                                                      delegate (bool toggled)
        {
            ConstantsDebugger.Instance.InfiniteGas = toggled;
        });
        // Same pattern as the tutorial toggle: it starts from the stored debugger value and is
        // locked unless the debugger is enabled.
        infLivesButton.SetToggledState(ConstantsDebugger.Instance.InfiniteGas);
        infLivesButton.Button.interactable = ConstantsDebugger.Enabled;
        Manager.ApplyGrid(infLivesButton.RectTransform, grid, 2, 0);
    }
}
