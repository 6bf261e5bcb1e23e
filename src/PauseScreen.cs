/*
 * Builds the pause menu: a titled screen that pauses the game while visible and holds two buttons
 * on a two-row grid, one opening the settings screen and one closing the menu.
 */
using UnityEngine;
using CyleBex.UI;
using CyleBex;

public class PauseScreen : UIScreenComponent
{
    public PauseScreen(CrazyUIManager manager, RectTransform parent, float screenWidth) : base(manager, parent, screenWidth) { }

    public override void BuildComponent()
    {
        Screen = Manager.CreateScreen<UIScreen>("Border", Parent, "UI_Screen Pause");
        Screen.Title.Text = "Paused";
        Screen.RectTransform.SetWidth(ScreenWidth);
        Screen.OnShown += PauseManager.Instance.Pause;
        Screen.OnHidden += PauseManager.Instance.Unpause;
        var grid = Manager.ApplyDefaultGrid(Screen, 2, 4);
        
        var settingsButton = Manager.CreateButtonWithText("Settings", Screen.ContentArea, true, Manager.ShowSettingsScreen);
        settingsButton.RectTransform.SetAnchors(AnchorType.TopLeft);
        // Each button fills one horizontal strip of the grid: settings takes strip 0 and close
        // takes strip 1.
        settingsButton.RectTransform.TransformToRect(grid.GetHorizontalRect(0));
        settingsButton.AddNavParent(Screen);

        var closeButton = Manager.CreateButtonWithText("Close", Screen.ContentArea, false, Screen.Hide);
        closeButton.RectTransform.SetAnchors(AnchorType.TopLeft);
        closeButton.RectTransform.TransformToRect(grid.GetHorizontalRect(1));
    }
}
