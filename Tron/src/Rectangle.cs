using System;
using System.Drawing;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace Tron
{
	/// <summary>
	/// Summary description for Rectangle: This is the rectangle class, it
	/// has all the methods for rendering, texture maping, moving and is
	/// meant for 2D use only
	/// </summary>
	public class Rectangle : Tron.Object
	{
		// Our custom vertex: position, diffuse color and texture coordinates.
		protected struct Vertex
		{
			public Vector3 Position;
			public int Color;
			public Vector2 TexCoords;
			public static readonly VertexFormats FVF = VertexFormats.Position | VertexFormats.Diffuse | VertexFormats.Texture1;
		}

		// vertex buffer
		protected VertexBuffer m_VB;

		// vertices
		protected Vertex[] m_Vertices; 

		// texture
		protected Texture m_Texture;

		// material
		protected Material m_Material;

		// color
		protected int m_Red = 255;
		protected int m_Green = 255;
		protected int m_Blue = 255;
		protected float m_Alpha;

		// indices
		protected static readonly short[] m_Indices  = new short[] {
																			   0, 1, 2,
																			   0, 2, 3
																		   };

		// index buffer
		protected IndexBuffer m_IB;

		// color properties
		public int	Red
		{
			get
			{
				return m_Red;
			}
			set
			{
				m_Red = value;
			}
		}
		public int	Green
		{
			get
			{
				return m_Green;
			}
			set
			{
				m_Green = value;
			}
		}
		public int	Blue
		{
			get
			{
				return m_Blue;
			}
			set
			{
				m_Blue = value;
			}
		}
		public float Alpha
		{
			get
			{
				return m_Alpha;
			}
			set
			{
				m_Alpha = value;
				if(m_Alpha >= 255.0f)
					m_Alpha = 255.0f;
				if(m_Alpha <= 0.0f)
					m_Alpha = 0.0f;
			}
		}
		public Texture Texture
		{
			get
			{
				return m_Texture;
			}
			set
			{
				m_Texture = value;
			}
		}

		public Rectangle()
		{
			m_Texture = null;

			// create material
			m_Material = new Material();

			// create vertex buffer data
			m_Vertices = new Vertex[4];

			// create vertex buffer
			m_VB = new VertexBuffer(typeof(Vertex), 4, Engine.DeviceD3D, 
				Usage.WriteOnly, Vertex.FVF, Pool.Managed);

			// set vertices
			m_Vertices[0].Position = new Vector3(-0.5f, 0.5f, 0.0f);
			m_Vertices[0].Color = Color.FromArgb(255, 255, 255, 255).ToArgb();
			m_Vertices[0].TexCoords = new Vector2(0.0f, 0.0f);

			m_Vertices[1].Position = new Vector3(-0.5f, -0.5f, 0.0f);
			m_Vertices[1].Color = Color.FromArgb(255, 255, 255, 255).ToArgb();
			m_Vertices[1].TexCoords = new Vector2(0.0f, 1.0f);

			m_Vertices[2].Position = new Vector3(0.5f, -0.5f, 0.0f);
			m_Vertices[2].Color = Color.FromArgb(255, 255, 255, 255).ToArgb();
			m_Vertices[2].TexCoords = new Vector2(1.0f, 1.0f);

			m_Vertices[3].Position = new Vector3(0.5f, 0.5f, 0.0f);
			m_Vertices[3].Color = Color.FromArgb(255, 255, 255, 255).ToArgb();
			m_Vertices[3].TexCoords = new Vector2(1.0f, 0.0f);

			// bind vertex buffer and fill it with the vertices		
			m_VB.Lock(0, 0, 0); 
			m_VB.SetData(m_Vertices, 0, 0);
			m_VB.Unlock();

			// create index buffer
			m_IB = new IndexBuffer(typeof(short), 6, Engine.DeviceD3D, 
				Usage.WriteOnly, Pool.Default);

			// set indices
			m_IB.SetData(m_Indices, 0, 0);
		}

		// methods
		public virtual void Render(float time)
		{
			// clamp color values to pixel values (0-255)
			int tempRed = (int)m_Alpha;
			int tempGreen = (int)m_Alpha;
			int tempBlue = (int)m_Alpha;
			
			tempRed = m_Red - tempRed;
			tempGreen = m_Green - tempGreen;
			tempBlue = m_Blue - tempBlue;
			
			if(tempRed >= 255) 
				tempRed = 255;
			if(tempRed <= 0)   
				tempRed = 0;
			if(tempGreen >= 255) 
				tempGreen = 255;
			if(tempGreen <= 0)   
				tempGreen = 0;
			if(tempBlue >= 255) 
				tempBlue = 255;
			if(tempBlue <= 0)   
				tempBlue = 0;
			
			Color color = Color.FromArgb(tempRed, tempGreen, tempBlue);

			// set material
			m_Material.Diffuse = color;
			m_Material.Ambient = color;
			m_Material.Specular = color;
			m_Material.Emissive = color;
			Engine.DeviceD3D.Material = m_Material;
  
			// disable culling
			Engine.DeviceD3D.RenderState.CullMode = Cull.None;

			// enable lighting and take the diffuse color from the material
			Engine.DeviceD3D.RenderState.Lighting = true;
			Engine.DeviceD3D.RenderState.DiffuseMaterialSource = ColorSource.Material;
	
			// set position
			Engine.DeviceD3D.Transform.World = World;

			// Setup our texture. Using textures introduces the texture stage states,
			// which govern how textures get blended together (in the case of multiple
			// textures) and lighting information.
			Engine.DeviceD3D.VertexFormat = Vertex.FVF;
			Engine.DeviceD3D.SetStreamSource(0, m_VB, 0);
			Engine.DeviceD3D.SetTexture(0, m_Texture);
			Engine.DeviceD3D.Indices = m_IB;

			// Render the vertex buffer contents
			Engine.DeviceD3D.DrawIndexedPrimitives(PrimitiveType.TriangleList, 0, 0, 4, 0, 2);

			// Reset to be polite
			Engine.DeviceD3D.SetTexture(0, null);

			// reset culling
			Engine.DeviceD3D.RenderState.CullMode = Cull.CounterClockwise;
		}
	}
}
