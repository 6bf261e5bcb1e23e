using System;
using UnityEngine;
using UnityEngine.UI;

namespace CyleBex.Animations {
	/// <summary>
	/// A fade animation that mods a UI text renderer's alpha.
	/// </summary>
	[RequireComponent(typeof(Text))]
	public class FadeText : FadeAnimation {
		/// <summary>
		/// The Text the animation will alter.
		/// </summary>
	    private Text text;

        /// <summary>
        /// Until text is assigned, writing alpha does nothing and reading returns 0. Only the alpha
        /// channel changes, so the colour stays.
        /// </summary>
        public override void Initialize() {
            base.Initialize();
            text = GetComponent<Text>();
        }

		/// <summary>
		/// Checks whether text is null before setting or returning text's alpha value
		/// </summary>
		protected override Single alpha { 
			get {
                return text ? text.color.a : 0;
			} 
			set { 
				if(text) {
					Color color = text.color;
					color.a = value;
					text.color = color;
				}
			}	
		}
	}
}
