/*
 * Shared base for the engine's lights: it holds colour, range and an enabled flag, which starts
 * true, and each subclass builds a Direct3D light from them in GetLight. Engine stores subclasses
 * by name and copies the GetLight result into device slots.
 */
using System; 
using System.Drawing; 
using Microsoft.DirectX; 
using Microsoft.DirectX.Direct3D; 

namespace Tron 
{ 
	public abstract class Light 
	{ 
		/// <summary>
		/// Stays at its default unless a subclass constructor sets it.
		/// </summary>
		protected LightType m_Type; 
		protected float m_Range; 
		protected bool m_Enabled; 
		/// <summary>
		/// Object that GetLight overrides fill in and return.
		/// </summary>
		protected Microsoft.DirectX.Direct3D.Light m_Light = new Microsoft.DirectX.Direct3D.Light(); 
		protected System.Drawing.Color m_Diffuse = new System.Drawing.Color(); 
		protected System.Drawing.Color m_Specular = new System.Drawing.Color(); 
		protected System.Drawing.Color m_Ambient = new System.Drawing.Color(); 

		//properties 
		public LightType Type 
		{ 
			get{return m_Type;} 
		} 

		public Color Diffuse 
		{ 
			get{return m_Diffuse;} 
			set{m_Diffuse = value;} 
		} 

		public Color Specular 
		{ 
			get{return m_Specular;} 
			set{m_Specular = value;} 
		} 

		public Color Ambient 
		{ 
			get{return m_Ambient;} 
			set{m_Ambient = value;} 
		} 

		public float Range 
		{ 
			get{return m_Range;} 
			set{m_Range = value;} 
		} 

		public bool Enable 
		{ 
			get{return m_Enabled;} 
			set{m_Enabled = value;} 
		} 

		//methods 
		public Light() 
		{ 
			m_Enabled = true; 
		} 

		//abstract methods 
		public abstract Microsoft.DirectX.Direct3D.Light GetLight(); 
	} 
} 
