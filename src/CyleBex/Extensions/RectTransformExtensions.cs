using UnityEngine;

namespace CyleBex.UI
{
	/// <summary>
	/// Layout shortcuts for RectTransforms. Positions are anchoredPosition (the pivot's place
	/// relative to the anchors); sizes are the real rect size whatever the anchors; stretch
	/// positions are insets from the parent's edges, as the inspector shows them (Top, Bottom,
	/// Left, Right). Pivots are left to the caller.
	/// </summary>
	public static class RectTransformExtensions
	{
		#region Anchors
		/// <summary>
		/// Sets anchorMin and anchorMax to the preset; pivot, position and size fields are kept.
		/// </summary>
		public static void SetAnchors(this RectTransform t, AnchorType anchor)
		{
			Vector2 min, max;
			switch (anchor)
			{
				case AnchorType.TopLeft: min = max = new Vector2(0f, 1f); break;
				case AnchorType.TopCenter: min = max = new Vector2(0.5f, 1f); break;
				case AnchorType.TopRight: min = max = new Vector2(1f, 1f); break;
				case AnchorType.MiddleLeft: min = max = new Vector2(0f, 0.5f); break;
				case AnchorType.MiddleCenter: min = max = new Vector2(0.5f, 0.5f); break;
				case AnchorType.MiddleRight: min = max = new Vector2(1f, 0.5f); break;
				case AnchorType.BottomLeft: min = max = new Vector2(0f, 0f); break;
				case AnchorType.BottomCenter: min = max = new Vector2(0.5f, 0f); break;
				case AnchorType.TopStretch: min = new Vector2(0f, 1f); max = new Vector2(1f, 1f); break;
				case AnchorType.StretchLeft: min = new Vector2(0f, 0f); max = new Vector2(0f, 1f); break;
				default: min = new Vector2(0f, 0f); max = new Vector2(1f, 1f); break;
			}
			t.anchorMin = min;
			t.anchorMax = max;
		}
		#endregion

		#region Stretching
		/// <summary>
		/// Stretches over the whole parent, inset by padding on every side.
		/// </summary>
		public static void StretchToFill(this RectTransform t, float padding = 0f)
		{
			t.SetStretchPositions(padding, padding, padding, padding);
		}

		/// <summary>
		/// Stretches over the whole parent with the given insets from its top, bottom, left and
		/// right edges (a negative inset reaches past the edge).
		/// </summary>
		public static void SetStretchPositions(this RectTransform t, float top, float bottom, float left, float right)
		{
			t.SetAnchors(AnchorType.Stretch);
			t.offsetMin = new Vector2(left, bottom);
			t.offsetMax = new Vector2(-right, -top);
		}

		/// <summary>
		/// Sets only the top and bottom insets, for anchors that stretch vertically.
		/// </summary>
		public static void SetVerticalStretchPositions(this RectTransform t, float top, float bottom)
		{
			t.offsetMin = new Vector2(t.offsetMin.x, bottom);
			t.offsetMax = new Vector2(t.offsetMax.x, -top);
		}

		/// <summary>
		/// Sets only the left and right insets, for anchors that stretch horizontally.
		/// </summary>
		public static void SetHorizontalStretchPositions(this RectTransform t, float left, float right)
		{
			t.offsetMin = new Vector2(left, t.offsetMin.y);
			t.offsetMax = new Vector2(-right, t.offsetMax.y);
		}

		/// <summary>
		/// Moves the left edge to the given inset and keeps the right edge where it is.
		/// </summary>
		public static void SetLeft(this RectTransform t, float left)
		{
			t.offsetMin = new Vector2(left, t.offsetMin.y);
		}
		#endregion

		#region Position
		public static void SetXPos(this RectTransform t, float x)
		{
			t.anchoredPosition = new Vector2(x, t.anchoredPosition.y);
		}

		public static void SetYPos(this RectTransform t, float y)
		{
			t.anchoredPosition = new Vector2(t.anchoredPosition.x, y);
		}

		/// <summary>
		/// Places the rect at a rectangle given relative to the anchor point, with y up: for
		/// TopLeft anchors, the cell rectangles of a LayoutGrid (x right, y down as negative values).
		/// </summary>
		public static void TransformToRect(this RectTransform t, Rect rect)
		{
			t.offsetMin = rect.position;
			t.offsetMax = rect.position + rect.size;
		}
		#endregion

		#region Size
		/// <summary>
		/// sizeDelta is the size minus the parent span between the anchors, so that span is kept
		/// and only the difference changes. The pivot stays in place.
		/// </summary>
		public static void SetWidth(this RectTransform t, float width)
		{
			Vector2 sizeDelta = t.sizeDelta;
			sizeDelta.x = width - (t.rect.width - sizeDelta.x);
			t.sizeDelta = sizeDelta;
		}

		public static void SetHeight(this RectTransform t, float height)
		{
			Vector2 sizeDelta = t.sizeDelta;
			sizeDelta.y = height - (t.rect.height - sizeDelta.y);
			t.sizeDelta = sizeDelta;
		}

		public static void SetSize(this RectTransform t, float width, float height)
		{
			t.SetWidth(width);
			t.SetHeight(height);
		}

		public static void SetSize(this RectTransform t, Vector2 size)
		{
			t.SetSize(size.x, size.y);
		}

		public static float GetWidth(this RectTransform t)
		{
			return t.rect.width;
		}

		public static float GetHeight(this RectTransform t)
		{
			return t.rect.height;
		}

		public static Vector2 GetSize(this RectTransform t)
		{
			return t.rect.size;
		}
		#endregion
	}
}
