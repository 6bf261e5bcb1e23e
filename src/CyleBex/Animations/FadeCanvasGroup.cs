using System;
using UnityEngine;

namespace CyleBex.Animations {
	/// <summary>
	/// A fade animation that mods a canvas group's alpha.
	/// </summary>
	[RequireComponent(typeof(CanvasGroup))]
	public class FadeCanvasGroup : FadeAnimation {
		/// <summary>
		/// The canvas group the animation will alter.
		/// </summary>
	    private CanvasGroup group;

        /// <summary>
        /// Until group is assigned, writing alpha does nothing and reading it returns 0.
        /// </summary>
        public override void Initialize() {
            base.Initialize();
            group = GetComponent<CanvasGroup>();
        }

		/// <summary>
		/// Checks whether canvas group is null before setting or returning group's alpha value
		/// </summary>
		protected override Single alpha { 
			get {
                return group ? group.alpha : 0;
			} 
			set { 
				if(group) {
					group.alpha = value;
				}
			}	
		}
	}
}
