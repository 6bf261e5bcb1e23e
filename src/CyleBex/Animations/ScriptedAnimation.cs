using System;
using UnityEngine;
using CyleBex.Utility;

namespace CyleBex.Animations {
    /// <summary>
    /// Base for code-driven animations. It handles the start Delay, play state and PlaybackSpeed,
    /// while subclasses supply StartAnimation and UpdateAnimation.
    /// </summary>
    public abstract class ScriptedAnimation : MSBehaviour {
        /// <summary>
        /// How long to wait before starting the animation
        /// </summary>
        [Tooltip("How long to wait before starting the animation")]
        public Single Delay = 0f;

        /// <summary>
        /// Timer used to delay the animation
        /// </summary>
        protected Timer delayTimer;

        /// <summary>
        /// Whether or not the animation is currently playing.
        /// </summary>
        public Boolean IsPlaying { get; protected set; }

        /// <summary>
        /// The playback speed of the animation. Used by every animation extending this class.
        /// </summary>
        [Tooltip("The playback speed of the animation")]
        public Single PlaybackSpeed = 1f;
        
        /// <summary>
        /// Automatically starts the animation on awake.
        /// </summary>
        [Tooltip("Whether or not to play the animation on awake")]
        public Boolean PlayOnAwake = true;

        /// <summary>
        /// Whether or not to play the animation every time the gameObject
        /// gets activated.
        /// </summary>
        [Tooltip("Whether or not to play the animation when the object is enabled")]
        public Boolean PlayOnEnable = true;
        
        /// <summary>
        /// Called when the animation is started. It is recommended to reset the animation here (if applicable).
        /// <b>!! NO SUPERCALLS, AND THIS IS ONLY CALLED IF ANIMATION IS NOT PLAYING !!</b>
        /// </summary>	
        protected abstract void StartAnimation();

        /// <summary>
        /// This will be called during the update loop as long as the animation is playing. This is called
        /// AFTER the delay has been worked off (assuming the delayTimer is not null).
        /// <b>!! NO SUPERCALLS !!</b>
        /// </summary>
        protected abstract void UpdateAnimation();

        protected override void Awake() {
            base.Awake();

            // With PlayOnAwake and PlayOnEnable both set, the OnEnable after Awake finds the
            // animation already playing, so StartAnimation runs once.
            if (PlayOnAwake) {
                Play();
            }
        }

        protected virtual void OnEnable() {
            if (PlayOnEnable) {
                Play();
            }
        }

        protected virtual void OnDisable() {
            // With only PlayOnAwake set, a disabled animation stays stopped after it is
            // re-enabled. With both flags off, it keeps IsPlaying and resumes.
            if (PlayOnEnable || PlayOnAwake) {
                Stop();
            }
        }

        private void Update() {
            if (IsPlaying) {
                // The short-circuit stops advancing the delay timer once it has finished. The
                // delay is advanced by PlaybackSpeed as well.
                if (delayTimer.IsFinished || delayTimer.Update(PlaybackSpeed)) {
                    UpdateAnimation();
                }                
            }
        }

		/// <summary>
		/// Starts the animation by calling start method.
		/// </summary>
        public virtual void Play(Boolean withDelay = true) {
            // Play while already playing neither restarts the animation nor resets its delay.
            if (IsPlaying) {
                return;
            }

            if (withDelay && Delay > 0) {
                delayTimer = Timer.Start(Delay);
            } else {
                // A zero-length timer keeps delayTimer non-null, so Update can read it without a
                // null check.
                delayTimer = Timer.Start(0);
            }
            

            // IsPlaying is set before StartAnimation, so a Stop called inside StartAnimation
            // leaves the animation stopped.
            IsPlaying = true;
            StartAnimation();
        }

        /// <summary>
        /// Stops the animation by simply setting the isPlaying flag to false.
        /// Animations can control their own logic. It is recommended that
        /// extending animations instead override the update method and simply
        /// not do anything when isPlaying is false.
        /// </summary>
        public virtual void Stop() {
            IsPlaying = false;
        }
    }
}
