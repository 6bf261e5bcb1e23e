/*
 * Debug widget that shows the plates delivered scoreboard with a plus button beside it. Each press
 * increments the saved score and passes the new value to the game manager's DDA. The button can
 * only be pressed while a game is running, tracked through the game started and stopped events.
 */
using CyleBex;
using CyleBex.Events;
using CyleBex.UI;
using UnityEngine;

public class UISetPlatezDelivered : CrazyUIManagerComponent
{
    private UIButton addButton, subtractButton;
    private Rect rect;
    private AnchorType anchor;

    public UISetPlatezDelivered(CrazyUIManager manager, RectTransform parent, Rect rect, AnchorType anchor) : base(manager, parent)
    {
        this.rect = rect;
        this.anchor = anchor;
    }

    public override void BuildComponent()
    {
        // The empty container takes the given anchor and rectangle; both children are squares as
        // tall as this container.
        var rt = Manager.CreateEmpty("UI_Platez Delivered Modifier", Parent);
        rt.SetAnchors(anchor);
        rt.TransformToRect(rect);

        addButton = Manager.CreateButtonWithText("+\nplatez delivered", rt, false, delegate
        {
            Global.Int.Score++;
            GameManager.Instance.DDA.SetPlatesDelivered(Global.Int.Score);
        });
        // A right-middle pivot with zero offset puts the button's right edge on the container's
        // right edge.
        addButton.RectTransform.pivot = new Vector2(1f, 0.5f);
        addButton.RectTransform.SetAnchors(AnchorType.MiddleRight);
        addButton.RectTransform.anchoredPosition = Vector2.zero;
        addButton.RectTransform.SetSize(rt.GetHeight(), rt.GetHeight());

        var scoreboardParent = Manager.CreateEmpty("UI_Scoreboard Parent", rt);
        // Mirror of the add button: a left-middle pivot holds the scoreboard square against the
        // left edge.
        scoreboardParent.pivot = new Vector2(0f, 0.5f);
        scoreboardParent.SetAnchors(AnchorType.MiddleLeft);
        scoreboardParent.anchoredPosition = Vector2.zero;
        scoreboardParent.SetSize(rt.GetHeight(), rt.GetHeight());
        new UIPlatezScoreboard(Manager, scoreboardParent, AnchorType.MiddleCenter, Vector2.zero, rt.GetHeight(), false).BuildComponent();

        // The current running state is read once here, and the two event listeners keep the button
        // in step after that.
        SetInteractible(GameManager.Instance.GameRunning);
        AddEventListeners();
    }

    private void AddEventListeners()
    {
        EventDispatcher.AddListener<GameStartedEvent>(Event_GameStarted);
        EventDispatcher.AddListener<GameStoppedEvent>(Event_GameStopped);
    }

    private void SetInteractible(bool i)
    {
        addButton.Button.interactable = i;
    }
    private void Event_GameStopped(GameStoppedEvent e)
    {
        SetInteractible(false);
    }
    private void Event_GameStarted(GameStartedEvent e)
    {
        SetInteractible(true);
    }
}
