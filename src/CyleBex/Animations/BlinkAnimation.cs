using System;
using CyleBex.Utility;
using UnityEngine;

namespace CyleBex.Animations {
    /// <summary>
    /// This is an absctract class that simply toggles the visibility of an object
    /// for a specified amount of time. Simply extend this class and implement
    /// the <see cref="visible"/> bool property to create a blink animation for
    /// whatever graphic you want.
    /// </summary>
    public abstract class BlinkAnimation : ScriptedAnimation {
        /// <summary>
        /// How long the graphic is on (in seconds)
        /// </summary>
        [Tooltip("How long the graphic is on (in seconds)")]
        public Single OnLength = 1f;

        /// <summary>
        /// How long the graphic is off (in seconds)
        /// </summary>
        [Tooltip("How long the graphic is off (in seconds)")]
        public Single OffLength = 1f;

        /// <summary>
        /// How long has this graphic been on or off? After this amount of time
        /// has elapsed, it will toggle to the other state. For example, if the
        /// graphic is on for 1 second, it will stay on until timer exceeds this
        /// duration.
        /// </summary>
        protected Timer animationTimer;

        /// <summary>
        /// The visibility of the animation graphic.
        /// </summary>
        protected abstract Boolean visible { get; set; }

        /// <summary>
        /// The first phase length follows the current visibility: a visible graphic waits OnLength
        /// before it hides.
        /// </summary>
        protected override void StartAnimation() {
            SetTimer();
        }

        protected override void UpdateAnimation() {
            // The timer is advanced by PlaybackSpeed, and Blink runs when it reports the current
            // phase is over.
            if (animationTimer.Update(PlaybackSpeed)) {
                Blink();
            }
        }

        /// <summary>
        /// Start the animation timer with the correct duration. If the graphic
        /// is currently visible, then it will start with the onDuration.
        /// Otherwise, it will start with the offDuration.
        /// </summary>
        protected virtual void SetTimer() {
            // Visibility is read when the timer is set, so it must reflect the state the graphic
            // is already in.
            if (visible) {
                animationTimer = Timer.Start(OnLength);
            } else {
                animationTimer = Timer.Start(OffLength);
            }
        }

        /// <summary>
        /// Toggle the visible property, then set the animation timer accordingly.
        /// </summary>
        protected virtual void Blink() {
            // Visibility flips first, so SetTimer picks the length of the new phase; after hiding,
            // that is OffLength.
            visible = !visible;
            SetTimer();
        }
    }
}
