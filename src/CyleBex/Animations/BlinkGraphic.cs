using System;
using UnityEngine;
using UnityEngine.UI;

namespace CyleBex.Animations {
    /// <summary>
    /// An animation that simply alternates visibility of a graphic at specified intervals.
    /// </summary>
    [RequireComponent(typeof(Graphic))]
    public class BlinkGraphic : BlinkAnimation {
        private const Single INVISIBLE = 0;

        /// <summary>
        /// The UI Graphic that gets blinked.
        /// </summary>
        private Graphic graphic;

        /// <summary>
        /// The initial alpha of the graphic (used for visible)
        /// </summary>
        private Single initialAlpha;

        /// <summary>
        /// Overrides visibility such that if the alpha is zero, then it counts as invisible, regardless of the bool.
        /// </summary>
        protected override Boolean visible {
            get {
                // Visibility is read from the alpha itself. A missing graphic counts as hidden.
                return graphic && graphic.color.a != 0;
            }
            set {
                // Setting the state it already has leaves the alpha untouched, so a partial alpha
                // is not replaced by initialAlpha.
                if (value == visible) {
                    return;
                }

                Color color = graphic.color;                
                color.a = value ? initialAlpha : INVISIBLE;
                graphic.color = color;
            }
        }

        public override void Initialize() {
            graphic = GetComponent<Graphic>();
            initialAlpha = graphic.color.a;

            // A graphic authored fully transparent would never reappear, so it blinks on at full
            // opacity instead.
            if (initialAlpha == 0) {
                initialAlpha = 1f;
            }

            base.Initialize();
        }
    }
}
