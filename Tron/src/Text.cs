/*
 * Draws strings with one shared Direct3D font; the static field is built on first use of the
 * class, so Engine.DeviceD3D must already exist by then.
 */
using System.Drawing;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using Graphics = System.Drawing.Graphics;
using Font = Microsoft.DirectX.Direct3D.Font;

namespace Tron
{
	public class Text
	{
		private static Font m_Font	= new Font( Engine.DeviceD3D, new System.Drawing.Font( "MS Sans Serif", 7, FontStyle.Bold ) );
		
		public static Font Font
		{
			get
			{
				return m_Font;
			}
			set
			{
				m_Font = value;
			}
		}
		
		public static void SetFont( System.Drawing.Font font )
		{
			// A null font is ignored; otherwise the old font is disposed before its replacement is
			// built.
			if( font != null )
			{
				if( m_Font != null )
					m_Font.Dispose();
				m_Font = new Font( Engine.DeviceD3D, font );
			}
		}
			
		public static void DrawText ( string text, int x, int y, System.Drawing.Color color )
		{
			if( m_Font != null )
			{
			// The rectangle runs from (x, y) to the render target's width and height.
			m_Font.DrawText( null, text, new System.Drawing.Rectangle( x,y,
					Engine.RenderTarget.Width,
					Engine.RenderTarget.Height ),
				DrawTextFormat.NoClip | DrawTextFormat.Left, color );
			}
			else
				throw new System.Exception( "Text konnt nicht ausgegeben werden -> Text::m_Font == null" );
		}
	}
}
