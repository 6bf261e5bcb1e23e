using System;
using UnityEngine;

namespace CyleBex.Animations {
	/// <summary>
	/// An abstract animation that fades towards a specified alpha value when it begins.
	/// </summary>
	public abstract class FadeAnimation : ScriptedAnimation {
        /// <summary>
        /// The speed at which the graphic fades
        /// </summary>
        [Tooltip("Speed at which the graphic fades")]
        public Single FadeSpeed = 1f;

        /// <summary>
        /// The alpha value when the animation has completed
        /// </summary>
        [Tooltip("The alpha value when the animation is finished")]
        [Range(0, 1)]
        public Single TargetAlpha = 1f;
        
        /// <summary>
        /// The alpha value to start the animation at
        /// </summary>
		[Range(0, 1)]
        public Single StartAlpha;

        private Single interp;
        
	    protected abstract Single alpha { get; set; }

	    protected override void StartAnimation() {
	        // Jumps straight to StartAlpha, whatever the current alpha is.
	        alpha = StartAlpha;
	        interp = 0;
	    }

	    protected override void UpdateAnimation() {
	        // interp may pass 1 on the last frame, and Mathf.Lerp clamps it, so alpha lands
	        // exactly on TargetAlpha. With FadeSpeed 2 and PlaybackSpeed 1, the fade takes half a
	        // second.
	        if (interp < 1) {
	            interp += Time.deltaTime * FadeSpeed * PlaybackSpeed;
	            alpha = Mathf.Lerp(StartAlpha, TargetAlpha, interp);
	        }
	    }
	}
}
