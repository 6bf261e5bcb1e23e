namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Specifies the gravity the popups will be biased to.
    /// </summary>
    public enum Gravity
    {
        /// <summary>
        /// Popups will be located towards the top of the view.
        /// </summary>
        TOP = 0x30,

        /// <summary>
        /// Popups will be located towards the bottom of the view.
        /// </summary>
        BOTTOM = 0x50,

        /// <summary>
        /// Popups will be located towards the left of the view
        /// </summary>
        LEFT = 0x03,

        /// <summary>
        /// Popups will be located towards the right of the view
        /// </summary>
        RIGHT = 0x05,

        /// <summary>
        /// Popups will be located towards the horizontal center of the view
        /// </summary>
        CENTER_HORIZONTAL = 0x01
    }
}
