namespace CyleBex.UI
{
	/// <summary>
	/// Anchor presets for a RectTransform, named vertical part first as in Unity's anchor presets:
	/// a point anchor (TopLeft ... BottomCenter) or a stretch along one or both axes.
	/// </summary>
	public enum AnchorType
	{
		TopLeft,
		TopCenter,
		TopRight,
		MiddleLeft,
		MiddleCenter,
		MiddleRight,
		BottomLeft,
		BottomCenter,
		/// <summary>Full width, at the top.</summary>
		TopStretch,
		/// <summary>Full height, at the left.</summary>
		StretchLeft,
		/// <summary>Full width and height.</summary>
		Stretch
	}
}
