using CyleBex;
using System;
using UnityEngine;
using UnityEngine.UI;
using CyleBex.Utility;

/// <summary>
/// Simple UI component for displaying basic visual tutorial
/// </summary>
[RequireComponent(typeof(Image), typeof(RectTransform))]
public class UIAnimatedTouchTutorial : StateMachineBehaviour<UIAnimatedTouchTutorial.AnimationState>
{
	public enum AnimationState
	{
		Slide,
		FadeOut,
		FadeIn,
		Wait,
	}

	/// <summary>
	/// How fast the sprite fades in and out
	/// </summary>
	private const float FADE_SPEED = 16f;

	/// <summary>
	/// How fast the sprite scales in and out
	/// </summary>
	private const float SCALE_SPEED = 4f;

	/// <summary>
	/// The artwork to use for when the screen is being touched
	/// </summary>
	public Sprite TouchDownSprite;

	/// <summary>
	/// The artwork to use for when the screen is not being touched
	/// </summary>
	public Sprite TouchUpSprite;

	/// <summary>
	/// The start position of this tutorial
	/// </summary>
	public Vector2 StartPos;

	/// <summary>
	/// The end position of this tutorial
	/// </summary>
	public Vector2 EndPos;

	/// <summary>
	/// How much the artwork scales to when the screen is being touched
	/// </summary>
	public float TouchDownScale;

	/// <summary>
	/// How fast the animation advances
	/// </summary>
	public float AnimationSpeed;

	/// <summary>
	/// How long to wait between sections of animation
	/// </summary>
	public float WaitTime;

	/// <summary>
	/// Optional predicate that will cause this object to hide itself if it returns true
	/// </summary>
	public Func<bool> HidePredicate;

	/// <summary>
	/// Cached transform of this UI element
	/// </summary>
	private RectTransform rectTransform;

	/// <summary>
	/// Cached image of this UI element
	/// </summary>
	private Image image;

	/// <summary>
	/// Timer for how long still remaining until wait is complete
	/// </summary>
	private float waitTimer;

	/// <summary>
	/// The state to go to after waiting
	/// </summary>
	private AnimationState nextState;

	/// <summary>
	/// Interpolant for position
	/// </summary>
	private float interpolant;

	/// <summary>
	/// Timer for increasing linear position
	/// </summary>
	private float easeTime;

	/// <summary>
	/// The alpha to lerp the sprite to
	/// </summary>
	private float targetAlpha;

	/// <summary>
	/// The alpha to start the lerp from
	/// </summary>
	private float startAlpha;

	/// <summary>
	/// The scale to lerp the sprite to
	/// </summary>
	private Vector3 targetScale;

	/// <summary>
	/// The scale to lerp the sprite from
	/// </summary>
	private Vector3 startScale;

	/// <summary>
	/// Alpha of the sprite that is currently being shown
	/// </summary>
	private float Alpha
	{
		get
		{
			return image.color.a;
		}

		set
		{
			// Rebuilds the colour, keeping rgb and replacing only alpha.
			image.color = new Color
			{
				a = value,
				r = image.color.r,
				g = image.color.g,
				b = image.color.b,
			};
		}
	}

	public override void Initialize()
	{
		rectTransform = (RectTransform)transform;
		image = GetComponent<Image>();
		image.sprite = TouchUpSprite;

		// Wait does nothing on leave, so it is set as the previous state before the first
		// transition into FadeIn.
		lastState = AnimationState.Wait;
		SetState(AnimationState.FadeIn);
		base.Initialize();
	}

	protected override void LeaveState(AnimationState state)
	{
		switch (state)
		{
			case AnimationState.Slide:
				break;

			case AnimationState.FadeOut:
				// Leaving FadeOut queues FadeIn after the wait. The loop runs FadeIn, Wait, Slide,
				// FadeOut, Wait, then FadeIn again.
				nextState = AnimationState.FadeIn;
				// Alpha is forced to exactly 0 so the next FadeIn starts from fully transparent.
				Alpha = 0f;

				// HidePredicate is checked only here, once per loop, so the hint hides only while
				// it is invisible.
				var hide = HidePredicate == null ? false : HidePredicate();
				if (hide)
				{
					gameObject.SetActive(false);
				}
				break;

			case AnimationState.FadeIn:
				// Leaving FadeIn queues Slide to follow the wait.
				nextState = AnimationState.Slide;
				break;

			case AnimationState.Wait:
				break;
		}
	}

	protected override void EnterState(AnimationState state)
	{
		ResetInterpolant();

		switch (state)
		{
			case AnimationState.Slide:
				break;

			case AnimationState.FadeOut:
				image.sprite = TouchUpSprite;
				startAlpha = Alpha;
				targetAlpha = 0f;
				startScale = transform.localScale;
				targetScale = Vector3.one;
				break;

			case AnimationState.FadeIn:
				// Each loop restarts from StartPos, because Slide leaves the sprite at EndPos.
				rectTransform.anchoredPosition = StartPos;
				startAlpha = Alpha;
				targetAlpha = 1f;
				startScale = transform.localScale;
				targetScale = Vector3.one * TouchDownScale;
				break;

			case AnimationState.Wait:
				waitTimer = WaitTime;
				break;
		}
	}

	protected override void UpdateState(AnimationState state)
	{
		UpdateInterpolant();

		switch (state)
		{
			case AnimationState.Slide:
				rectTransform.anchoredPosition = Vector3.Lerp(StartPos, EndPos, interpolant);

				if (interpolant >= 1f)
				{
					SetState(AnimationState.FadeOut);
				}
				break;

			case AnimationState.FadeOut:
			case AnimationState.FadeIn:
				// Alpha finishes when interpolant reaches 1/16 (0.0625) and scale finishes at 1/4
				// (0.25). The state ends at scaleTime 1, so fades only use the first quarter of
				// the eased curve.
				var time = interpolant * FADE_SPEED;
				Alpha = Mathf.Lerp(startAlpha, targetAlpha, time);

				var scaleTime = interpolant * SCALE_SPEED;
				rectTransform.localScale = Vector3.Lerp(startScale, targetScale, scaleTime);

				// Swaps to the pressed artwork once, when the scale-in is halfway through.
				if (state == AnimationState.FadeIn && scaleTime >= 0.5f && image.sprite != TouchDownSprite)
				{
					image.sprite = TouchDownSprite;
				}

				if (scaleTime >= 1f)
				{
					SetState(AnimationState.Wait);
				}
				break;

			case AnimationState.Wait:
				waitTimer -= Time.deltaTime;

				if (waitTimer <= 0f)
				{
					SetState(nextState);
				}
				break;
		}
	}

	private void ResetInterpolant()
	{
		interpolant = 0f;
		easeTime = 0f;
	}

	private void UpdateInterpolant()
	{
		// easeTime reaches 1 after 1/AnimationSpeed seconds; for example, a speed of 2 takes 0.5
		// s. With a speed of 0 the animation never advances.
		easeTime += Time.deltaTime * AnimationSpeed;

		// Pinned to exactly 1 so the >= 1 checks in UpdateState always fire and the ease is never
		// evaluated past its end.
		if (easeTime >= 1f)
		{
			interpolant = 1f;
		}
		else
		{
			interpolant = Easing.QuadInOut(easeTime);
		}
	}
}
