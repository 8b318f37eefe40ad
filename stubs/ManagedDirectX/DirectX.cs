// Stand-in for Managed DirectX (Microsoft.DirectX): the vector and matrix types, with their math
// done by the framework's System.Numerics.
using System.Numerics;

namespace Microsoft.DirectX
{
	public struct Vector2
	{
		public float X, Y;

		public Vector2(float x, float y)
		{
			X = x;
			Y = y;
		}
	}

	public struct Vector3
	{
		public float X, Y, Z;

		public Vector3(float x, float y, float z)
		{
			X = x;
			Y = y;
			Z = z;
		}
	}

	/// <summary>
	/// Row-vector convention: in a * b, a is applied first.
	/// </summary>
	public struct Matrix
	{
		Matrix4x4 m_matrix;

		Matrix(Matrix4x4 matrix)
		{
			m_matrix = matrix;
		}

		public static Matrix Identity { get { return new Matrix(Matrix4x4.Identity); } }

		public void Translate(Vector3 v)
		{
			m_matrix = Matrix4x4.CreateTranslation(v.X, v.Y, v.Z);
		}

		public static Matrix Translation(float x, float y, float z)
		{
			return new Matrix(Matrix4x4.CreateTranslation(x, y, z));
		}

		public static Matrix RotationX(float angle)
		{
			return new Matrix(Matrix4x4.CreateRotationX(angle));
		}

		public static Matrix RotationY(float angle)
		{
			return new Matrix(Matrix4x4.CreateRotationY(angle));
		}

		public static Matrix operator *(Matrix a, Matrix b)
		{
			return new Matrix(a.m_matrix * b.m_matrix);
		}
	}
}
