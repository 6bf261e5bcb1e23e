/*
 * Builds the car skin picker: a paused, titled screen with a close button, a scrolling list of
 * skin options, a tips scoreboard and an optional animated swipe hint. The skin list can only be
 * filled once the skin manager has its skins, so it is built at once if the manager is ready or
 * later from a one-shot initialization listener. The swipe hint clears its persisted flag the
 * first time the player scrolls the list partway.
 */
using CyleBex;
using CyleBex.Events;
using CyleBex.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ChangeCarScreen : UIScreenComponent
{
    public ChangeCarScreen(CrazyUIManager manager, RectTransform parent, float width) : base(manager, parent, width) { }

    public override void BuildComponent()
    {
        Screen = Manager.CreateScreen<UIScreen>("Border", Parent, "UI_Screen Change Car");
        Screen.Title.Text = "Change Car";
        Screen.RectTransform.SetWidth(ScreenWidth);
        Screen.TargetFramerate = 60;
        // Game time is paused for as long as the screen is visible and resumed when it hides.
        Screen.OnShown += PauseManager.Instance.Pause;
        Screen.OnHidden += PauseManager.Instance.Unpause;

        // The second number is the column count, since the skin sub-grid reuses it as
        // grid.Columns; the close button spans cells (3,0) to (3,5).
        var grid = Manager.ApplyDefaultGrid(Screen, 4, 6);
        var closeButton = Manager.CreateButtonWithText("Close", Screen.ContentArea, null, false, Screen.Hide);
        Manager.ApplyGrid(closeButton.RectTransform, grid, 3, 0, 3, 5);

        var scrollView = Manager.CreateScrollView("UI_Scroll View Skins", Screen.ContentArea, null, false, true, true,
                                                   0.135f, 1f);
        var scrollViewRect = (RectTransform)scrollView.transform;
        Manager.ApplyGrid(scrollViewRect, grid, 0, 0, 2, 5);
        // In a Unity ScrollRect a normalized position of 1 is the top, so the list opens scrolled
        // to its first row.
        scrollView.verticalNormalizedPosition = 1f;

        if (SingletonMB<SkinManager>.Instance && SingletonMB<SkinManager>.Instance.IsInitialized)
        {
            PopulateSkinsList(scrollView, grid.Columns);
        }
        else
        {
            // Declared as null first so the anonymous method can refer to itself and remove its
            // own listener after the first matching event.
            EventDispatcher.EventDelegate<InitializedEvent> del = null;
            del = delegate (InitializedEvent e)
            {
                // Initialization events for every type reach this listener, so any type other than
                // SkinManager is ignored and the listener stays registered.
                if (e.Type != typeof(SkinManager))
                    return;
                PopulateSkinsList(scrollView, grid.Columns);
                // Skin options built late are announced with a forced skin change event.
                EventDispatcher.Dispatch(EventCache.ForceSkinChanged);
                EventDispatcher.RemoveListener(del);
            };
            EventDispatcher.AddListener(del);
        }

        new UITipsScoreboard(Manager, (RectTransform)Screen.Title.RectTransform.parent, AnchorType.MiddleRight,
                             new Vector2(-28f, 0f), 28f).BuildComponent();

        if (Global.Bool.ShowSkinTutorial || Constants.Tutorial.AlwaysShow || Constants.DevMode) 
            AddTouchTutorial(scrollView);
    }

    private void PopulateSkinsList(ScrollRect scrollView, int columns)
    {
        var skins = SingletonMB<SkinManager>.Instance.Skins;
        // One sub-grid row per skin, with the same column count as the screen grid, so each skin
        // option gets a full row.
        var subGrid = Manager.ApplyDefaultGrid(scrollView.content, skins.Length, columns);
        // One extra vertical cell spacing is added to the content height, and the content is moved
        // back to y 0 after the resize.
        scrollView.content.SetHeight(scrollView.content.GetHeight() + subGrid.CellSpacing.y);
        scrollView.content.SetYPos(0f);

        for (int i = 0; i < skins.Length; i++)
            new SkinOption(Manager, this, scrollView.content, skins[i], subGrid.SubgridRow(i), 30f, 6f).BuildComponent();

        scrollView.verticalNormalizedPosition = 1f;
    }

    private void AddTouchTutorial(ScrollRect scrollView)
    {
        var x = 126f;
        var y = 50.5f;
        new AnimatedTouchTutorial(Manager, Screen.ContentArea, new Vector2(75f, 75f), AnchorType.MiddleCenter,
                                  new Vector2(x, -y), new Vector2(x, y), delegate ()
                                  {
                                      // The hint counts as done only when the list sits strictly
                                      // between the top and the bottom; at exactly 0 or 1 it
                                      // returns false and the flag stays set.
                                      if (scrollView.verticalNormalizedPosition == 0)
                                          return false;
                                      if (scrollView.verticalNormalizedPosition < 1f)
                                      {
                                          Global.Bool.ShowSkinTutorial = false;
                                          Global.Bool.Save();
                                          return true;
                                      }
                                      else
                                          return false;
                                  }).BuildComponent();
    }
}
