/*
 * Draws a sky box: a unit cube of 36 prebuilt vertices, one textured quad (two triangles) per
 * face, kept in a managed vertex buffer that the constructor fills once. Callers put at least six
 * Texture objects into TextureList before rendering; until then IsEmpty is true and Render draws
 * nothing. On each call Render moves the cube to Engine.ActiveCamera's position. It then turns off
 * culling, lighting and depth testing, sets its own projection and draws the six faces from
 * consecutive six-vertex blocks, each with its own texture. Afterwards it turns culling, lighting
 * and depth back on and restores the saved projection.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace Tron
{
	///////////////////////////////////////////////////////////////////////////////////
	///@class	SkyBox
	///@brief	Zeichnet eine Himmelsbox
	///////////////////////////////////////////////////////////////////////////////////
	public class SkyBox
	{
		/// <summary>
		/// Sequential layout keeps the fields in declaration order: position, diffuse colour,
		/// texture coordinates. That is the order the fixed-function pipeline expects for this FVF,
		/// so reordering the fields or the flags would scramble the vertex data.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		private struct SkyBoxVertex
		{
			///@brief VertexFormatdefinition
			public static readonly VertexFormats FVF = VertexFormats.Diffuse|VertexFormats.Texture1|VertexFormats.Position;
			///@brief 3D Position
			public Vector3 m_Position;
			///@brief Diffuse-Farbe
			public int m_Color;
			///@brief Texturkoordinaten
			public Vector2 m_TexCoords;
		};

		///@brief Vertexbuffer für die Skybox
		private VertexBuffer m_VB;
		///@brief Texturen für die Skybox
		private ArrayList m_TextureList = new ArrayList();
		///@brief WorldMatrix
		private Matrix m_World = new Matrix();
	
		///////////////////////////////////////////////////////////////////////////////////
		///@fn void SkyBox()
		///@brief Konstruktor
		///////////////////////////////////////////////////////////////////////////////////
		public SkyBox()
		{
			//Array aus Skybox-Vertexformat
			SkyBoxVertex[] SkyBoxVertices = new SkyBoxVertex[36];

			//Vertexbuffer allokieren
			m_VB = new VertexBuffer( typeof(SkyBoxVertex), 36,
				Engine.DeviceD3D, Usage.WriteOnly, SkyBoxVertex.FVF, Pool.Managed );

			//Vertices mit Werten füllen
			SkyBoxVertices[0].m_Position	= new Vector3(-1.0f,  1.0f, 1.0f);
			// Every vertex is opaque white. Lighting is off while the box is drawn, so a white
			// diffuse colour modulated with the texture leaves the texels unchanged.
			SkyBoxVertices[0].m_Color		= System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb();
			// Vertices 0 to 5 lie on the plane z = +1. Texture u rises with x and v rises as y
			// falls, so (-1, 1) maps to (0, 0) and (1, -1) maps to (1, 1).
			SkyBoxVertices[0].m_TexCoords	= new Vector2(0.0f, 0.0f);

			SkyBoxVertices[1].m_Position	= new Vector3(-1.0f, -1.0f, 1.0f);
			SkyBoxVertices[1].m_Color		= System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb(); ;
			SkyBoxVertices[1].m_TexCoords	= new Vector2(0.0f, 1.0f);

			SkyBoxVertices[2].m_Position	= new Vector3(1.0f, -1.0f,  1.0f);
			SkyBoxVertices[2].m_Color		= System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb(); ;
			SkyBoxVertices[2].m_TexCoords	= new Vector2(1.0f, 1.0f);


			SkyBoxVertices[3].m_Position	= new Vector3(-1.0f,  1.0f, 1.0f);
			SkyBoxVertices[3].m_Color		= System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb(); ;
			SkyBoxVertices[3].m_TexCoords	= new Vector2(0.0f, 0.0f);

			SkyBoxVertices[4].m_Position	= new Vector3(1.0f, -1.0f,  1.0f);
			SkyBoxVertices[4].m_Color		= System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb(); ;
			SkyBoxVertices[4].m_TexCoords	= new Vector2(1.0f, 1.0f);

			SkyBoxVertices[5].m_Position	= new Vector3(1.0f,  1.0f, 1.0f);
			SkyBoxVertices[5].m_Color		= System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb(); ;
			SkyBoxVertices[5].m_TexCoords	= new Vector2(1.0f, 0.0f);


			// Vertices 6 to 11 lie on z = -1. Here u falls as x rises ((-1, 1) maps to (1, 0)),
			// which mirrors the image so it reads the right way when seen from inside the cube.
			SkyBoxVertices[6].m_Position	= new Vector3(-1.0f,  1.0f, -1.0f);
			SkyBoxVertices[6].m_Color		= System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb(); ;
			SkyBoxVertices[6].m_TexCoords	= new Vector2(1.0f, 0.0f);
			

			SkyBoxVertices[7].m_Position	= new Vector3(-1.0f, -1.0f, -1.0f);
			SkyBoxVertices[7].m_Color		= System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb();
			SkyBoxVertices[7].m_TexCoords	= new Vector2(1.0f, 1.0f);
			
			SkyBoxVertices[8].m_Position	= new Vector3(1.0f, -1.0f, -1.0f);
			SkyBoxVertices[8].m_Color		= System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb();;
			SkyBoxVertices[8].m_TexCoords	= new Vector2(0.0f, 1.0f);

			SkyBoxVertices[9].m_Position	= new Vector3(-1.0f,  1.0f, -1.0f);
			SkyBoxVertices[9].m_Color		= System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb();;
			SkyBoxVertices[9].m_TexCoords	= new Vector2(1.0f, 0.0f);
			
			SkyBoxVertices[10].m_Position	= new Vector3(1.0f, -1.0f, -1.0f);
			SkyBoxVertices[10].m_Color		= System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb(); ;
			SkyBoxVertices[10].m_TexCoords	= new Vector2(0.0f, 1.0f);
			
			SkyBoxVertices[11].m_Position	= new Vector3(1.0f,  1.0f, -1.0f);
			SkyBoxVertices[11].m_Color		= System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb(); ;
			SkyBoxVertices[11].m_TexCoords	= new Vector2(0.0f, 0.0f);


			// Vertices 12 to 17 lie on y = +1. u rises with x, and v goes from 0 at z = -1 to 1 at
			// z = +1.
			SkyBoxVertices[12].m_Position	= new Vector3(-1.0f,  1.0f,  1.0f);
			SkyBoxVertices[12].m_Color		= System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb(); ;
			SkyBoxVertices[12].m_TexCoords	= new Vector2(0.0f, 1.0f);
				
			SkyBoxVertices[13].m_Position	= new Vector3(-1.0f,  1.0f, -1.0f);
			SkyBoxVertices[13].m_Color		= System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb(); ;
			SkyBoxVertices[13].m_TexCoords	= new Vector2(0.0f, 0.0f);

			SkyBoxVertices[14].m_Position	= new Vector3(1.0f,  1.0f, -1.0f);
			SkyBoxVertices[14].m_Color		= System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb(); ;
			SkyBoxVertices[14].m_TexCoords	= new Vector2(1.0f, 0.0f);
			
			SkyBoxVertices[15].m_Position	= new Vector3(-1.0f,  1.0f, 1.0f);
			SkyBoxVertices[15].m_Color		= System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb();
			SkyBoxVertices[15].m_TexCoords	= new Vector2(0.0f, 1.0f);
			
			SkyBoxVertices[16].m_Position	= new Vector3(1.0f,  1.0f, -1.0f);
			SkyBoxVertices[16].m_Color		= System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb(); ;
			SkyBoxVertices[16].m_TexCoords	= new Vector2(1.0f, 0.0f);
			
			SkyBoxVertices[17].m_Position	= new Vector3(1.0f,  1.0f, 1.0f);
			SkyBoxVertices[17].m_Color		= System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb();;
			SkyBoxVertices[17].m_TexCoords	= new Vector2(1.0f, 1.0f);

				
			// Vertices 18 to 23 lie on y = -1. u rises with x, and v goes from 0 at z = +1 to 1 at
			// z = -1.
			SkyBoxVertices[18].m_Position	= new Vector3(-1.0f, -1.0f, 1.0f);
			SkyBoxVertices[18].m_Color		= System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb(); ;
			SkyBoxVertices[18].m_TexCoords	= new Vector2(0.0f, 0.0f);
				
			SkyBoxVertices[19].m_Position	= new Vector3(-1.0f, -1.0f, -1.0f);
			SkyBoxVertices[19].m_Color		= System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb(); ;
			SkyBoxVertices[19].m_TexCoords	= new Vector2(0.0f, 1.0f);
				
			SkyBoxVertices[20].m_Position	= new Vector3(1.0f, -1.0f, -1.0f);
			SkyBoxVertices[20].m_Color		= System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb(); ;
			SkyBoxVertices[20].m_TexCoords	= new Vector2(1.0f, 1.0f);

			SkyBoxVertices[21].m_Position	= new Vector3(-1.0f, -1.0f, 1.0f);
			SkyBoxVertices[21].m_Color		= System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb();
			SkyBoxVertices[21].m_TexCoords	= new Vector2(0.0f, 0.0f);
			
			SkyBoxVertices[22].m_Position	= new Vector3(1.0f, -1.0f, -1.0f);
			SkyBoxVertices[22].m_Color		= System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb(); ;
			SkyBoxVertices[22].m_TexCoords	= new Vector2(1.0f, 1.0f);
			
			SkyBoxVertices[23].m_Position	= new Vector3(1.0f, -1.0f,  1.0f);
			SkyBoxVertices[23].m_Color		= System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb(); ;
			SkyBoxVertices[23].m_TexCoords	= new Vector2(1.0f, 0.0f);


			// Vertices 24 to 29 lie on x = -1. u rises with z and v rises as y falls.
			SkyBoxVertices[24].m_Position	= new Vector3(-1.0f, -1.0f, 1.0f);
			SkyBoxVertices[24].m_Color		= System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb(); ;
			SkyBoxVertices[24].m_TexCoords	= new Vector2(1.0f, 1.0f);
			
			SkyBoxVertices[25].m_Position	= new Vector3(-1.0f, -1.0f, -1.0f);
			SkyBoxVertices[25].m_Color		= System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb(); ;
			SkyBoxVertices[25].m_TexCoords	= new Vector2(0.0f, 1.0f);
			
			SkyBoxVertices[26].m_Position	= new Vector3(-1.0f,  1.0f, -1.0f);
			SkyBoxVertices[26].m_Color		= System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb(); ;
			SkyBoxVertices[26].m_TexCoords	= new Vector2(0.0f, 0.0f);

		
			SkyBoxVertices[27].m_Position	= new Vector3(-1.0f, -1.0f, 1.0f);
			SkyBoxVertices[27].m_Color		= System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb();
			SkyBoxVertices[27].m_TexCoords	= new Vector2(1.0f, 1.0f);
			
			SkyBoxVertices[28].m_Position	= new Vector3(-1.0f,  1.0f, -1.0f);
			SkyBoxVertices[28].m_Color		= System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb(); ;
			SkyBoxVertices[28].m_TexCoords	= new Vector2(0.0f, 0.0f);
			
			SkyBoxVertices[29].m_Position	= new Vector3(-1.0f,  1.0f, 1.0f);
			SkyBoxVertices[29].m_Color		= System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb();;
			SkyBoxVertices[29].m_TexCoords	= new Vector2(1.0f, 0.0f);


			// Vertices 30 to 35 lie on x = +1. u goes from 0 at z = +1 to 1 at z = -1, and v rises
			// as y falls.
			SkyBoxVertices[30].m_Position	= new Vector3(1.0f, -1.0f,  1.0f);
			SkyBoxVertices[30].m_Color		= System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb(); ;
			SkyBoxVertices[30].m_TexCoords	= new Vector2(0.0f, 1.0f);
				
			SkyBoxVertices[31].m_Position	= new Vector3(1.0f, -1.0f, -1.0f);
			SkyBoxVertices[31].m_Color		= System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb(); ;
			SkyBoxVertices[31].m_TexCoords	= new Vector2(1.0f, 1.0f);
				
			SkyBoxVertices[32].m_Position	= new Vector3(1.0f,  1.0f, -1.0f);
			SkyBoxVertices[32].m_Color		= System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb(); ;
			SkyBoxVertices[32].m_TexCoords	= new Vector2(1.0f, 0.0f);

			SkyBoxVertices[33].m_Position	= new Vector3(1.0f, -1.0f,  1.0f);
			SkyBoxVertices[33].m_Color		= System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb(); ;
			SkyBoxVertices[33].m_TexCoords	= new Vector2(0.0f, 1.0f);
		
			SkyBoxVertices[34].m_Position	= new Vector3(1.0f,  1.0f, -1.0f);
			SkyBoxVertices[34].m_Color		= System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb(); ;
			SkyBoxVertices[34].m_TexCoords	= new Vector2(1.0f, 0.0f);
			
			SkyBoxVertices[35].m_Position	= new Vector3(1.0f,  1.0f, 1.0f);
			SkyBoxVertices[35].m_Color		= System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb(); ;
			SkyBoxVertices[35].m_TexCoords	= new Vector2(0.0f, 0.0f);

			
			//Vertexbuffer sperren, Vertices setzen, Vertexbuffer entsperren
			m_VB.Lock(0, 0, 0);
			// The whole 36-element array is written at offset 0. The managed pool lets the runtime
			// keep a copy, so the data need not be rewritten after a device reset.
			m_VB.SetData(SkyBoxVertices, 0, 0);
			m_VB.Unlock();
		}

		///@brief Get Set Methoden falls benötigt
		public ArrayList TextureList
		{
			get
			{
				return this.m_TextureList;
			}
			set
			{
				this.m_TextureList = value;
			}
		}

		/// <summary>
		/// Render overwrites this value with a translation to the camera position on every draw, so
		/// a matrix set from outside does not last past the next Render.
		/// </summary>
		public Matrix World
		{
			get
			{
				return this.m_World;
			}
			set
			{
				this.m_World = value;
			}
		}

		////////////////////////////////////////////////////////////////////////////////////////////
		//// @fn			    	void Render()
		//// @brief				Zeichnet die Skybox
		////////////////////////////////////////////////////////////////////////////////////////////
		public void	Render()
		{
			// Render reads TextureList entries 0 to 5 and casts each to Texture, so it only runs
			// once at least six entries exist.
			if (!this.IsEmpty())
			{
				//Pointer um ProjectionMatrix nach Rendern einer Skybox wieder resetten zu können
				Matrix tempPM = Engine.ProjectionMatrix;

				// Culling is off, so both windings of each face are drawn no matter which side the
				// camera sees.
				Engine.DeviceD3D.RenderState.CullMode = Cull.None;
				Engine.DeviceD3D.RenderState.Lighting = false;
				// With depth testing and depth writes off, the box draws over whatever is already
				// in the frame and leaves no depth values that would hide geometry drawn after it.
				Engine.DeviceD3D.RenderState.ZBufferEnable = false;
				Engine.DeviceD3D.RenderState.ZBufferWriteEnable = false;
				// The projection uses a 0.785 rad field of view with near and far planes at 0.1
				// and 10000. The float cast keeps the aspect ratio fractional: for 800 by 600 it
				// gives 1.333 instead of the integer 1.
				Engine.ProjectionMatrix = Matrix.PerspectiveFovLH(0.785f,
						(float)Engine.RenderTarget.Width/Engine.RenderTarget.Height, 0.1f, 10000.0f );
			
				//Matrix anpassen
				Engine.DeviceD3D.Transform.World = this.World;

				// Only a translation is used, so the box follows the camera but does not rotate
				// with it, and turning the camera brings other faces into view. The camera stays
				// at the centre, so every face is between 1 and about 1.73 units away, inside the
				// near and far planes.
				this.World = Matrix.Translation(Engine.ActiveCamera.Position);

				Engine.DeviceD3D.Transform.World = this.World;
				
				//Drawing....
				Engine.DeviceD3D.SetStreamSource(0, this.m_VB, 0);
				// The vertex format must match the SkyBoxVertex layout that the buffer was filled
				// with.
				Engine.DeviceD3D.VertexFormat = SkyBoxVertex.FVF;


				//Draw z-min
				Engine.DeviceD3D.SetTexture(0, (Texture)this.TextureList[4]);
				// Each call draws 2 triangles, which is 6 vertices, starting at the given index.
				// This block is the z = +1 face, drawn with texture 4.
				Engine.DeviceD3D.DrawPrimitives(PrimitiveType.TriangleList, 0, 2);
				
				//Draw z-max
				Engine.DeviceD3D.SetTexture(0, (Texture)this.TextureList[5]);
				// Vertices 6 to 11 are the z = -1 face, drawn with texture 5.
				Engine.DeviceD3D.DrawPrimitives(PrimitiveType.TriangleList, 6, 2);

				//Draw y-max
				Engine.DeviceD3D.SetTexture(0, (Texture)this.TextureList[2]);
				// Vertices 12 to 17 are the y = +1 face, drawn with texture 2.
				Engine.DeviceD3D.DrawPrimitives(PrimitiveType.TriangleList, 12, 2);

				//Draw y-min
				Engine.DeviceD3D.SetTexture(0, (Texture)this.TextureList[3]);
				// Vertices 18 to 23 are the y = -1 face, drawn with texture 3.
				Engine.DeviceD3D.DrawPrimitives(PrimitiveType.TriangleList, 18, 2);

				//Draw x-min
				Engine.DeviceD3D.SetTexture(0, (Texture)this.TextureList[1]);
				// Vertices 24 to 29 are the x = -1 face, drawn with texture 1.
				Engine.DeviceD3D.DrawPrimitives(PrimitiveType.TriangleList, 24, 2);

				//Draw x-max
				Engine.DeviceD3D.SetTexture(0, (Texture)this.TextureList[0]);
				// Vertices 30 to 35 are the x = +1 face, drawn with texture 0.
				Engine.DeviceD3D.DrawPrimitives(PrimitiveType.TriangleList, 30, 2);
				
				//Nach Renderdurchlauf
				Engine.DeviceD3D.SetTexture(0, null);
				// These states are set to fixed values: counter-clockwise culling, lighting on and
				// depth on. Only the projection matrix comes back from a saved copy.
				Engine.DeviceD3D.RenderState.CullMode = Cull.CounterClockwise;
				Engine.DeviceD3D.RenderState.Lighting = true;
				Engine.DeviceD3D.RenderState.ZBufferEnable = true;
				Engine.DeviceD3D.RenderState.ZBufferWriteEnable = true;
				Engine.ProjectionMatrix = tempPM;
			}
		}
		///////////////////////////////////////////////////////////////////////////////////
		///@fn		Bool IsEmpty()
		///@brief	Überprüft, ob für diese Skybox die sechs Texturen geladen wurden
		///////////////////////////////////////////////////////////////////////////////////
		public bool IsEmpty()
		{
			// Six or more entries count as loaded, and any entries past index 5 are never drawn.
			// With fewer than six, Render skips the whole draw.
			if (this.TextureList.Count >= 6)
				return false;
			else
				return true;
		}
	}

}
