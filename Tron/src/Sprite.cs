using System.Drawing;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using System.Collections;

namespace Tron
{
	/// <summary>
	/// Summary description for Sprite.  Impliments a 2D representation of an animation.
	/// </summary>
	public class Sprite : Tron.Rectangle
	{
		private ArrayList m_TextureSequence;
		private int m_FPS = 24;
		private float m_FPSFactor = 0.0f;
		private bool m_Active = false;
		private int m_ActiveFrame = 0;
		private int m_NumOfLoops = 1;
		private int m_NumOfLoopsCounter = 0;
		private int m_NumFrames;

		public ArrayList TextureSequence
		{
			get
			{
				return m_TextureSequence;
			}
			set
			{				
				m_TextureSequence = value;
				m_NumFrames = m_TextureSequence.Count;
			}
		}

		public int FPS
		{
			set
			{
				m_FPS = value;
			}
			get
			{
				return m_FPS;
			}
		}

		public int NumberOfLoops
		{
			set
			{
				m_NumOfLoops = value;
				if(m_NumOfLoops == 0)
					m_NumOfLoops = 1;
			}
			get
			{
				return m_NumOfLoops;
			}
		}


		public Sprite()
		{
			m_TextureSequence = new ArrayList();
		}

		public Sprite(int textureWidth, int textureHeight)
		{	
			float width = 0;
			float height = 0;

			m_TextureSequence = new ArrayList();

			// create a rectangle thats x and y values are proportional to the texture width and height
			if(textureWidth > textureHeight) // normal case
			{
				width = 0.5f;
				height = 1.0f / ((float)textureWidth / textureHeight) / 2.0f;
			}
			if(textureWidth < textureHeight)
			{
				width = (float)textureWidth / textureHeight / 2.0f;
				height = 0.5f;
			}
			if(textureWidth == textureHeight)
			{
				width = 0.5f;
				height = 0.5f;
			}

			m_Texture = null;

			// create material
			m_Material = new Material();

			// create vertex buffer data
			m_Vertices = new Vertex[4];

			// create vertex buffer
			m_VB = new VertexBuffer(typeof(Vertex), 4, Engine.DeviceD3D, 
				Usage.WriteOnly, Vertex.FVF, Pool.Managed);

			// set vertices
			m_Vertices[0].Position = new Vector3(-width, height, 0.0f);
			m_Vertices[0].Color = Color.FromArgb(255, 255, 255, 255).ToArgb();
			m_Vertices[0].TexCoords = new Vector2(0.0f, 0.0f);
			
			m_Vertices[1].Position = new Vector3(-width, -height, 0.0f);
			m_Vertices[1].Color = Color.FromArgb(255, 255, 255, 255).ToArgb();
			m_Vertices[1].TexCoords = new Vector2(0.0f, 1.0f);

			m_Vertices[2].Position = new Vector3(width, -height, 0.0f);
			m_Vertices[2].Color = Color.FromArgb(255, 255, 255, 255).ToArgb();
			m_Vertices[2].TexCoords = new Vector2(1.0f, 1.0f);

			m_Vertices[3].Position = new Vector3(width, height, 0.0f);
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
		public override void Render(float time)
		{
			m_NumFrames = m_TextureSequence.Count; // textures may be added through the getter's list
			if(m_TextureSequence.Count > 0)
			{
				// Continue or Stop Animation Playback
				if(m_NumOfLoopsCounter < m_NumOfLoops || m_NumOfLoops < 0)   
				{
					// one time initialization
					if(m_Active == false)
					{
						m_FPSFactor = 1.0f / m_FPS;
						m_Active = true;
					}

					// set frames
					if(time >= m_FPSFactor)
					{
						m_ActiveFrame++;
						m_FPSFactor += 1.0f / m_FPS;// next interval
					}				
				
					// reset or increase frame count and check for end of movie
					if(m_ActiveFrame >= m_NumFrames) // end of movie
					{	
						m_ActiveFrame = 0;
						m_NumOfLoopsCounter++;
						// set texture to last texture and repeat the last frame
						Engine.DeviceD3D.SetTexture(0, (Microsoft.DirectX.Direct3D.Texture)m_TextureSequence[m_NumFrames-1]);
					}
					else
					{
						// set texture
						Engine.DeviceD3D.SetTexture(0, (Microsoft.DirectX.Direct3D.Texture)m_TextureSequence[m_ActiveFrame]);
					}
				}
				else
				{
					// set texture to last texture and repeat the last frame
					Engine.DeviceD3D.SetTexture(0, (Microsoft.DirectX.Direct3D.Texture)m_TextureSequence[m_NumFrames-1]);
				}
			}
			else
			{
				// set texture to texture property
				Engine.DeviceD3D.SetTexture(0, m_Texture);
			}


	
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
	
			// set world
			Engine.DeviceD3D.Transform.World = World;

			// Setup our texture. Using textures introduces the texture stage states,
			// which govern how textures get blended together (in the case of multiple
			// textures) and lighting information.
			Engine.DeviceD3D.VertexFormat = Vertex.FVF;
			Engine.DeviceD3D.SetStreamSource(0, m_VB, 0);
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
