/*
 * Draws a textured screen-space quad on the shared Engine device, centred on Position in Render
 * and anchored at its top-left corner in RenderWithSpin and Fade. Each draw rewrites four
 * pre-transformed vertices into a vertex buffer, draws two indexed triangles with culling off,
 * then unbinds the texture and sets counter-clockwise culling. Vertex colour is a grey whose level
 * is Alpha, which Fade drives over time, while RenderSecond draws only inside time windows
 * registered through AddRenderTime. Both buffers are created in the constructor in the default
 * pool, so Engine.DeviceD3D must exist before any sprite is built.
 */
namespace Tron
{
	//using 
	using System;
	using System.Drawing;
	using Microsoft.DirectX;
	using Microsoft.DirectX.Direct3D;
	using System.Resources;
	using System.Collections;

	#region Sprite2D
	/// <summary>
	/// Represent a sprite in 2D also can be used in rectangle picture from Picture it can be set to be fadeable 
	/// </summary>
	public class Sprite2D
	{
		#region members
		/// <summary>
		/// Two triangles, 0-1-2 and 0-2-3, sharing the diagonal from corner 0 to corner 2; Render
		/// lays the corners out as top-left, bottom-left, bottom-right, top-right.
		/// </summary>
		static readonly short[] m_Indices = new short[]{0,1,2, 0,2,3};

		private Microsoft.DirectX.Direct3D.CustomVertex.TransformedColoredTextured[] m_Vertices = new CustomVertex.TransformedColoredTextured[4];
		private Microsoft.DirectX.Direct3D.Texture m_Texture;
		private Microsoft.DirectX.Direct3D.VertexBuffer m_VB;
		private Microsoft.DirectX.Direct3D.IndexBuffer m_IB;

		private float m_Width;
		private float m_Height;
		private float m_Alpha = 255f;
		/// <summary>
		/// Extra time after the fade-in ends before Fade starts the fade-out.
		/// </summary>
		private float m_FadeStayStill = 0.0f;

		private	bool m_FadeOut;
		/// <summary>
		/// Time at which the fade-in reaches 255, set once on the first Fade call to that call's
		/// time plus FadeDuration.
		/// </summary>
		private float m_FadeTimeEnd;
		/// <summary>
		/// Nothing in the class clears this, so the fade timeline stays fixed by the first Fade
		/// call.
		/// </summary>
		private bool m_FadeActive;

		private Vector2 m_Position = new Vector2(0,0);
		private float m_FadeDuration = 5.0f; //in seconds
		/// <summary>
		/// Keys are the end times as strings and values the float end times, filled by
		/// AddRenderTime and read by RenderSecond.
		/// </summary>
		private Hashtable m_TimeContainer = new Hashtable();

		/// <summary>
		/// When true, Fade skips the fade-in and dims from 255 to 0 over FadeDuration, starting at
		/// its first call.
		/// </summary>
		public bool m_StartWithFadeOut = false;

		private float m_TimeToShow = 1.0f;

		// corner indices that rotate on each spin render
		private int m_SpinIndex0 = -1;
		/// <summary>
		/// These start one step behind 0..3 because RenderWithSpin increments before use, so its
		/// first call places the corners in the same order as Render.
		/// </summary>
		private int m_SpinIndex1 = 0;
		private int m_SpinIndex2 = 1;
		private int m_SpinIndex3 = 2;

		/// <summary>
		/// Half the size, subtracted in Render so Position is the quad's centre; set only in the
		/// constructor, so later Width or Height changes do not move the offset.
		/// </summary>
		private float m_OffSetWidth;
		private float m_OffSetHeight;
		#endregion

		#region Properties
		public float TimeToShow
		{
			get { return m_TimeToShow; }
			set { m_TimeToShow = value; }
		}
		
		public float FadeDuration
		{
			get { return m_FadeDuration; }
			set { m_FadeDuration = value; }
		}

		public float FadeStayStill
		{
			get { return m_FadeStayStill; }
			set { m_FadeStayStill = value; }
		}

		public bool FadeOut
		{
			get { return m_FadeOut; }
			set { m_FadeOut = value; }
		}
		
		public Microsoft.DirectX.Direct3D.Texture Texture
		{
			get { return m_Texture; }
			set { m_Texture = value; }
		}

		public float Width
		{
			get { return m_Width; }
			set{ m_Width = value; }
		}

		public float Height
		{
			get{ return m_Height;}
			set{ m_Height = value; }
		}

		/// <summary>
		/// Clamped to 0..255 because it is cast to int for each colour channel, and Color.FromArgb
		/// rejects channel values outside that range.
		/// </summary>
		public float Alpha
		{
			get { return m_Alpha; }
			set 
			{ 
				m_Alpha = value;
				if(m_Alpha >= 255f)
				{
					m_Alpha = 255f;
				}
				if(m_Alpha <= 0)
				{
					m_Alpha = 0;
				}
			}
		}

		public Vector2 Position
		{
			get { return m_Position; }
			set { m_Position = value;}
		}
		#endregion

		#region methods
		public Sprite2D(float width,float height)
		{
			m_Texture = null;
			// Sized for four vertices and six 16-bit indices; the indices never change, so they
			// are written once here, while the vertices are rewritten on every draw.
			m_VB = new VertexBuffer(typeof(Microsoft.DirectX.Direct3D.CustomVertex.TransformedColoredTextured),4,
				Engine.DeviceD3D,0,Microsoft.DirectX.Direct3D.CustomVertex.TransformedColoredTextured.Format,Pool.Default);
			m_IB = new IndexBuffer(typeof(Int16),6,Engine.DeviceD3D, Usage.WriteOnly, Pool.Default );
			m_IB.SetData(m_Indices,0,0);
			
			m_Width = width; m_Height = height;

			m_OffSetWidth = m_Width / 2f;
			m_OffSetHeight = m_Height / 2f;

			// Rhw 1 marks screen-space coordinates at depth 0.5; texture coordinates map corner 0
			// to the texture's top-left and corner 2 to its bottom-right, and only X, Y and Color
			// change afterwards.
			m_Vertices[0].Rhw = 1; m_Vertices[0].Z = 0.5f;
			m_Vertices[0].Tu = 0f; m_Vertices[0].Tv = 0f;

			m_Vertices[1].Rhw = 1; m_Vertices[1].Z = 0.5f;
			m_Vertices[1].Tu = 0f; m_Vertices[1].Tv = 1f;

			m_Vertices[2].Rhw = 1; m_Vertices[2].Z = 0.5f;
			m_Vertices[2].Tu = 1f; m_Vertices[2].Tv = 1f;

			m_Vertices[3].Rhw = 1; m_Vertices[3].Z = 0.5f;
			m_Vertices[3].Tu = 1f; m_Vertices[3].Tv = 0f;
		}
		
		/// <summary>
		/// Stores a window ending one unit after time, so with TimeToShow 1, passing 3 stores 4 and
		/// shows the sprite for 3 &lt;= t &lt; 4; the string key ignores a repeat of the same time.
		/// </summary>
		public void AddRenderTime(float time)
		{
			time+=1.0f;
			string indx = time.ToString();
			if(!m_TimeContainer.ContainsKey(indx))
			{
				m_TimeContainer.Add(indx,time);
			}
		}

		/// <summary>
		/// Draws once for each stored window that contains time, so overlapping windows draw the
		/// sprite more than once in the same call.
		/// </summary>
		public void RenderSecond(float time)
		{
			IDictionaryEnumerator enumerator = m_TimeContainer.GetEnumerator();
			while(enumerator.MoveNext())
			{
				float otime = (float)Convert.ToDouble(enumerator.Value);
				if(time >= (otime - m_TimeToShow) 
					&& time < otime)
				{
					Render(time);
				}
			}
		}


		public virtual void Render(float time)
		{
			// For example, Position (100,100) with size 40x20 and offsets 20 and 10 gives x from
			// 80 to 120 and y from 90 to 110.
			m_Vertices[0].X = m_Position.X-m_OffSetWidth; m_Vertices[0].Y = m_Position.Y-m_OffSetHeight;
			m_Vertices[0].Color = Color.FromArgb((int)Alpha,(int)Alpha,(int)Alpha).ToArgb();

			m_Vertices[1].X = m_Position.X-m_OffSetWidth; m_Vertices[1].Y = m_Position.Y + Height-m_OffSetHeight;
			m_Vertices[1].Color = Color.FromArgb((int)Alpha,(int)Alpha,(int)Alpha).ToArgb();

			m_Vertices[2].X = m_Position.X + Width-m_OffSetWidth; m_Vertices[2].Y = m_Position.Y + Height-m_OffSetHeight;
			m_Vertices[2].Color = Color.FromArgb((int)Alpha,(int)Alpha,(int)Alpha).ToArgb();

			m_Vertices[3].X = m_Position.X + Width-m_OffSetWidth; m_Vertices[3].Y = m_Position.Y-m_OffSetHeight;
			m_Vertices[3].Color = Color.FromArgb((int)Alpha,(int)Alpha,(int)Alpha).ToArgb();

			m_VB.Lock(0,0,0);
			m_VB.SetData(m_Vertices,0,0);
			m_VB.Unlock();

			// Culling is off so the winding of the two triangles does not matter; the method's
			// last line sets counter-clockwise culling back.
			Engine.DeviceD3D.RenderState.CullMode = Cull.None;

			Engine.DeviceD3D.VertexFormat = CustomVertex.TransformedColoredTextured.Format;
			Engine.DeviceD3D.SetStreamSource(0,m_VB,0);
			Engine.DeviceD3D.SetTexture(0,m_Texture);

			Engine.DeviceD3D.Indices = m_IB;
			Engine.DeviceD3D.DrawIndexedPrimitives(PrimitiveType.TriangleList,0,0,4,0,2);

			Engine.DeviceD3D.SetTexture(0,null);

			Engine.DeviceD3D.RenderState.CullMode = Cull.CounterClockwise;
		}
		
		public virtual void RenderWithSpin(float time)
		{
			// Each call moves every corner role one vertex index forward while the texture
			// coordinates stay on their indices, so the image turns a quarter turn per call and
			// repeats after four calls; unlike Render, Position is the top-left corner.
			m_SpinIndex0+=1; if(m_SpinIndex0 > 3) m_SpinIndex0 = 0;
			m_Vertices[m_SpinIndex0].X = m_Position.X; m_Vertices[m_SpinIndex0].Y = m_Position.Y;
			m_Vertices[m_SpinIndex0].Color = Color.FromArgb((int)Alpha,(int)Alpha,(int)Alpha).ToArgb();

			m_SpinIndex1+=1; if(m_SpinIndex1 > 3) m_SpinIndex1 = 0;
			m_Vertices[m_SpinIndex1].X = m_Position.X; m_Vertices[m_SpinIndex1].Y = m_Position.Y + Height;
			m_Vertices[m_SpinIndex1].Color = Color.FromArgb((int)Alpha,(int)Alpha,(int)Alpha).ToArgb();

			m_SpinIndex2+=1; if(m_SpinIndex2 > 3) m_SpinIndex2 = 0;
			m_Vertices[m_SpinIndex2].X = m_Position.X + Width; m_Vertices[m_SpinIndex2].Y = m_Position.Y + Height;
			m_Vertices[m_SpinIndex2].Color = Color.FromArgb((int)Alpha,(int)Alpha,(int)Alpha).ToArgb();

			m_SpinIndex3+=1; if(m_SpinIndex3 > 3) m_SpinIndex3 = 0;
			m_Vertices[m_SpinIndex3].X = m_Position.X + Width; m_Vertices[m_SpinIndex3].Y = m_Position.Y;
			m_Vertices[m_SpinIndex3].Color = Color.FromArgb((int)Alpha,(int)Alpha,(int)Alpha).ToArgb();

			m_VB.Lock(0,0,0);
			m_VB.SetData(m_Vertices,0,0);
			m_VB.Unlock();

			Engine.DeviceD3D.RenderState.CullMode = Cull.None;

			Engine.DeviceD3D.VertexFormat = CustomVertex.TransformedColoredTextured.Format;
			Engine.DeviceD3D.SetStreamSource(0,m_VB,0);
			Engine.DeviceD3D.SetTexture(0,m_Texture);

			Engine.DeviceD3D.Indices = m_IB;
			Engine.DeviceD3D.DrawIndexedPrimitives(PrimitiveType.TriangleList,0,0,4,0,2);

			Engine.DeviceD3D.SetTexture(0,null);
			Engine.DeviceD3D.RenderState.CullMode = Cull.CounterClockwise;
		}

		public void Fade(float time)
		{
			// Shared device state is set before branching, so each drawing branch only fills and
			// binds the vertex buffer.
			Engine.DeviceD3D.RenderState.CullMode = Cull.None;

			Engine.DeviceD3D.VertexFormat = CustomVertex.TransformedColoredTextured.Format;
			Engine.DeviceD3D.SetTexture(0,m_Texture);

			Engine.DeviceD3D.Indices = m_IB;

			// Alpha falls linearly from the first call: with FadeDuration 5, two seconds in gives
			// 255 - 255 * 0.4 = 153, and after five seconds the clamp holds it at 0.
			if(m_StartWithFadeOut)
			{
				if(!m_FadeActive)
				{
					m_FadeTimeEnd = time + m_FadeDuration;
					m_FadeActive = true;
				}

				float dur = (time - (m_FadeTimeEnd - m_FadeDuration)) / m_FadeDuration;
				Alpha = 255f - (255f *  dur);

				m_Vertices[0].X = m_Position.X; m_Vertices[0].Y = m_Position.Y;
				m_Vertices[0].Color = Color.FromArgb((int)Alpha,(int)Alpha,(int)Alpha).ToArgb();

				m_Vertices[1].X = m_Position.X; m_Vertices[1].Y = m_Position.Y + Height;
				m_Vertices[1].Color = Color.FromArgb((int)Alpha,(int)Alpha,(int)Alpha).ToArgb();

				m_Vertices[2].X = m_Position.X + Width; m_Vertices[2].Y = m_Position.Y + Height;
				m_Vertices[2].Color = Color.FromArgb((int)Alpha,(int)Alpha,(int)Alpha).ToArgb();

				m_Vertices[3].X = m_Position.X + Width; m_Vertices[3].Y = m_Position.Y;
				m_Vertices[3].Color = Color.FromArgb((int)Alpha,(int)Alpha,(int)Alpha).ToArgb();

				m_VB.Lock(0,0,0);
				m_VB.SetData(m_Vertices,0,0);
				m_VB.Unlock();

				Engine.DeviceD3D.SetStreamSource(0,m_VB,0);
				Engine.DeviceD3D.DrawIndexedPrimitives(PrimitiveType.TriangleList,0,0,4,0,2);
				return;
			}
			else
			{
				// The first call only fixes the timeline and draws nothing.
				if(!m_FadeActive)
				{
					m_FadeTimeEnd = time + m_FadeDuration;
					m_FadeActive = true;
				}
				else if (time >= (m_FadeTimeEnd + m_FadeStayStill) && m_FadeOut)
				{
					// With end 5, FadeStayStill 2 and FadeDuration 5, time 8.5 gives 255 - 255 *
					// 0.3 = 178.5, drawn as 178.
					float dur = (time - (m_FadeTimeEnd + m_FadeStayStill)) / m_FadeDuration;
					Alpha = 255f - (255f *  dur);

					m_Vertices[0].X = m_Position.X; m_Vertices[0].Y = m_Position.Y;
					m_Vertices[0].Color = Color.FromArgb((int)Alpha,(int)Alpha,(int)Alpha).ToArgb();

					m_Vertices[1].X = m_Position.X; m_Vertices[1].Y = m_Position.Y + Height;
					m_Vertices[1].Color = Color.FromArgb((int)Alpha,(int)Alpha,(int)Alpha).ToArgb();

					m_Vertices[2].X = m_Position.X + Width; m_Vertices[2].Y = m_Position.Y + Height;
					m_Vertices[2].Color = Color.FromArgb((int)Alpha,(int)Alpha,(int)Alpha).ToArgb();

					m_Vertices[3].X = m_Position.X + Width; m_Vertices[3].Y = m_Position.Y;
					m_Vertices[3].Color = Color.FromArgb((int)Alpha,(int)Alpha,(int)Alpha).ToArgb();

					m_VB.Lock(0,0,0);
					m_VB.SetData(m_Vertices,0,0);
					m_VB.Unlock();

					Engine.DeviceD3D.SetStreamSource(0,m_VB,0);
					Engine.DeviceD3D.DrawIndexedPrimitives(PrimitiveType.TriangleList,0,0,4,0,2);

				}else if(time <= (m_FadeTimeEnd + m_FadeStayStill))
				{
					// Alpha rises from 0 at the first call to 255 at m_FadeTimeEnd and the clamp
					// holds it there through the stay period; for example, start 0 and duration 5
					// give 102 at time 2. With FadeOut false, times past the stay period draw
					// nothing.
					float dur = (time - (m_FadeTimeEnd - m_FadeDuration)) / m_FadeDuration;
					Alpha = 255f * dur;

					m_Vertices[0].X = m_Position.X; m_Vertices[0].Y = m_Position.Y;
					m_Vertices[0].Color = Color.FromArgb((int)Alpha,(int)Alpha,(int)Alpha).ToArgb();

					m_Vertices[1].X = m_Position.X; m_Vertices[1].Y = m_Position.Y + Height;
					m_Vertices[1].Color = Color.FromArgb((int)Alpha,(int)Alpha,(int)Alpha).ToArgb();

					m_Vertices[2].X = m_Position.X + Width; m_Vertices[2].Y = m_Position.Y + Height;
					m_Vertices[2].Color = Color.FromArgb((int)Alpha,(int)Alpha,(int)Alpha).ToArgb();

					m_Vertices[3].X = m_Position.X + Width; m_Vertices[3].Y = m_Position.Y;
					m_Vertices[3].Color = Color.FromArgb((int)Alpha,(int)Alpha,(int)Alpha).ToArgb();

					m_VB.Lock(0,0,0);
					m_VB.SetData(m_Vertices,0,0);
					m_VB.Unlock();

					Engine.DeviceD3D.SetStreamSource(0,m_VB,0);
					Engine.DeviceD3D.DrawIndexedPrimitives(PrimitiveType.TriangleList,0,0,4,0,2);
				}
			}			
			Engine.DeviceD3D.SetTexture(0,null);
			Engine.DeviceD3D.RenderState.CullMode = Cull.CounterClockwise;
		}
		#endregion
	}
	#endregion
}
