using System;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace Tron
{
	///////////////////////////////////////////////////////////////////////////////////
	///@class	Model
	///@brief	Verwaltet ein D3D Mesh
	///////////////////////////////////////////////////////////////////////////////////
	public class Model : Object
	{
		///@brief Mesh des Modells
		private Mesh m_Mesh;
		///@brief Materials des Modells
		private Material[] m_Materials;
		///@brief Texturen des Modells
		private Texture[] m_Textures;
		///@brief Mittelpunkt des Meshs
		private Vector3 m_MeshCenter;
		///@brief Radius des Meshs
		private float m_BoundingSphere;

		///brief get set Methoden falls benötigt
		public Mesh Mesh
		{
			get
			{
				return this.m_Mesh;
			}
			set
			{
				this.m_Mesh = value;
			}
		}
		public Material[] Materials
		{
			get
			{
				return this.m_Materials;
			}
			set
			{
				this.m_Materials = value;
			}
		}
		public Texture[] Textures
		{
			get
			{
				return this.m_Textures;
			}
			set
			{
				this.m_Textures = value;
			}
		}
		public float BoundingSphere
		{
			get
			{
				return this.m_BoundingSphere;
			}
			set
			{
				this.m_BoundingSphere = value;
			}
		}

		///////////////////////////////////////////////////////////////////////////////////
		///@fn	Model()
		///@brief Initialisiert alle Member 
		///////////////////////////////////////////////////////////////////////////////////
		public Model()
		{
			this.m_MeshCenter = new Vector3();
		}

		///////////////////////////////////////////////////////////////////////////////////
		///@fn	void Render(float time, bool withMeshMatTex)
		///@brief Zeichnet das Modell
		///////////////////////////////////////////////////////////////////////////////////
		public void Render(float time, bool withMeshMatTex)
		{
			//Setzen der World Matrix
			Engine.DeviceD3D.Transform.World = m_World;

			//Zeichnen der anzahl der benutzten Materialien 
			for(int i=0;i<this.m_Materials.Length;i++)
			{
				if(withMeshMatTex)
				{
					//Wenn Texturen im Buffer
					if(this.m_Textures[i] != null)
					{
						//Texture setzen
						Engine.DeviceD3D.SetTexture(0, this.m_Textures[i]);
					}
					else
						Engine.DeviceD3D.SetTexture(0, null);
					
					//Material setzen
					Engine.DeviceD3D.Material = this.m_Materials[i];
				}

				//Subset malen
				this.m_Mesh.DrawSubset(i);
			}
		}

		///////////////////////////////////////////////////////////////////////////////////
		///@fn	void CalculateBoundingSphere()
		///@brief Berechnet die BoundingSphere des des Meshs
		///////////////////////////////////////////////////////////////////////////////////
		public void CalculateBoundingSphere()
		{
			if(this.m_Mesh != null)
			{
				//Vertexbuffer erstellen
				using(VertexBuffer pVertexBuffer = this.m_Mesh.VertexBuffer)
				{
					GraphicsStream vertices = pVertexBuffer.Lock(0,0,0);

					//BoundingSphere und Center berechnen
					this.BoundingSphere = Geometry.ComputeBoundingSphere(vertices, 
						this.m_Mesh.NumberVertices, 
						this.m_Mesh.VertexFormat, out this.m_MeshCenter);

					pVertexBuffer.Unlock();
				}
			}
		}
	}
}
