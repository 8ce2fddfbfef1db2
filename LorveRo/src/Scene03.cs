/*
 * Draws the next timed segment using the same two-pass layout. Init loads the models and textures,
 * scatters 450 glow sprites at random and builds the camera path, and it must run before Render.
 * Render draws a backdrop, a 17 by 17 grid of cubes moving in a sine wave, a spinning film
 * overlay, the rising glow sprites and the 2D texts into an offscreen RenderSurface. It then draws
 * a render target model textured with that surface to the screen. Unlike Scene02, the second pass
 * uses no effect, and the texts are part of the offscreen image.
 */
using System;
using System.Drawing;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using Microsoft.DirectX.DirectInput;
using System.Windows.Forms;
using Tron;

namespace LorveRo
{
	class Scene03
	{
		private static Camera			m_Camera			= new Camera();
		private static Model			m_Back3				= new Model();
		private static Model			m_Cube				= new Model();
		private static Model			m_RenderTarget		= new Model();
		private static RenderSurface	m_RenderSurface		= null;
		/// <summary>
		/// The array slots start out null; Init fills each one with a sprite, and Render moves
		/// every sprite each frame.
		/// </summary>
		private static Tron.Sprite		[]m_BlueGlow			= new Tron.Sprite[450];
		private static Sprite2D			m_Film				= new Sprite2D(800, 600);
		private static Sprite2D			m_TextWaterCube		= new Sprite2D(800, 600);
		private static Sprite2D			m_TextWavePoints	= new Sprite2D(800, 600);
		/// <summary>
		/// Upward step of the glow sprites per Render call; it is set to 0.04 each frame, so the
		/// motion follows the frame count, not TIME.
		/// </summary>
		private static float			speed=0.0f;

		public static void Init()
		{
		
			//Creo camara
			m_Camera				= new Camera();
			m_Camera.UserControled	= false;

			m_Back3			= ResMan.GetModel("BACK3");
			m_Cube			= ResMan.GetModel("CUBE");
			m_RenderTarget	= ResMan.GetModel("RENDERTARGET");
			m_RenderSurface	= new RenderSurface();

			m_Film.Texture	= ResMan.GetTexture("FILM");

			for(int i=0; i<m_BlueGlow.Length; ++i)
			{
				m_BlueGlow[i] = new Tron.Sprite();
				m_BlueGlow[i].Texture = ResMan.GetTexture("BLUEGLOW");
				// Start positions fill a box with x and z in [-7, 7] and y in [-1, 18], so the
				// particles begin at different heights instead of all at the floor.
				m_BlueGlow[i].Position = new Vector3(
					Engine.RandomFloat(-7.0f, 7.0f), 
					Engine.RandomFloat(-1.0f, 18.0f),
					Engine.RandomFloat(-7.0f, 7.0f));

			}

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

			//Configuro la luz direccional mediante la posicion y el LookAt de la camara
			((DirectionalLight)Engine.GetLight("LIGHT")).Direction = m_Camera.LookAt - m_Camera.Position;
			Engine.SetupLights();

			m_Back3.Size		= new Vector3(1.5f, 1.5f, 1.5f);
			m_Back3.Position	= new Vector3(0.0f, 10.0f, 0.0f);
			m_Back3.World		= Matrix.Scaling(m_Back3.Size)*
									Matrix.Translation(m_Back3.Position);
 			m_Back3.Render(Globals.TIME, true);

			m_Cube.Size		= new Vector3(0.9f, 0.9f, 0.9f);

			Microsoft.DirectX.Direct3D.Material m = new Microsoft.DirectX.Direct3D.Material();

			// Set diffuse color for material
			m.Diffuse = Color.Blue;
			// Set ambient color for material
			m.Ambient = Color.Black;
			// Set specular color for material
			m.Specular = Color.Blue;
			Engine.DeviceD3D.Material = m;

			for(int j=-8; j<=8; ++j)
			{
				for(int i=-8; i<=8; ++i)
				{
					// The grid runs from -8 to 8 on both axes, 289 cubes at unit spacing, and size
					// 0.9 leaves a 0.1 gap between them. Height is sin(i*12 + sin(j*12) + TIME)/2,
					// which stays within [-0.5, 0.5]; at i = j = 0 and TIME 0 it is sin(0)/2 = 0.
					m_Cube.Position	= new  Vector3(i, 
												(float)System.Math.Sin(i*12+System.Math.Sin(j*12)+Globals.TIME)/2.0f,
												j);
					m_Cube.World		= Matrix.Scaling(m_Cube.Size)*
											Matrix.Translation(m_Cube.Position);
					m_Cube.Render(Globals.TIME, false);
				}
			}

			// ALPHA BLEDING
			speed = 0.04f;
			Engine.EnableAlphablending(Microsoft.DirectX.Direct3D.Blend.SourceColor, Microsoft.DirectX.Direct3D.Blend.BlendFactor);
			m_Film.RenderWithSpin(Globals.TIME);

			for(int i=0; i<m_BlueGlow.Length; ++i)
			{
				m_BlueGlow[i].Position = new Vector3(m_BlueGlow[i].Position.X,
					m_BlueGlow[i].Position.Y+speed, m_BlueGlow[i].Position.Z);
				// A sprite that reaches y 20 respawns at y 0 with new x and z; at 0.04 per frame
				// the climb takes 500 frames.
				if(m_BlueGlow[i].Position.Y>=20.0f)
				{
					m_BlueGlow[i].Position = new Vector3(Engine.RandomFloat(-7.0f, 7.0f), 
														0.0f,
														Engine.RandomFloat(-7.0f, 7.0f));
				}

				// LookAt turns the sprite toward the active camera between scaling and
				// translation, so each glow faces the viewer.
				m_BlueGlow[i].World		= 	
					Matrix.Scaling(new Vector3(0.3f, 0.3f, 0.3f))*
					m_BlueGlow[i].LookAt(Engine.ActiveCamera.Position)*
					Matrix.Translation(m_BlueGlow[i].Position);
				m_BlueGlow[i].Render(Globals.TIME);
			}

			// The texts are drawn before EndScene on the surface, so they become part of the
			// offscreen image.
			Render2D();

			Engine.DisableAlphaBlending();
			Engine.EndScene(m_RenderSurface, EndSceneFlags.None);

			Engine.BeginScene(Color.Black);

			Engine.SetupCamera(Globals.CAMERA);

			Engine.DeviceD3D.RenderState.Lighting = false;
			Engine.ProjectionMatrix = Matrix.PerspectiveFovLH(0.71f, 1.3f, 0.05f, 1000.0f);

			m_RenderTarget.Position	= new Vector3(0.0f, 0.0f, 0.0f);
			m_RenderTarget.World	= Matrix.Translation(m_RenderTarget.Position);
			// Stage 0 holds the offscreen texture only for this draw and is cleared afterwards, so
			// the surface is not left bound when the next frame renders into it.
			Engine.DeviceD3D.SetTexture(0, m_RenderSurface.Texture);
			m_RenderTarget.Render(Globals.TIME, false);
			Engine.DeviceD3D.SetTexture(0, null);

			Engine.EndScene(null, EndSceneFlags.None);	
					
		}



		private static void InitCameraPath()
		{

			KeyFrame k = new KeyFrame();

			m_Camera.CreatePath("PATH01");
			
			//SECUENCIA 1
			k.Type				= (int)KeyframeType.Curved;
			// The segments run from 91 to 99, 99 to 109 and 109 to 110, and each P1 repeats the
			// previous P4.
			k.Time				= 91.0f;		
			k.CurveRunTime		= 8.0f;	
			k.LookAtStart		= new Vector3(0.1f	, 0.1f	, 0.1f);
			k.LookAtEnd			= new Vector3(0.1f	, 0.1f	, 0.1f);
			k.P1				= new Vector3(0.3f	, 25f	, 0.3f);
			k.P2				= new Vector3(0.0f	, 15f	, -1f);
			k.P3				= new Vector3(5f	, 7f	, 0f);
			k.P4				= new Vector3(7f	, 3f	, 7f);
			m_Camera.AddKeyFrame("PATH01", k.Clone());

			//SECUENCIA 2
			k.Type				= (int)KeyframeType.Curved;
			k.Time				= 99.0f;		
			k.CurveRunTime		= 10.0f;	
			k.LookAtStart		= new Vector3(0.1f	, 0.1f	, 0.1f);
			k.LookAtEnd			= new Vector3(0.1f	, 0.1f	, 0.1f);
			k.P1				= new Vector3(7f	, 3f	, 7f);
			k.P2				= new Vector3(-3f	, 0f	, 13f);
			k.P3				= new Vector3(-5f	, 1f	, -9f);
			k.P4				= new Vector3(-10f	, 3f	, 0f);
			m_Camera.AddKeyFrame("PATH01", k.Clone());


			//SECUENCIA 3
			k.Type				= (int)KeyframeType.Curved;
			k.Time				= 109.0f;		
			k.CurveRunTime		= 1f;	
			k.LookAtStart		= new Vector3(0.1f	, 0.1f	, 0.1f);
			// In the final one-unit segment the target swings from near the origin to (0, 60, 0),
			// turning the view upward as the camera climbs to y 30.2.
			k.LookAtEnd			= new Vector3(0.0f	, 60f	, 0.0f);
			k.P1				= new Vector3(-10f	, 3f	, 0f);
			k.P2				= new Vector3(0.3f	, 3f	, -0.3f);
			k.P3				= new Vector3(0f	, 15f	, 0.2f);
			k.P4				= new Vector3(0f	, 30.2f	, 0f);
			m_Camera.AddKeyFrame("PATH01", k.Clone());
			

		}

		private static void Init2D()
		{

			m_TextWaterCube.TimeToShow	= 3.0f;
			// Both texts register for TIME 102.0 with a TimeToShow of 3.
			m_TextWaterCube.AddRenderTime(102.0f);
			m_TextWaterCube.Texture		= ResMan.GetTexture("WATERCUBE");
	
			m_TextWavePoints.TimeToShow	= 3.0f;
			m_TextWavePoints.AddRenderTime(102.0f);
			m_TextWavePoints.Texture	= ResMan.GetTexture("WAVEPOINTS");

		}

		private static void Render2D()
		{

			m_TextWaterCube.Position	= new Vector2(400, 300);
			m_TextWaterCube.RenderSecond(Globals.TIME);

			m_TextWavePoints.Position	= new Vector2(400, 300);
			m_TextWavePoints.RenderSecond(Globals.TIME);


		}

	}
}
