using System;
using System.Drawing;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using Tron;

namespace LorveRo
{
	class Scene04
	{
		private static Camera			m_Camera			= new Camera();
		private static Model			m_RefGlobe			= new Model();
		private static Model			m_Cube				= new Model();
		private static Model			m_RenderTarget		= new Model();
		private static RenderSurface	m_RenderSurface		= null;
		private static Sprite2D			m_Film				= new Sprite2D(800, 600);
		private static Sprite2D			m_TextMorphCube		= new Sprite2D(800, 600);

		public static void Init()
		{
			m_Camera				= new Camera();
			m_Camera.UserControled	= false;

			m_RefGlobe		= ResMan.GetModel("REFGLOBE");
			m_Cube			= ResMan.GetModel("CUBE");
			m_RenderTarget	= ResMan.GetModel("RENDERTARGET");
			m_RenderSurface	= new RenderSurface();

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

			m_RefGlobe.Size		= new Vector3(20.0f, 20.0f, 20.0f);
			m_RefGlobe.Position	= new Vector3(0.0f, 0.0f, 0.0f);
			m_RefGlobe.World	= Matrix.Scaling(m_RefGlobe.Size)*
									Matrix.Translation(m_RefGlobe.Position);
			m_RefGlobe.Render(Globals.TIME, true);

			// Morph: die Vertices des Wuerfels wandern mit der Zeit
			SpecialEffects.Blob(m_Cube.Mesh, Globals.TIME, 2.0f, 0.5f);
			m_Cube.Size		= new Vector3(3.0f, 3.0f, 3.0f);
			m_Cube.Position	= new Vector3(0.0f, 0.0f, 0.0f);
			m_Cube.World	= Matrix.Scaling(m_Cube.Size)*
								Matrix.RotationY(Engine.DegToRad(Globals.TIME*30))*
								Matrix.Translation(m_Cube.Position);
			m_Cube.Render(Globals.TIME, true);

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
			k.Time				= 110.0f;
			k.CurveRunTime		= 11.0f;
			k.LookAtStart		= new Vector3(0.0f	, 0.0f	, 0.1f);
			k.LookAtEnd			= new Vector3(0.0f	, 0.0f	, 0.1f);
			k.P1				= new Vector3(0f	, 15f	, -25f);
			k.P2				= new Vector3(20f	, 10f	, -10f);
			k.P3				= new Vector3(15f	, 0f	, 10f);
			k.P4				= new Vector3(0f	, 3f	, 12f);
			m_Camera.AddKeyFrame("PATH01", k.Clone());

			k.Type				= (int)KeyframeType.Curved;
			k.Time				= 121.0f;
			k.CurveRunTime		= 11.0f;
			k.P1				= new Vector3(0f	, 3f	, 12f);
			k.P2				= new Vector3(-15f	, 0f	, 10f);
			k.P3				= new Vector3(-20f	, -5f	, -10f);
			k.P4				= new Vector3(0f	, 2f	, -8f);
			m_Camera.AddKeyFrame("PATH01", k.Clone());
		}

		private static void Init2D()
		{
			m_TextMorphCube.TimeToShow	= 3.0f;
			m_TextMorphCube.AddRenderTime(113.0f);
			m_TextMorphCube.Texture		= ResMan.GetTexture("MORPHCUBE");
		}

		private static void Render2D()
		{
			m_TextMorphCube.Position	= new Vector2(400, 300);
			m_TextMorphCube.RenderSecond(Globals.TIME);
		}
	}
}
