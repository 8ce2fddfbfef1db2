using System;
using System.Drawing;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using Tron;

namespace LorveRo
{
	class Scene05
	{
		private static Camera			m_Camera			= new Camera();
		private static Model			m_Back5				= new Model();
		private static Model			m_Cube				= new Model();
		private static Model			m_RenderTarget		= new Model();
		private static RenderSurface	m_RenderSurface		= null;
		private static ImageData3D[]	m_Logo				= null;
		private static Sprite2D			m_Film				= new Sprite2D(800, 600);
		private static Sprite2D			m_TextAlgoCube		= new Sprite2D(800, 600);

		public static void Init()
		{
			m_Camera				= new Camera();
			m_Camera.UserControled	= false;

			m_Back5			= ResMan.GetModel("BACK5");
			m_Cube			= ResMan.GetModel("CUBESIMPLE");
			m_RenderTarget	= ResMan.GetModel("RENDERTARGET");
			m_RenderSurface	= new RenderSurface();

			// Ein Punkt je Vertex des Logos
			m_Logo			= ObjectScanConverter.GenerateData(ResMan.GetModel("LOGO"));

			m_Film.Texture	= ResMan.GetTexture("FILM");

			Init2D();

			InitCameraPath();
		}

		public static void Render()
		{
			Engine.BeginScene(m_RenderSurface, Color.DarkGray);
			Engine.SetFilterTrilinear(0);
			Engine.DeviceD3D.RenderState.NormalizeNormals = true;

			Engine.ProjectionMatrix = Matrix.PerspectiveFovLH(1.185f, 1.3f, 0.05f, 1000.0f);
			Engine.SetupCamera(m_Camera.FollowPath(Globals.TIME,"PATH01"));

			((DirectionalLight)Engine.GetLight("LIGHT")).Direction = m_Camera.LookAt - m_Camera.Position;
			Engine.SetupLights();

			m_Back5.Size		= new Vector3(5.0f, 5.0f, 5.0f);
			m_Back5.Position	= new Vector3(0.0f, 0.0f, 0.0f);
			m_Back5.World		= Matrix.Scaling(m_Back5.Size)*
									Matrix.Translation(m_Back5.Position);
			m_Back5.Render(Globals.TIME, true);

			Microsoft.DirectX.Direct3D.Material m = new Microsoft.DirectX.Direct3D.Material();
			m_Cube.Size		= new Vector3(0.5f, 0.5f, 0.5f);

			for(int i=0; i<m_Logo.Length; ++i)
			{
				m.Diffuse	= m_Logo[i].Color;
				m.Ambient	= Color.Black;
				m.Specular	= Color.White;
				Engine.DeviceD3D.Material = m;

				m_Cube.World	= Matrix.Scaling(m_Cube.Size)*
									Matrix.RotationY(Engine.DegToRad(Globals.TIME*90 + i*10))*
									Matrix.Translation(new Vector3(m_Logo[i].X, m_Logo[i].Y, m_Logo[i].Z));
				m_Cube.Render(Globals.TIME, false);
			}

			Engine.EnableAlphablending(Blend.SourceColor, Blend.BlendFactor);
			m_Film.RenderWithSpin(Globals.TIME);
			Engine.DisableAlphaBlending();
			Engine.EndScene(m_RenderSurface, EndSceneFlags.None);

			Engine.BeginScene(Color.Black);
			Engine.SetupCamera(Globals.CAMERA);
			Engine.DeviceD3D.RenderState.Lighting = false;
			Engine.ProjectionMatrix = Matrix.PerspectiveFovLH(0.71f, 1.3f, 0.05f, 1000.0f);

			m_RenderTarget.Position	= new Vector3(0.0f, 0.0f, 0.0f);
			m_RenderTarget.World	= Matrix.Translation(m_RenderTarget.Position);
			Engine.DeviceD3D.SetTexture(0, m_RenderSurface.Texture);
			m_RenderTarget.Render(Globals.TIME, false);
			Engine.DeviceD3D.SetTexture(0, null);

			Engine.EnableAlphablending(Blend.SourceColor, Blend.BlendFactor);
			Render2D();
			Engine.DisableAlphaBlending();
			Engine.EndScene(null, EndSceneFlags.None);
		}

		private static void InitCameraPath()
		{
			KeyFrame k = new KeyFrame();

			m_Camera.CreatePath("PATH01");

			k.Type				= (int)KeyframeType.Curved;
			k.Time				= 132.0f;
			k.CurveRunTime		= 11.0f;
			k.LookAtStart		= new Vector3(0.0f	, 0.0f	, 0.1f);
			k.LookAtEnd			= new Vector3(0.0f	, 0.0f	, 0.1f);
			k.P1				= new Vector3(0f	, 0f	, -40f);
			k.P2				= new Vector3(-20f	, 10f	, -25f);
			k.P3				= new Vector3(-15f	, -5f	, -10f);
			k.P4				= new Vector3(-5f	, 2f	, -12f);
			m_Camera.AddKeyFrame("PATH01", k.Clone());

			k.Type				= (int)KeyframeType.Curved;
			k.Time				= 143.0f;
			k.CurveRunTime		= 12.0f;
			k.P1				= new Vector3(-5f	, 2f	, -12f);
			k.P2				= new Vector3(10f	, 8f	, -20f);
			k.P3				= new Vector3(15f	, -3f	, -15f);
			k.P4				= new Vector3(0f	, 0f	, -6f);
			m_Camera.AddKeyFrame("PATH01", k.Clone());
		}

		private static void Init2D()
		{
			m_TextAlgoCube.TimeToShow	= 3.0f;
			m_TextAlgoCube.AddRenderTime(135.0f);
			m_TextAlgoCube.Texture		= ResMan.GetTexture("ALGOCUBE");
		}

		private static void Render2D()
		{
			m_TextAlgoCube.Position	= new Vector2(400, 300);
			m_TextAlgoCube.RenderSecond(Globals.TIME);
		}
	}
}
