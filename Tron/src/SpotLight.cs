/*
 * A cone-shaped light with position, direction, attenuation and inner and outer cone angles. The
 * constructor gives defaults, and GetLight copies every setting into the inherited Direct3D light
 * for Engine.SetupLights to load into a device slot.
 */
using System; 
using System.Drawing; 
using Microsoft.DirectX; 
using Microsoft.DirectX.Direct3D; 

namespace Tron 
{ 
	public sealed class SpotLight : Light 
	{ 
		private float m_Attenuation0; 
		private float m_Attenuation1; 
		private float m_Attenuation2; 
		private float m_FallOff; 
		private float m_InnerConeAngle; 
		private float m_OuterConeAngle; 
		private Vector3 m_Direction = new Vector3(); 
		private Vector3 m_Position = new Vector3(); 
		public float Attenuation0 
		{ 
			get{return m_Attenuation0;} 
			set{m_Attenuation0 = value;} 
		} 

		public float Attenuation1 
		{ 
			get{return m_Attenuation1;} 
			set{m_Attenuation1 = value;} 
		} 

		public float Attenuation2 
		{ 
			get{return m_Attenuation2;} 
			set{m_Attenuation2 = value;} 
		} 

		public float FallOff 
		{ 
			get{return m_FallOff;} 
			set{m_FallOff = value;} 
		} 

		public float InnerConeAngle 
		{ 
			get{return m_InnerConeAngle;} 
			set{m_InnerConeAngle = value;} 
		} 

		public float OuterConeAngle 
		{ 
			get{return m_OuterConeAngle;} 
			set{m_OuterConeAngle = value;} 
		} 

		public Vector3 Direction 
		{ 
			get{return m_Direction;} 
			set{m_Direction = value;} 
		} 

		public Vector3 Position 
		{ 
			get{return m_Position;} 
			set{m_Position = value;} 
		} 

		public SpotLight() 
		{ 
			m_Type = LightType.Spot; 
			Range = 1000.0f; 
			Ambient = Color.White; 
			Diffuse = Color.White; 
			Specular = Color.White; 
			Attenuation0 = 0.0f; 
			// Under Direct3D's 1/(a0 + a1*d + a2*d²) falloff, only the linear term is used: at
			// distance 400 the factor is 1/(0.0025*400) = 1, and at 800 it is 0.5.
			Attenuation1 = 0.0025f; 
			Attenuation2 = 0.0f; 
			Position = new Vector3(0.0f, 0.0f, 0.0f); 
			// Points along +Z; the length is 0.1 rather than 1.
			Direction = new Vector3(0.0f, 0.0f, 0.1f); 
			m_FallOff = 1.0f; 
			// Angles are in radians: 30° gives about 0.524 for the inner cone and 60° about 1.047
			// for the outer.
			m_InnerConeAngle = Engine.DegToRad(30.0f); 
			m_OuterConeAngle = Engine.DegToRad(60.0f); 
			Enable = true; 
		} 

		/// <summary>
		/// Rebuilds the Direct3D light from the current properties on every call, so changes take
		/// effect at the next SetupLights.
		/// </summary>
		public override Microsoft.DirectX.Direct3D.Light GetLight() 
		{ 
			m_Light.Type = this.Type; 
			m_Light.Ambient = this.Ambient; 
			m_Light.Diffuse = this.Diffuse; 
			m_Light.Attenuation0 = this.Attenuation0; 
			m_Light.Attenuation1 = this.Attenuation1; 
			m_Light.Attenuation2 = this.Attenuation2; 
			m_Light.Direction = this.Direction; 
			m_Light.Position = this.Position; 
			m_Light.Range = this.Range; 
			m_Light.Specular = this.Specular; 
			m_Light.Falloff = this.FallOff; 
			m_Light.InnerConeAngle = this.InnerConeAngle; 
			m_Light.OuterConeAngle = this.OuterConeAngle; 

			return m_Light; 
		} 
	} 
} 
