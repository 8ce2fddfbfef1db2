/*
 * Base scene object holding position, scale and a world matrix, plus named keyframe paths. A path
 * is made with CreatePath, filled with AddKeyFrame, then FollowPath is called each frame with the
 * current time; it rewrites m_Position and m_World, which subclasses use when drawing.
 */
using Microsoft.DirectX;
using System.Collections;


namespace Tron
{
	public class Object
	{
		// Allgemeine Attribute
		protected Vector3 m_Position;
		protected Vector3 m_Direction;
		protected Vector3 m_Size;
		
		// Kamera-Attribute
		protected Matrix m_World;
		protected Vector3 m_XAxis;
		protected Vector3 m_YAxis;
		protected Vector3 m_ZAxis;
		
		// Flugbahn-Attribute
		protected Hashtable m_Paths;
		
		protected float m_Theta;
		
		public Vector3 Position
		{
			get
			{
				return m_Position;
			}
			set
			{
				m_Position = value;
			}
		}
		
		public Vector3 Direction
		{
			get
			{
				return m_Direction;
			}
			set
			{
				m_Direction = value;
			}
		}
		
		public Vector3 Size
		{
			get
			{
				return m_Size;
			}
			set
			{
				m_Size = value;
			}
		}
		
		public Matrix World
		{
			get
			{
				return m_World;
			}
			set
			{
				m_World = value;	
			}
		}
		
		public float Theta
		{
			get
			{
				return m_Theta;
			}
			set
			{
				m_Theta = value;
			}
		}
		
		public Object()
		{
			m_Position	= new Vector3( 0,0,0 );
			m_Direction	= new Vector3( 0,0,0 );
			m_Size		= new Vector3( 1,1,1 );
			m_World = Matrix.Translation( m_Position );
			m_XAxis = new Vector3( 0,0,0 );
			m_YAxis = new Vector3( 0,0,0 );
			m_ZAxis = new Vector3( 0,0,0 );
			m_Paths = new Hashtable();	
		}
		
		public Matrix LookAt( Vector3 lookAt )
		{	
			// Z points from the target back to the object, X comes from the world up vector
			// (0,1,0), and Y is recomputed so all three are perpendicular.
			m_ZAxis = Vector3.Normalize( m_Position - lookAt );
			m_XAxis = Vector3.Normalize( Vector3.Cross( new Vector3( 0,1,0 ), m_ZAxis ) );
			m_YAxis = Vector3.Normalize( Vector3.Cross( m_ZAxis, m_XAxis ) );
			return Math.MatrixAxes( m_XAxis, m_YAxis, m_ZAxis );
		}
		
		public void CreatePath( string name )
		{
			ArrayList keys = new ArrayList();
			m_Paths.Add( name, keys );
		}
		
		public void AddKeyFrame( string pathName, KeyFrame keyFrame )
		{
			// An unknown path name gives null here, so the Add below throws; CreatePath likewise
			// throws on a duplicate name.
			ArrayList keys = (ArrayList) m_Paths[pathName];
			keys.Add( keyFrame );
		}
			
		public Matrix FollowPath( float time, string pathName )
		{
			ArrayList keys = ( ArrayList ) m_Paths[pathName];
			Matrix rot, rotY, transF;
			Vector3 pos;
			float deltaZ, deltaY;
			KeyFrame current;
			KeyFrame next;
			int currentIndex = 0;
			int nextIndex = 0;
			float deltaT = 0;
			float t = 0;
			// Finds the last key whose Time is at or before time, assuming keys were added in
			// ascending Time; before the first key index 0 is used.
			for( int i=0;i<keys.Count;i++ )
			{
				if( time >= ( ( KeyFrame ) keys[i] ).Time )
					currentIndex = i;
			}
			current = ( KeyFrame ) keys[currentIndex];
			switch ( current.Type )
			{
				case ( int  ) KeyframeType.Straight:
				{
					// At the last key, next is the same key, so every delta is zero and the pose
					// holds.
					nextIndex = ( currentIndex == keys.Count - 1 ? currentIndex : currentIndex + 1 );
					next = ( KeyFrame ) keys[nextIndex];
					deltaT = next.Time - current.Time;
					if( deltaT == 0 )
						deltaT = 1;
					// Example: current at 2, next at 6 and time 3 give t = 0.25, so a RotationZ
					// going from 0 to 40 yields 10 degrees.
					t = ( time - current.Time ) / deltaT;
					deltaZ = next.RotationZ - current.RotationZ;
					deltaZ *= t;
					deltaZ += current.RotationZ;
					rot = Microsoft.DirectX.Matrix.RotationZ( Engine.DegToRad( deltaZ ) );
					deltaY = next.RotationY - current.RotationY;
					deltaY *= t;
					deltaY += current.RotationY;
					rotY = Microsoft.DirectX.Matrix.RotationY( Engine.DegToRad( deltaY ) );
					pos = next.Translation - current.Translation;
					pos *= t;
					pos += current.Translation;
					transF = Microsoft.DirectX.Matrix.Translation( pos );
					m_Position = pos;
					// Scale, then Y rotation, then Z rotation, then translation.
					m_World = Microsoft.DirectX.Matrix.Scaling( Size ) * rotY * rot * transF;
					return m_World;
				}
				case ( int  ) KeyframeType.Curved:
				{
					// Reduces to CurveRunTime.
					deltaT = current.Time + current.CurveRunTime - current.Time;
					if( deltaT == 0 )
						deltaT = 1;
					t = ( time - current.Time ) / deltaT;
					// Cubic Bezier: t = 0 gives P1, t = 1 gives P4, and P2 and P3 pull the curve;
					// no rotation is applied on this branch.
					pos	= current.P1 * ( ( 1 - t ) * ( 1 - t ) * ( 1 - t) ) +
						current.P2 * 3 * t * ( 1 - t ) * ( 1 - t ) +
						current.P3 * 3 * t * t * ( 1 - t ) +
						current.P4 * t * t * t ;
					m_Position = pos;
					transF = Microsoft.DirectX.Matrix.Translation( m_Position );
					m_World =  Microsoft.DirectX.Matrix.Scaling( Size ) *  transF;
					return m_World;
				}
			}
			return m_World;
		}
	}
}
