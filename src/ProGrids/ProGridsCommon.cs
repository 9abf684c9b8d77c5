/*
 * Helpers for grid snapping: vector masks that keep or drop one axis, a scale factor for each snap
 * unit, two marker attributes for classes, and extensions for transform arrays, vector sums and
 * camera visibility.
 */
using UnityEngine;

namespace ProGrids
{
	public static class pg_Enum
	{
		/// <summary>
		/// Zeroes the given axis and keeps the other two; negative axes mask the same way, and any
		/// other value returns v unchanged. For example, (1,2,3) with Y gives (1,0,3).
		/// </summary>
		public static Vector3 InverseAxisMask(Vector3 v, Axis axis)
		{
			switch(axis)
			{
				case Axis.X:
				case Axis.NegX:
					return Vector3.Scale(v, new Vector3(0f, 1f, 1f));

				case Axis.Y:
				case Axis.NegY:
					return Vector3.Scale(v, new Vector3(1f, 0f, 1f));

				case Axis.Z:
				case Axis.NegZ:
					return Vector3.Scale(v, new Vector3(1f, 1f, 0f));

				default:
					return v;
			}
		}

		/// <summary>
		/// Keeps only the given axis, so (1,2,3) with Y gives (0,2,0).
		/// </summary>
		public static Vector3 AxisMask(Vector3 v, Axis axis)
		{
			switch(axis)
			{
				case Axis.X:
				case Axis.NegX:
					return Vector3.Scale(v, new Vector3(1f, 0f, 0f));

				case Axis.Y:
				case Axis.NegY:
					return Vector3.Scale(v, new Vector3(0f, 1f, 0f));

				case Axis.Z:
				case Axis.NegZ:
					return Vector3.Scale(v, new Vector3(0f, 0f, 1f));

				default:
					return v;
			}
		}

		/// <summary>
		/// Meter maps to 1, and any unlisted unit also falls back to 1.
		/// </summary>
		public static float SnapUnitValue(SnapUnit su)
		{
			switch(su)
			{
				case SnapUnit.Meter:
					return 1f;

				case SnapUnit.Centimeter:
					return 0.01f;

				case SnapUnit.Millimeter:
					return 0.001f;

				case SnapUnit.Inch:
					return 0.025399987f;

				case SnapUnit.Foot:
					return 0.3048f;

				case SnapUnit.Yard:
					return 0.9144f;

				case SnapUnit.Parsec:
					return 5f;

				default:
					return 1f;
			}
		}
	}

	[System.AttributeUsage(System.AttributeTargets.Class, AllowMultiple=false, Inherited=true)]
	public class ProGridsNoSnapAttribute : System.Attribute {}
	[System.AttributeUsage(System.AttributeTargets.Class, AllowMultiple=false, Inherited=true)]
	public class ProGridsConditionalSnapAttribute : System.Attribute {}

	public static class PGExtensions
	{
		public static bool Contains(this Transform[] t_arr, Transform t)
		{
			// Linear scan that stops at the first match; an empty array returns false.
			for (int i = 0; i < t_arr.Length; i++)
				if (t_arr[i] == t) return true;

			return false;
		}

		public static float Sum(this Vector3 v)
		{
			return v[0] + v[1] + v[2];
		}

		/**
		 *	Returns true if world point is contained within camera view frustum.
		 */
		public static bool InFrustum(this Camera cam, Vector3 point)
		{
			// Viewport x and y within 0 to 1 mean on screen, and z below 0 means behind the
			// camera; the far plane is not checked.
			Vector3 planar = cam.WorldToViewportPoint(point);
			return planar.x >= 0 && planar.x <= 1 &&
				planar.y >= 0 && planar.y <= 1 &&
				planar.z >= 0;
		}
	}
}
