using System;
using Microsoft.DirectX;
using System.Collections;

namespace Tron
{
	/// <summary>
	/// KeyFrame type for camera paths
	/// </summary>
	public class KeyFrame
	{
		private int				m_Type;
		private float			m_Time;
		private Vector3			m_P1;
		private Vector3			m_P2;
		private Vector3			m_P3;
		private Vector3			m_P4;
		private float			m_RotationZ;
		private float			m_RotationY;
		private Vector3			m_Translation;
		private Vector3			m_LookAtStart;
		private Vector3			m_LookAtEnd;
		private float			m_CurveRunTime;
		private System.Drawing.Color		m_Color;

		public int Type
		{ 
			get
			{
				return m_Type;
			} 
			set
			{
				m_Type = value;
			}
		}

 
		public float Time
		{ 
			get
			{
				return m_Time;
			} 
			set
			{
				m_Time = value;
			}
		}

      
		public float CurveRunTime
		{ 
			get
			{
				return m_CurveRunTime;
			} 
			set
			{
				m_CurveRunTime = value;
			}
		}


		public Vector3 P1
		{ 
			get
			{
				return m_P1;
			} 
			set
			{
				m_P1 = value;
			}
		}
      

		public Vector3 P2
		{ 
			get
			{
				return m_P2;
			} 
			set
			{
				m_P2 = value;
			}
		}
      

		public Vector3 P3
		{ 
			get
			{
				return m_P3;
			} 
			set
			{
				m_P3 = value;
			}
		}
      

		public Vector3 P4
		{ 
			get
			{
				return m_P4;
			} 
			set
			{
				m_P4 = value;
			}
		}
      

		public float RotationY
		{ 
			get
			{
				return m_RotationY;
			} 
			set
			{
				m_RotationY = value;
			}
		}
      

		public float RotationZ
		{ 
			get
			{
				return m_RotationZ;
			} 
			set
			{
				m_RotationZ = value;
			}
		}
      

		public Vector3 Translation
		{ 
			get
			{
				return m_Translation;
			} 
			set
			{
				m_Translation = value;
			}
		}
      

		public Vector3 LookAtStart
		{ 
			get
			{
				return m_LookAtStart;
			} 
			set
			{
				m_LookAtStart = value;
			}
		}
      

		public Vector3 LookAtEnd
		{ 
			get
			{
				return m_LookAtEnd;
			} 
			set
			{
				m_LookAtEnd = value;
			}
		}

		public System.Drawing.Color Color
		{ 
			get
			{
				return m_Color;
			} 
			set
			{
				m_Color = value;
			}
		}

		public KeyFrame Clone()
		{
			return (KeyFrame)this.MemberwiseClone();
		}
	}

	
	/// <summary>
	/// Camera class, encapsulates the camera postion, lookat and up settings as well as camera paths
	/// </summary>
	public class Camera
	{
		Vector3 m_Position = new Vector3();
		Vector3 m_LookAt = new Vector3();
		Vector3 m_Up = new Vector3(0, 1, 0);
	
		float m_UpDown;
		float m_Rotation;
		bool m_UserControled;

		Hashtable m_Paths = new Hashtable();

		public Vector3 Position
		{
			get{return m_Position;}
			set{m_Position = value;}
		}

		public Vector3 LookAt
		{
			get{return m_LookAt;}
			set{m_LookAt = value;}
		}
   
		public Vector3 Up
		{
			get{return m_Up;}
			set{m_Up = value;}
		}

		public float UpDown
		{
			get{return m_UpDown;}
			set{m_UpDown = value;}
		}

		public float Rotation
		{
			get{return m_Rotation;}
			set{m_Rotation = value;}
		}

		public bool UserControled
		{
			get{return m_UserControled;}
			set{m_UserControled = value;}
		}

		public Camera() // initialize a default camera
		{
            Position = new Vector3(0.0f, 0.0f, 0.0f);
            LookAt = new Vector3(0.0f, 0.0f, 0.1f);
			Up = new Vector3(0.0f, 1.0f, 0.0f);

			m_UpDown = 0;
			m_Rotation = 0;
		}

		public Camera(Vector3 position) // initialize a camera with a specific position
		{
			Position = position;
			LookAt = new Vector3(0.0f, 0.0f, 0.0f);
			Up = new Vector3(0.0f, 1.0f, 0.0f);
		}

		public Camera(Vector3 position, Vector3 lookAt, Vector3 up) // initialize all
		{
			Position = position;
			LookAt = lookAt;
			Up = up;
		}

		public void CreatePath(string name)
		{
			ArrayList keyFrames = new ArrayList();

			m_Paths.Add(name, keyFrames);
		}

		public void AddKeyFrame(string pathName, KeyFrame keyFrame)
		{
			ArrayList keyFrames = (ArrayList)m_Paths[pathName];
			keyFrames.Add(keyFrame);
		}

		public Camera FollowPath(float time, string pathName)  //  this method moves the camera along a linear or curve path
		{
			
			ArrayList keyFrames = (ArrayList)m_Paths[pathName];
			
			
			
			Vector3 newPosition;
			Vector3 newLookAt;

			int firstKeyIndex = 0;
			int nextKeyIndex = 0;
			float timeInterval = 0;
			float timeIntervalCurve = 0;
			float lerpTime = 0;
			float lerpTimeCurve = 0;


			for(int i = 0; i < keyFrames.Count; i++) //cycle through key frames to find current path position
			{
				if(time >= ((KeyFrame)keyFrames[i]).Time) // find position of current key frame
				{
					firstKeyIndex = i; // set the first keys position
				}
			}

			KeyFrame firstKey = (KeyFrame)keyFrames[firstKeyIndex];

			switch(firstKey.Type)
			{
				case (int)KeyframeType.Straight: // linear move and look
				nextKeyIndex = (firstKeyIndex == keyFrames.Count-1) ? firstKeyIndex : firstKeyIndex+1; // set the index of second key (check to see if its the last key)

				KeyFrame nextKey = (KeyFrame)keyFrames[nextKeyIndex]; //set second key (either next or the same for the last key)

				timeInterval = nextKey.Time - firstKey.Time; // set the time interval between keys depending on whether its the last key
				if(timeInterval == 0)
					timeInterval = 1;

				lerpTime = (time - firstKey.Time) / timeInterval; // calibrate time primer for reaching key position without overshooting
				if(lerpTime > 1) // hold at the last key
					lerpTime = 1;

				newPosition = nextKey.Translation - firstKey.Translation; // apply time primer to approach key position incrementally
				newPosition *= lerpTime;
				newPosition += firstKey.Translation;

				newLookAt = nextKey.LookAtEnd - firstKey.LookAtStart;
				newLookAt *= lerpTime;
				newLookAt += firstKey.LookAtStart;

				m_Position = newPosition;
				m_LookAt = newLookAt;
				m_Up = new Vector3(0.0f, 1.0f, 0.0f);
				m_UserControled = false;

				return this;

				case (int)KeyframeType.Curved: // follow curve
				if(time > firstKey.Time + firstKey.CurveRunTime) // stop at the key position
					return this;

				timeInterval = firstKey.Time + firstKey.CurveRunTime - firstKey.Time; // set the time interval between keys depending on whether its the last key
				if(timeInterval == 0)
					timeInterval = 1;

				lerpTime = (time - firstKey.Time) / timeInterval;// calibrate time primer for reaching key position without overshooting

				timeIntervalCurve = firstKey.CurveRunTime;
				if(timeIntervalCurve == 0)
					timeIntervalCurve = 1;

				lerpTimeCurve = ((time - firstKey.Time) / timeIntervalCurve);// calibrate time primer for reaching key position on the curve without overshooting

				newPosition = (firstKey.P1 *(1-lerpTime) * (1-lerpTime) *(1-lerpTime)) + (firstKey.P2 * 3 * lerpTime *(1-lerpTime) * (1-lerpTime)) + (firstKey.P3 * 3 * lerpTime * lerpTime *(1-lerpTime)) + (firstKey.P4 * lerpTime * lerpTime * lerpTime);// apply time primer to approach key position incrementally

				newLookAt = firstKey.LookAtEnd - firstKey.LookAtStart;
				newLookAt *= lerpTimeCurve;
				newLookAt += firstKey.LookAtStart;

				m_Position = newPosition;
				m_LookAt = newLookAt;
				m_Up = new Vector3(0.0f, 1.0f, 0.0f);
				m_UserControled = false;

				return this;

				default:
				break;
			}
    
			return this;
		}
	}
}
