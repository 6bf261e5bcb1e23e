/*
 * Holds the layout settings and hide condition for an animated tutorial touch icon. The
 * constructor only stores them, and nothing is created until BuildComponent runs. BuildComponent
 * makes a tilted image under Parent and hands the stored values and constants to a
 * UIAnimatedTouchTutorial attached to that image.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using CyleBex;
using CyleBex.UI;

public class AnimatedTouchTutorial : CrazyUIManagerComponent
{
    public Vector2 Size { get; private set; }
    public AnchorType Anchor { get; private set; }
    public Vector2 StartPos { get; private set; }
    public Vector2 EndPos { get; private set; }
    private Func<bool> HidePredicate;

    // Icon data
    private const string ICON_TOUCH_DOWN = "Touch_Down";
    private const string ICON_TOUCH_UP = "Touch_Up";

    // Other
    private const float TUTORIAL_WAIT_TIME = .3f;
    /// <summary>
    /// These timing and scale values are only passed through to UIAnimatedTouchTutorial, which
    /// defines their units.
    /// </summary>
    private const float TUTORIAL_ANIM_SPEED = 1.8f;
    private const float TUTORIAL_TOUCH_DOWN_SCALE = .9f;
    private const float TUTORIAL_ICON_ANGLE = 35;

    public AnimatedTouchTutorial(CrazyUIManager manager, RectTransform parent, Vector2 size, AnchorType anchor, Vector2 startPos, Vector2 endPos, Func<bool> hidePredicate) : base(manager, parent)
    {
        Size = size;
        Anchor = anchor;
        StartPos = startPos;
        EndPos = endPos;
        HidePredicate = hidePredicate;
    }

    public override void BuildComponent()
    {
        var spriteTouchDown = Manager.IconDatabase.GetIcon(ICON_TOUCH_DOWN);
        var spriteTouchUp = Manager.IconDatabase.GetIcon(ICON_TOUCH_UP);
        // The image starts out showing the touch-down sprite, placed at StartPos.
        var touchIcon = Manager.CreateImage("UI_Image Touch Tutorial", Parent, spriteTouchDown, true, false);
        touchIcon.rectTransform.SetAnchors(Anchor);
        touchIcon.rectTransform.SetSize(Size);
        touchIcon.rectTransform.anchoredPosition = StartPos;
        // Tilts the icon 35 degrees about z.
        touchIcon.rectTransform.localRotation = Quaternion.Euler(0, 0, TUTORIAL_ICON_ANGLE);

        var animatedTouch = touchIcon.gameObject.AddComponent<UIAnimatedTouchTutorial>();
        animatedTouch.TouchDownSprite = spriteTouchDown;
        animatedTouch.TouchUpSprite = spriteTouchUp;
        animatedTouch.StartPos = StartPos;
        animatedTouch.EndPos = EndPos;
        animatedTouch.AnimationSpeed = TUTORIAL_ANIM_SPEED;
        animatedTouch.WaitTime = TUTORIAL_WAIT_TIME;
        animatedTouch.TouchDownScale = TUTORIAL_TOUCH_DOWN_SCALE;
        animatedTouch.HidePredicate = HidePredicate;
        // Initialize is called last, after every field of the animator has been set.
        animatedTouch.Initialize();
    }
}
