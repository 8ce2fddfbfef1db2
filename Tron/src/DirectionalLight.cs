/*
 * Describes a directional light with white diffuse and specular, black ambient, range 1000 and a
 * positive-Z direction by default, and copies these settings into the inherited Direct3D light
 * object that GetLight returns.
 */
namespace Tron
{
	using System;
	using Microsoft.DirectX;
	using Microsoft.DirectX.Direct3D;
	using System.Drawing;

	public sealed class DirectionalLight: Light
	{
		//members
		private Vector3 m_Direction = new Vector3();

		//property 
		public Vector3 Direction
		{
			get { return m_Direction; }
			set { m_Direction = value; }
		}

		//methods
		public DirectionalLight()
		{
			m_Type = LightType.Directional;
			Range = 1000.0f;
			Diffuse = Color.White;
			Ambient = Color.Black;
			Specular = Color.White;
			Direction = new Vector3(0.0f,0.0f,0.1f);
			Enable = true;
		}

		public override Microsoft.DirectX.Direct3D.Light GetLight()
		{
			m_Light.Type = this.Type;
			m_Light.Ambient = this.Ambient;
			// Direction is copied on each call, so a change through the property takes effect at
			// the next GetLight.
			m_Light.Direction = this.Direction;
			m_Light.Diffuse = this.Diffuse;
			m_Light.Range = this.Range;
			m_Light.Specular = this.Specular;

			return m_Light;

		}
	}

}
