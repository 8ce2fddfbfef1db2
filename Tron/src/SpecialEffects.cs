/*
 * Animates a mesh in place: each static method locks its vertex buffer, rewrites every vertex's Z
 * from a sine of time, writes the array back and unlocks, so X and Y stay fixed.
 */
using System;
using Microsoft.DirectX.Direct3D;

namespace Tron
{
	/// <summary>
	/// Summary description for SpecialEffects.
	/// </summary>
	public class SpecialEffects
	{
		public SpecialEffects()
		{
		}
		static public void Wave(Mesh mesh, float time, float turbulence, float speed)
		{
			VertexBuffer vb = mesh.VertexBuffer;

			// The mesh's vertex layout must match PositionNormalTexVertex for this cast and the
			// Position writes to line up.
			PositionNormalTexVertex[] verts = (PositionNormalTexVertex[])vb.Lock(0, 
				typeof (PositionNormalTexVertex), LockFlags.DoNotWait,
				new int[] {mesh.NumberVertices});

			// Speed scales the amplitude; for example, X*turbulence = π/2 with Y = 0 and time = 0
			// gives sin(π/2) = 1, so Z equals speed.
			for(int i = 0; i < mesh.NumberVertices; i++)
				verts[i].Position.Z = (float)(System.Math.Sin(verts[i].Position.X * turbulence + System.Math.Sin(verts[i].Position.Y * turbulence) + (time))) * speed;

			mesh.SetVertexBufferData(verts, LockFlags.DoNotWait);
			mesh.VertexBuffer.Unlock();
		}

		static public void Blob(Mesh mesh, float time, float turbulence, float speed)
		{
			VertexBuffer vb = mesh.VertexBuffer;

			PositionNormalTexVertex[] verts = (PositionNormalTexVertex[])vb.Lock(0, 
				typeof (PositionNormalTexVertex), LockFlags.DoNotWait,
				new int[] {mesh.NumberVertices});

			// Phase comes from the vertex index, not position, so adjacent indices move out of
			// step, and turbulence scales how fast time advances.
			for(int i = 0; i < mesh.NumberVertices; i++)
				verts[i].Position.Z = (float)(System.Math.Sin((i + time * turbulence))) * speed;

			mesh.SetVertexBufferData(verts, LockFlags.DoNotWait);
			mesh.VertexBuffer.Unlock();
		}
	}
}
