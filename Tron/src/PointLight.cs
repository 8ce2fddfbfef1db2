using System;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace Tron
{
	///////////////////////////////////////////////////////////////////////////////////
	///@class	PointLight
	///@brief	Beschreibt ein Pointlight
	///////////////////////////////////////////////////////////////////////////////////
	public sealed class PointLight : Light
	{
		///@brief Dämpfungsfaktoren
		private float m_Attenuation0;
		private float m_Attenuation1;
		private float m_Attenuation2;

		///brief get set Methoden falls benötigt
		public float Attenuation0
		{
			get
			{
				return m_Attenuation0;
			}

			set
			{
				m_Attenuation0 = value;
			}
		}

		public float Attenuation1
		{
			get
			{
				return m_Attenuation1;
			}

			set
			{
				m_Attenuation1 = value;
			}
		}

		public float Attenuation2
		{
			get
			{
				return m_Attenuation2;
			}

			set
			{
				m_Attenuation2 = value;
			}
		}

		public Vector3 Position
		{
			get { return m_Position; }
			set { m_Position = value; }
		}

		///@brief Position des Lights
		private Vector3 m_Position = new Vector3();

		///////////////////////////////////////////////////////////////////////////////////
		///@fn	PointLight()
		///@brief	Initialisiert Member auf Standardwerte
		///////////////////////////////////////////////////////////////////////////////////
		public PointLight()
		{
			//Typ wird festgelegt
			this.m_Type = LightType.Point;

			//Initialisieren der Member auf Standardwerte
			Position			= new Vector3(0.0f, 0.0f, 0.0f);
			Range				= 1000.0f;
			Attenuation0		= 0.0f;
			Attenuation1		= 0.0025f;
			Attenuation2		= 0.0f;
			Diffuse				= System.Drawing.Color.White;
			Ambient				= System.Drawing.Color.Black;
			Specular			= System.Drawing.Color.White;

			//Aktivieren des Lights
			this.Enable			= true;
		}

		///////////////////////////////////////////////////////////////////////////////////
		///@fn	Light GetLight()
		///@brief	Gibt ein Light zurück, auf die eigenschaften angepasst sind
		///////////////////////////////////////////////////////////////////////////////////
		public override Microsoft.DirectX.Direct3D.Light GetLight()
		{
            m_Light.Type =				this.Type;
            m_Light.Ambient =			this.Ambient;
            m_Light.Attenuation0 =		this.Attenuation0;
            m_Light.Attenuation1 =		this.Attenuation1;
            m_Light.Attenuation2 =		this.Attenuation2;
            m_Light.Diffuse =			this.Diffuse;
            m_Light.Position =			this.Position;
            m_Light.Range =				this.Range;
            m_Light.Specular =			this.Specular;

			return m_Light;
		}
	}
}
