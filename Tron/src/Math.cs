using System;
using Microsoft.DirectX;

namespace Tron
{
	///////////////////////////////////////////////////////////////////////////////////
	///@class	Math
	///@brief	Stellt einige Mathfunktionen bereit
	///////////////////////////////////////////////////////////////////////////////////
	public class Math
	{
		///////////////////////////////////////////////////////////////////////////////////
		///@fn Matrix MatrixAxes(Vector3 xAxis, Vector3 yAxis, Vector3 zAxis)
		///@brief Erstellt eine Matrix aus den übergebenen Achsen
		///@param xAxis X Achse
		///@param yAxis Y Achse
		///@param zAxis Z Achse
		///////////////////////////////////////////////////////////////////////////////////
		public static Matrix MatrixAxes(Vector3 xAxis, Vector3 yAxis, Vector3 zAxis)
		{
			return new Matrix
			{
				M11 = xAxis.X,
				M12 = xAxis.Y,
				M13 = xAxis.Z,
				M14 = 0.0f,
				M21 = yAxis.X,
				M22 = yAxis.Y,
				M23 = yAxis.Z,
				M24 = 0.0f,
				M31 = zAxis.X,
				M32 = zAxis.Y,
				M33 = zAxis.Z,
				M34 = 0.0f,
				M41 = 0.0f,
				M42 = 0.0f,
				M43 = 0.0f,
				M44 = 1.0f,
			};
		}

		///////////////////////////////////////////////////////////////////////////////////
		///@fn Matrix MatrixToTex2DMatrix(Matrix matrix)
		///@brief Wandelt die Matrix in eine Matrix für eine 2D-Textur um
		///@param matrix umzuwandelde Matrix
		///////////////////////////////////////////////////////////////////////////////////
		public static Matrix MatrixToTex2DMatrix(Matrix matrix)
		{
			return new Matrix
			{
				M11 = matrix.M11,
				M12 = matrix.M12,
				M13 = matrix.M14,
				M14 = 0.0f,
				M21 = matrix.M21,
				M22 = matrix.M22,
				M23 = matrix.M24,
				M24 = 0.0f,
				M31 = matrix.M41,
				M32 = matrix.M42,
				M33 = matrix.M44,
				M34 = 0.0f,
				M41 = 0.0f,
				M42 = 0.0f,
				M43 = 0.0f,
				M44 = 1.0f,
			};
		}
	}
}
