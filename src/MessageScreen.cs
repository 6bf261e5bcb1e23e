/*
 * Shows a text message on an untitled, paused screen with an OK button that hides it. Show puts in
 * the text and then grows or shrinks the screen so its height fits that text, keeping the space
 * around the text unchanged.
 */
using UnityEngine;
using CyleBex.UI;
using UnityEngine.UI;
using CyleBex;

public class MessageScreen : UIScreenComponent
{
    private const float OK_BUTTON_HEIGHT = 28f;
    private const float OK_BUTTON_WIDTH = 101f;
    private const float CONTENT_PADDING = 9f;
    private const int TEXT_SIZE = 24;
    private UIUnityText messageText;

    public MessageScreen(CrazyUIManager manager, RectTransform parent, float screenWidth) : base(manager, parent, screenWidth) { }

    public override void BuildComponent()
    {
        Screen = Manager.CreateScreen<UIScreen>("Border-NoTitle", Parent, "UI_Screen Message");
        Screen.RectTransform.SetWidth(ScreenWidth);
        Screen.OnShown += PauseManager.Instance.Pause;
        Screen.OnHidden += PauseManager.Instance.Unpause;

        var okButton = Manager.CreateButtonWithText("OK", Screen.ContentArea, false, Screen.Hide);
        okButton.RectTransform.SetAnchors(AnchorType.BottomCenter);
        okButton.RectTransform.SetSize(OK_BUTTON_WIDTH, OK_BUTTON_HEIGHT);
        okButton.RectTransform.anchoredPosition = new Vector2(0f, 14f);

        messageText = Manager.CreateText<UIUnityText>("Flat", string.Empty, Screen.ContentArea, "UI_Text Message", false);
        messageText.RectTransform.SetAnchors(AnchorType.Stretch);
        // The bottom 37 units of the content area stay free for the OK button, which is anchored
        // at the bottom centre.
        messageText.RectTransform.SetStretchPositions(0f, 37f, 0f, 0f);
        messageText.BestFit = false;
        messageText.Size = TEXT_SIZE;
        messageText.HorizontalOverflow = HorizontalWrapMode.Wrap;
        // Vertical overflow is allowed so preferredHeight gives the full wrapped height, which
        // ResizeToText then uses as the screen height.
        messageText.VerticalOverflow = VerticalWrapMode.Overflow;
        messageText.AlignByGeometry = true;
        messageText.Alignment = TextAnchor.MiddleCenter;
    }

    public void Show(string message)
    {
        if (messageText.Text != message)
            messageText.Text = message;
        ResizeToText();
        Screen.Show();
    }

    private void ResizeToText()
    {
        // Everything around the text keeps its size: with a screen 200 high and text 150 high the
        // offset is 50, and a preferred text height of 90 gives a 140-high screen.
        float textOffset = Screen.RectTransform.GetHeight() - messageText.RectTransform.GetHeight();
        float newScreenHeig = messageText.UnityText.preferredHeight + textOffset;
        Screen.RectTransform.SetHeight(newScreenHeig);
    }
}
