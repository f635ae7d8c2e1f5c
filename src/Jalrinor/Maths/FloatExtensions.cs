using UnityEngine;

namespace Jalrinor.Maths
{
	public static class FloatExtensions
	{
		/// <summary>
		/// True when the two values are no further apart than tolerance.
		/// </summary>
		public static bool Equal(this float value, float other, float tolerance)
		{
			return Mathf.Abs(value - other) <= tolerance;
		}
	}
}
