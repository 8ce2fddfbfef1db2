/*
 * Draws a single textured triangle: the constructor writes three fixed vertices into a managed
 * vertex buffer once, and Render sets a material colour from Red, Green, Blue and Alpha, applies
 * the inherited World matrix and draws.
 */
using System.Drawing;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using Graphics = System.Drawing.Graphics;

namespace Tron
{
	public class Triangle : Object
	{
		private struct Vertex
		{
			public Vector3 Position;
			public int Color;
			public Vector2 TexCoords;
			public static readonly VertexFormats FVF = VertexFormats.Position | 
				VertexFormats.Diffuse |
				VertexFormats.Texture1;
		}
		private VertexBuffer m_VB;
		private Texture m_Texture;
		private int m_Red = 255;
		private int m_Green = 255;
		private int m_Blue = 255;
		private Vertex[] m_Vertices;
		private float m_Alpha;
		Material m_Material;
		
		
		public int Red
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
		
		public int Green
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
		
		public int Blue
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
				// Clamped to 0..255, the range that Render subtracts from each channel.
				if( m_Alpha >= 255 ) 
					m_Alpha = 255;
				if( m_Alpha <= 0 ) 
					m_Alpha = 0;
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

		public Triangle()
		{
			m_Material	= new Material();
			m_Vertices = new Vertex[3];
			m_VB = new VertexBuffer( typeof( Vertex ), 3, 
				Engine.DeviceD3D, Usage.WriteOnly, 
				Vertex.FVF, Pool.Managed ); 
				
			// Apex at top centre, base corners at bottom left and right, one unit wide and high
			// around the origin; the texture coordinates span the whole texture.
			m_Vertices[0].Position = new Vector3( 0.0f, 0.5f, 0.0f );
			m_Vertices[0].Color = Color.FromArgb( 255, 255, 255, 255 ).ToArgb();
			m_Vertices[0].TexCoords = new Vector2( 0.5f,0.0f );
			m_Vertices[1].Position = new Vector3( -0.5f, -0.5f, 0.0f );
			m_Vertices[1].Color = Color.FromArgb( 255, 255, 255, 255 ).ToArgb();
			m_Vertices[1].TexCoords = new Vector2( 0.0f,1.0f );
			m_Vertices[2].Position = new Vector3( 0.5f, -0.5f, 0.0f );
			m_Vertices[2].Color = Color.FromArgb( 255, 255, 255, 255 ).ToArgb();
			m_Vertices[2].TexCoords = new Vector2( 1.0f,1.0f );

			m_VB.Lock( 0, 0, 0 );
			m_VB.SetData( m_Vertices, 0, 0 );
			m_VB.Unlock();				
		}
		
		public void Render()
		{
			int alpha = ( int ) m_Alpha;
			// Alpha darkens rather than fades: each channel minus alpha, clamped to 0..255, so Red
			// 255 with Alpha 100 gives 155, and Alpha 255 gives black.
			int red = m_Red - alpha;
			int green = m_Green - alpha;
			int blue = m_Blue - alpha;
			if( red >= 0xFF ) red = 0xFF;
			if( red <= 0x00 ) red = 0x00;
			if( green >= 0xFF ) green = 0xFF;
			if( green <= 0x00 ) green = 0x00;
			if( blue >= 0xFF ) blue = 0xFF;
			if( blue <= 0x00 ) blue = 0x00;
			
			Color newColor = Color.FromArgb( red, green, blue );
			
			m_Material.Diffuse	= newColor;
			m_Material.Ambient	= newColor;
			m_Material.Emissive	= newColor;
			m_Material.Specular	= newColor;
			
				
			// With lighting on and DiffuseMaterialSource set to Material, lighting uses this
			// material colour instead of the white vertex colours.
			Engine.DeviceD3D.Material = m_Material;

			// Culling is off so both faces are drawn, then restored to counter-clockwise after the
			// draw.
			Engine.DeviceD3D.RenderState.CullMode = Cull.None;
			Engine.DeviceD3D.RenderState.Lighting = true;
			Engine.DeviceD3D.RenderState.DiffuseMaterialSource = ColorSource.Material;

			Engine.DeviceD3D.Transform.World = World;
			Engine.DeviceD3D.SetStreamSource( 0, m_VB, 0 );
			Engine.DeviceD3D.VertexFormat = Vertex.FVF;

			Engine.DeviceD3D.SetTexture( 0, m_Texture );
			Engine.DeviceD3D.DrawPrimitives( PrimitiveType.TriangleList, 0, 1 );
			// Unbinding the texture keeps later draws on stage 0 from picking it up.
			Engine.DeviceD3D.SetTexture( 0, null );
			Engine.DeviceD3D.RenderState.CullMode = Cull.CounterClockwise;
		}
	}
}
