using System;
using UnityEngine;

namespace CyleBex.Animations {
	/// <summary>
	/// A fade animation that mods a sprite renderer's alpha.
	/// </summary>
	[RequireComponent(typeof(SpriteRenderer))]
	public class FadeSprite : FadeAnimation {
		/// <summary>
		/// The sprite renderer the animation will alter.
		/// </summary>
	    private SpriteRenderer sprite;

        /// <summary>
        /// Until sprite is assigned, writing alpha does nothing and reading returns 0. Only the
        /// alpha channel changes, so the tint stays.
        /// </summary>
        public override void Initialize() {
            base.Initialize();
            sprite = GetComponent<SpriteRenderer>();
        }

		/// <summary>
		/// Checks whether sprite is null before setting or returning sprite's alpha value
		/// </summary>
		protected override Single alpha { 
			get {
                return sprite ? sprite.color.a : 0;
			} 
			set { 
				if(sprite) {
					Color color = sprite.color;
					color.a = value;
					sprite.color = color;
				}
			}	
		}
	}
}
