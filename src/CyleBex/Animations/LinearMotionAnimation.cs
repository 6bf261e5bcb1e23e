using System;
using CyleBex.Utility;
using CyleBex.Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace CyleBex.Animations {
    /// <summary>
    /// Moves the transform in world space at a constant Velocity, either indefinitely or for
    /// Duration when HasDuration is set.
    /// </summary>
    public class LinearMotionAnimation : ScriptedAnimation {
        /// <summary>
        /// Velocity of linear motion
        /// </summary>
        [Tooltip("Velocity of linear motion")]
        public Vector3 Velocity;

        /// <summary>
        /// Whether or not this animation has a fixed duration. If false, then this will
        /// never "finish," or call its parents.
        /// </summary>
        [Tooltip("Whether or not this animation has a duriation")]
        public Boolean HasDuration;

        /// <summary>
        /// The duration of linear motion
        /// </summary>
        [Tooltip("The duration of linear motion")]
        public Single Duration;

        /// <summary>
        /// Whether or not to reset the position when staring the animation
        /// </summary>
        [Tooltip("Whether or not to reset the position on animation restart")]
        public Boolean ResetPosition;

        /// <summary>
        /// Timer that keeps track of the durationf of the animation.
        /// </summary>
        private Timer durationTimer;

        /// <summary>
        /// The position of the parent transform at the start of the animation.
        /// </summary>
        private Vector3 initialPosition;

        public override void Initialize() {
            base.Initialize();

            // This world position is what ResetPosition restores. Later moves of the object do not
            // update it.
            initialPosition = transform.position;
        }

        protected override void StartAnimation() {
            // Started even without HasDuration, but only consulted when HasDuration is set.
            durationTimer = Timer.Start(Duration);

            if (ResetPosition) {
                transform.position = initialPosition;
            }
        }

        protected override void UpdateAnimation() {            
            if (HasDuration) {
                // On the frame the duration ends, the object is not moved.
                if (durationTimer.Update(PlaybackSpeed)) {
                    Stop();
                    return;                 
                }                
            }

            // Velocity is in world units per second, e.g. (2,0,0) at PlaybackSpeed 0.5 moves one
            // unit per second.
            transform.position += (Velocity * Time.deltaTime * PlaybackSpeed);
        }
    }
}
