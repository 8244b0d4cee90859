using UnityEngine;

namespace GARRITIX
{
		public static class MatrixExtension
		{
				/// <summary>
				/// Length of each column of the upper-left 3x3; translation is ignored. A diagonal of
				/// 2, 3, 4 gives (2, 3, 4).
				/// </summary>
				public static Vector3 GetScale (this Matrix4x4 mat)
				{
						return new Vector3 (Vector3.Magnitude (new Vector3 (mat.m00, mat.m10, mat.m20)),
				                    Vector3.Magnitude (new Vector3 (mat.m01, mat.m11, mat.m21)), 
				                    Vector3.Magnitude (new Vector3 (mat.m02, mat.m12, mat.m22)));
				}

				public static float GetDeterminant (this Matrix4x4 mat)
				{
						// Determinant of the upper-left 3x3 only. A diagonal of 2, 3, 4 gives 24,
						// and negating one axis gives -24.
						return mat.m00 * mat.m11 * mat.m22 + mat.m01 * mat.m12 * mat.m20 + mat.m02 * mat.m10 * mat.m21 - mat.m02 * mat.m11 * mat.m20 - mat.m01 * mat.m10 * mat.m22 - mat.m00 * mat.m12 * mat.m21;
				}
		}

}
