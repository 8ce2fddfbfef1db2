/*
 * Turns a bitmap's pixels or a model's mesh vertices into flat arrays of ImageData3D points, each
 * with a position, a color and an active flag. Bitmap pixels are laid out in the Z = 0 plane,
 * centered on the image middle. Mesh vertices keep their positions, start gray and are marked
 * inactive.
 */
using System;
using System.Drawing;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace Tron
{
	public class ImageData3D : Object
	{
		public bool Active;
		public float X;
		public float Y;
		public float Z;
		public Color Color;
		/// <summary>
		/// None of the GenerateData methods set Key.
		/// </summary>
		public KeyFrame Key;
	}
	
	// implements the pseudo - scan converter
	public class ObjectScanConverter
	{
		// generates the data for a image stored in a *.bmp
		public static ImageData3D[] GenerateData( string bmpFile, Color transparent )
		{
			int index = 0;
			Bitmap bmp = (Bitmap) System.Drawing.Image.FromFile( bmpFile );
			// Integer division happens before the float conversion: a width of 5 gives 2, so x
			// spans -2..2.
			float width	= bmp.Width / 2;
			float height = bmp.Height / 2;
			
			// One slot per pixel in row-major order. Every slot is filled, so skipped transparent
			// pixels remain inactive entries at the origin.
			ImageData3D[] input = new ImageData3D[bmp.Width*bmp.Height];

			for( int i = 0;i < bmp.Width * bmp.Height;i++ )
				input[i] = new ImageData3D();
			
			for( int y = 0;y < bmp.Height;y++ )
			{
				for( int x = 0;x < bmp.Width;x++ )
				{
					Color color = bmp.GetPixel(x,y);
					// Only RGB is compared; alpha is ignored.
					if(	( color.R == transparent.R ) &&
						( color.G == transparent.G ) &&
						( color.B == transparent.B ) )
						continue;
					index = x + y * bmp.Width;
					input[index].Active = true;
					input[index].X = x - width;
                    input[index].Y = y - height;
					input[index].Z = 0;
					input[index].Color = color;
				}
			}
			bmp.Dispose();
			return input;
		}
		
		public static ImageData3D[] GenerateData( string bmpFile )
		{
			int index = 0;
			Bitmap bmp = (Bitmap) System.Drawing.Image.FromFile( bmpFile );
			float width	= bmp.Width / 2;
			float height = bmp.Height / 2;
			ImageData3D[] input = new ImageData3D[bmp.Width*bmp.Height];

			for( int i = 0;i < bmp.Width * bmp.Height;i++ )
				input[i] = new ImageData3D();
			
			for( int y = 0;y < bmp.Height;y++ )
			{
				for( int x = 0;x < bmp.Width;x++ )
				{
					index = x + y * bmp.Width;
					input[index].Active = true;
					input[index].X = x - width;
                    input[index].Y = y - height;
					input[index].Z = 0;
					input[index].Color = bmp.GetPixel( x,y );
				}
			}
			bmp.Dispose();
			return input;
		}
		
		public static ImageData3D[] GenerateData( Model model )
		{
			ImageData3D[] input = new ImageData3D[model.Mesh.NumberVertices];
			VertexBuffer vb = model.Mesh.VertexBuffer;
			// Reads NumberVertices vertices as PositionNormalTexVertex, so the mesh must use that
			// vertex layout. The Unlock below must follow.
			PositionNormalTexVertex[] vertices = (PositionNormalTexVertex[]) vb.Lock( 0, typeof( PositionNormalTexVertex ), 
				LockFlags.DoNotWait, model.Mesh.NumberVertices );
			
			for( int i = 0;i < model.Mesh.NumberVertices;i++ )
			{
				input[i] = new ImageData3D();
				// Mesh points start inactive, unlike bitmap pixels.
				input[i].Active = false;
				input[i].X = vertices[i].Position.X;
				input[i].Y = vertices[i].Position.Y;
				input[i].Z = vertices[i].Position.Z;
				input[i].Color = Color.Gray;
			}
			model.Mesh.VertexBuffer.Unlock();
			return input;
		}
	}
}
