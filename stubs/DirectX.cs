// Stand-in for Managed DirectX 1.1 (Microsoft.DirectX), which needs Windows and no registry serves:
// the vector and matrix maths the engine calls, written from its callers (row-vector convention).
using System;
using System.IO;

namespace Microsoft.DirectX
{
	public struct Vector2
	{
		public float X;
		public float Y;

		public Vector2(float x, float y) { X = x; Y = y; }
	}

	public struct Vector3
	{
		public float X;
		public float Y;
		public float Z;

		public Vector3(float x, float y, float z) { X = x; Y = y; Z = z; }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.X + b.X, a.Y + b.Y, a.Z + b.Z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.X - b.X, a.Y - b.Y, a.Z - b.Z); }
		public static Vector3 operator *(Vector3 a, float s) { return new Vector3(a.X * s, a.Y * s, a.Z * s); }

		internal static float Dot(Vector3 a, Vector3 b) { return a.X * b.X + a.Y * b.Y + a.Z * b.Z; }

		public static Vector3 Cross(Vector3 a, Vector3 b)
		{
			return new Vector3(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
		}

		public static Vector3 Normalize(Vector3 v)
		{
			float length = (float)Math.Sqrt(Dot(v, v));
			return length == 0 ? v : v * (1.0f / length);
		}
	}

	public struct Matrix
	{
		public float M11, M12, M13, M14;
		public float M21, M22, M23, M24;
		public float M31, M32, M33, M34;
		public float M41, M42, M43, M44;

		public static Matrix Identity
		{
			get { return new Matrix { M11 = 1, M22 = 1, M33 = 1, M44 = 1 }; }
		}

		public static Matrix operator *(Matrix a, Matrix b)
		{
			float[] x = a.ToArray(), y = b.ToArray(), r = new float[16];
			for (int i = 0; i < 4; i++)
				for (int j = 0; j < 4; j++)
					for (int k = 0; k < 4; k++)
						r[i * 4 + j] += x[i * 4 + k] * y[k * 4 + j];
			return FromArray(r);
		}

		float[] ToArray()
		{
			return new float[] { M11, M12, M13, M14, M21, M22, M23, M24, M31, M32, M33, M34, M41, M42, M43, M44 };
		}

		static Matrix FromArray(float[] r)
		{
			return new Matrix
			{
				M11 = r[0], M12 = r[1], M13 = r[2], M14 = r[3],
				M21 = r[4], M22 = r[5], M23 = r[6], M24 = r[7],
				M31 = r[8], M32 = r[9], M33 = r[10], M34 = r[11],
				M41 = r[12], M42 = r[13], M43 = r[14], M44 = r[15],
			};
		}

		public static Matrix Translation(Vector3 v)
		{
			Matrix m = Identity;
			m.M41 = v.X; m.M42 = v.Y; m.M43 = v.Z;
			return m;
		}

		public static Matrix Scaling(Vector3 v)
		{
			return new Matrix { M11 = v.X, M22 = v.Y, M33 = v.Z, M44 = 1 };
		}

		public static Matrix RotationX(float angle)
		{
			float c = (float)Math.Cos(angle), s = (float)Math.Sin(angle);
			Matrix m = Identity;
			m.M22 = c; m.M23 = s; m.M32 = -s; m.M33 = c;
			return m;
		}

		public static Matrix RotationY(float angle)
		{
			float c = (float)Math.Cos(angle), s = (float)Math.Sin(angle);
			Matrix m = Identity;
			m.M11 = c; m.M13 = -s; m.M31 = s; m.M33 = c;
			return m;
		}

		public static Matrix RotationZ(float angle)
		{
			float c = (float)Math.Cos(angle), s = (float)Math.Sin(angle);
			Matrix m = Identity;
			m.M11 = c; m.M12 = s; m.M21 = -s; m.M22 = c;
			return m;
		}

		// Rodrigues' rotation about a normalised axis, in the same sense as RotationX/Y/Z.
		public static Matrix RotationAxis(Vector3 axis, float angle)
		{
			Vector3 n = Vector3.Normalize(axis);
			float c = (float)Math.Cos(angle), s = (float)Math.Sin(angle), t = 1 - c;
			Matrix m = Identity;
			m.M11 = t * n.X * n.X + c;       m.M12 = t * n.X * n.Y + s * n.Z; m.M13 = t * n.X * n.Z - s * n.Y;
			m.M21 = t * n.X * n.Y - s * n.Z; m.M22 = t * n.Y * n.Y + c;       m.M23 = t * n.Y * n.Z + s * n.X;
			m.M31 = t * n.X * n.Z + s * n.Y; m.M32 = t * n.Y * n.Z - s * n.X; m.M33 = t * n.Z * n.Z + c;
			return m;
		}

		public static Matrix LookAtLH(Vector3 eye, Vector3 at, Vector3 up)
		{
			Vector3 z = Vector3.Normalize(at - eye);
			Vector3 x = Vector3.Normalize(Vector3.Cross(up, z));
			Vector3 y = Vector3.Cross(z, x);
			return new Matrix
			{
				M11 = x.X, M12 = y.X, M13 = z.X,
				M21 = x.Y, M22 = y.Y, M23 = z.Y,
				M31 = x.Z, M32 = y.Z, M33 = z.Z,
				M41 = -Vector3.Dot(x, eye), M42 = -Vector3.Dot(y, eye), M43 = -Vector3.Dot(z, eye), M44 = 1,
			};
		}

		public static Matrix PerspectiveFovLH(float fovy, float aspect, float zn, float zf)
		{
			float ys = 1.0f / (float)Math.Tan(fovy / 2);
			return new Matrix { M11 = ys / aspect, M22 = ys, M33 = zf / (zf - zn), M34 = 1, M43 = -zn * zf / (zf - zn) };
		}
	}

	/// <summary>A readable and writable stream over bytes.</summary>
	public class GraphicsStream : MemoryStream
	{
		public GraphicsStream(byte[] buffer, int index, int count) : base(buffer, index, count, true, true) { }
		public GraphicsStream() { }
	}
}
