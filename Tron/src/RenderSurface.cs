using System.Drawing;
using Microsoft.DirectX.Direct3D;
using Graphics = System.Drawing.Graphics;

namespace Tron
{
	/// <summary>
	/// Stellt eine 32-Bit-Texturoberflaeche dar, auf die Szenen gerendert werden koennen und somit nicht
	/// auf den Bildschirm oder den Backbuffer.
	/// </summary>
	public class RenderSurface
	{
		
		private Texture m_Texture;
		private Surface m_Surface;
		private RenderToSurface m_RenderToSurface;
		private Viewport m_ViewPort = new Viewport();
		
		public Texture Texture
		{
			get
			{
				return m_Texture;
			}
		}
		
		public Surface Surface
		{
			get
			{
				return m_Surface;
			}
		}
		
		public RenderToSurface RenderToSurface
		{
			get
			{
				return m_RenderToSurface;
			}
		}
		
		public Viewport Viewport
		{
			get
			{
				return m_ViewPort;
			}
		}
		/// <summary>
		/// Erstellt eine RenderSurface-Objekt. Die Texturgroesse wird automatisch aus der Groesse des
		/// DirectX-Renderziels (Windows Forums auf die gerendert wird) gewaehlt.
		/// </summary>
		public RenderSurface()
		{
			m_RenderToSurface = new RenderToSurface( Engine.DeviceD3D, Engine.RenderTarget.Width, 
				Engine.RenderTarget.Height, Format.X8R8G8B8, true, DepthFormat.D16 );

			m_Texture = new Texture( Engine.DeviceD3D, Engine.RenderTarget.Width, 
				Engine.RenderTarget.Height, 1, Usage.RenderTarget, Format.X8R8G8B8, Pool.Default );
				        		
			m_Surface = m_Texture.GetSurfaceLevel( 0 );
			
			m_ViewPort.Width = Engine.RenderTarget.Width;
			m_ViewPort.Height = Engine.RenderTarget.Height;
			m_ViewPort.MaxZ = 1.0F;
		}
		
		/// <summary>
		/// Erstellt ein RenderSurface-Objekt.
		/// </summary>
		/// <param name="width">
		/// Die Breite der RenderSurface.
		/// </param>
		/// <param name="height">
		/// Die Hoehe der RenderSurface.
		/// </param>
		public RenderSurface( int width, int height )
		{
			m_RenderToSurface = new RenderToSurface( Engine.DeviceD3D, width, 
				height, Format.X8R8G8B8, true, DepthFormat.D16 );
				
			m_Texture = new Texture( Engine.DeviceD3D, width, 
				height, 1, Usage.RenderTarget, Format.X8R8G8B8, Pool.Default );
	        		
			m_Surface = m_Texture.GetSurfaceLevel( 0 );
			
			m_ViewPort.Width = width;
			m_ViewPort.Height = height;
			m_ViewPort.MaxZ = 1.0F;
		}
		
		/// <summary>
		/// Erstellt ein System.Drawing.Image- Bitmap-Objekt.
		/// </summary>
		/// <param name="format">
		/// Dateityp des Bildes.
		/// Muss einer der Typen aus der Klasse D3DX.ImageFileFormat sein.
		/// </param>
		/// <returns>
		/// Gibt ein System.Drawing.Image zurueck, das das gerenderte Bild darstellt.
		/// </returns>
		public System.Drawing.Image ToImage( ImageFileFormat format )
		{
			if( m_Surface != null )
			{
				
				return System.Drawing.Image.FromStream( SurfaceLoader.SaveToStream( format, m_Surface ) );
			}
			
			return null;
		}
		
		public void Dispose()
		{
			if( m_RenderToSurface != null )
				m_RenderToSurface.Dispose();
			
			if( m_Surface != null )
				m_Surface.Dispose();
			
			if( m_Texture != null )
				m_Texture.Dispose();
		}
	}
}
