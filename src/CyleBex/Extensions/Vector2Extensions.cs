using UnityEngine;

namespace CyleBex
{
	public static class Vector2Extensions
	{
		/// <summary>
		/// Returns the vector with both components set to value, e.g. default(Vector2).SetAll(46)
		/// is (46, 46). The vector itself is a copy and stays unchanged.
		/// </summary>
		public static Vector2 SetAll(this Vector2 v, float value)
		{
			v.x = value;
			v.y = value;
			return v;
		}
	}
}
