/*
 * Sets up and draws one timed segment of an animated sequence in two passes per frame. Init loads
 * the models, the effect and the overlay textures, and builds keyframe paths for the camera, the
 * globe and three cubes. It must run before Render, which relies on the fields it fills. Render
 * first draws the lit 3D scene into an offscreen RenderSurface. It then draws a model to the
 * screen through the edge detection effect using that surface's texture, blends the same texture
 * on top as a glow sprite, and finally draws the 2D overlays. All state sits in static fields, and
 * every animated value is driven by Globals.TIME.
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
	class Scene02
	{
		private static Camera			m_Camera			= new Camera();
		private static Model			m_Back2				= new Model();
		private static Model			m_Globe				= new Model();
		private static Model			m_Cube_Blue			= new Model();
		private static Model			m_Cube_Pink			= new Model();
		private static Model			m_Cube_Yellow		= new Model();
		private static Model			m_CubeConverter		= new Model();
		private static Model			m_RenderTarget		= new Model();
		/// <summary>
		/// Offscreen target for the first pass; it stays null until Init, and its Texture is read
		/// during the second pass of Render.
		/// </summary>
		private static RenderSurface	m_RenderSurface		= null;

		private static Tron.Sprite		m_Glow				= new Tron.Sprite(800, 600);
		private static Sprite2D			m_Film				= new Sprite2D(800, 600);
		private static Sprite2D			m_TextCrossHair2	= new Sprite2D(800, 600);
		private static Sprite2D			m_TextCubeConverter	= new Sprite2D(800, 600);
		/// <summary>
		/// Edge detection effect loaded in Init; Render selects its RenderScene1 technique and
		/// passes it the offscreen texture.
		/// </summary>
		private static Microsoft.DirectX.Direct3D.Effect	m_Effect	= null;

		public static void Init()
		{
		
			//Creo camara
			m_Camera				= new Camera();
			m_Camera.UserControled	= false;

			m_Film.Texture	= ResMan.GetTexture("FILM");

			m_RenderTarget		= ResMan.GetModel("RENDERTARGET");
			m_Back2				= ResMan.GetModel("BACK2");
			m_Globe				= ResMan.GetModel("GLOBE");
			m_Cube_Blue			= ResMan.GetModel("CUBESIMPLE");
			// The three cubes are fetched under the same resource name and are told apart by the
			// material set before each draw and by their separate path names.
			m_Cube_Pink			= ResMan.GetModel("CUBESIMPLE");
			m_Cube_Yellow		= ResMan.GetModel("CUBESIMPLE");
			m_CubeConverter		= ResMan.GetModel("CUBECONVERTER");

			m_RenderSurface	= new RenderSurface();

			// Render later sets matViewProjection and glowTexture on this effect before using it.
			m_Effect = Microsoft.DirectX.Direct3D.Effect.FromFile(Engine.DeviceD3D, Globals.PATH_SHADERS+"EdgeDetection.fx", null, null, 
				ShaderFlags.NoPreShader, null);

			Init2D();

			// The path builders run after the models are loaded, because each one creates its path
			// on the camera or model instance already stored in its field.
			InitCameraPath();
			InitGlobePath();
			InitCubeBluePath();
			InitCubePinkPath();
			InitCubeYellowPath();

		}


		
		public static void Render()
		{

			// First pass: everything up to EndScene(m_RenderSurface) is drawn into the offscreen
			// surface, cleared to dark gray, rather than to the screen.
			Engine.BeginScene(m_RenderSurface, Color.DarkGray);
			Engine.SetFilterTrilinear(0);
			Engine.DeviceD3D.RenderState.NormalizeNormals = true;

			
			// Field of view 1.185 radians, aspect 1.3, near plane 0.05 and far plane 1000 for the
			// offscreen pass; the second pass switches to a narrower 0.71 radians.
			Engine.ProjectionMatrix = Matrix.PerspectiveFovLH(1.185f, 1.3f, 0.05f, 1000.0f);
			Engine.SetupCamera(m_Camera.FollowPath(Globals.TIME,"PATH01"));

			//Configuro la luz direccional mediante la posicion y el LookAt de la camara
			((DirectionalLight)Engine.GetLight("LIGHT")).Direction = m_Camera.LookAt - m_Camera.Position;
			// The lights are set up only after the direction is assigned, so the light points
			// along the camera's view direction for this frame, from Position toward LookAt.
			Engine.SetupLights();

			m_Back2.Size		= new Vector3(5.0f, 5.0f, 5.0f);
			m_Back2.Position	= new Vector3(0.0f, 3.0f, 0.0f);
			m_Back2.World		= Matrix.Scaling(m_Back2.Size)*
									Matrix.Translation(m_Back2.Position);
			m_Back2.Render(Globals.TIME, true);

			m_CubeConverter.Size		= new Vector3(5.0f, 5.0f, 5.0f);
			m_CubeConverter.Position	= new Vector3(0.0f, 3.0f, 0.0f);
			// The matrices apply left to right: scale first, then a spin about X at 50 degrees per
			// unit of TIME (TIME 1.8 gives 90 degrees), then a move to (0, 3, 0), the same centre
			// as the backdrop.
			m_CubeConverter.World		= Matrix.Scaling(m_CubeConverter.Size)*
				Matrix.RotationX(Engine.DegToRad(Globals.TIME*50))*
				Matrix.Translation(m_CubeConverter.Position);
			m_CubeConverter.Render(Globals.TIME, true);

			m_Globe.Size		= new Vector3(1.2f, 1.2f, 1.2f);
			// The globe's world matrix comes straight from its PATH02 keyframes.
			m_Globe.World		= m_Globe.FollowPath(Globals.TIME,"PATH02");
			// The globe is drawn flat shaded, and Phong shading is restored right after so the
			// cubes that follow use it again.
			Engine.DeviceD3D.RenderState.ShadeMode	= ShadeMode.Flat;
 			m_Globe.Render(Globals.TIME, true);
			Engine.DeviceD3D.RenderState.ShadeMode	= ShadeMode.Phong;

			factor-= 0.1f;

			Microsoft.DirectX.Direct3D.Material m = new Microsoft.DirectX.Direct3D.Material();

			// Set diffuse color for material
			m.Diffuse = Color.Blue;
			// Set ambient color for material
			m.Ambient = Color.Black;
			// Set specular color for material
			m.Specular = Color.Blue;
			// The device material is reassigned before each cube is drawn, so the colour set just
			// above a cube applies to that cube; keep this material-then-Render order when adding
			// cubes.
			Engine.DeviceD3D.Material = m;

			m_Cube_Blue.Size		= new Vector3(3.1f, 3.1f, 3.1f);
			m_Cube_Blue.FollowPath(Globals.TIME, "PATH02");
			m_Cube_Blue.Render(Globals.TIME, false);

			m.Diffuse = Color.Pink;
			// Set ambient color for material
			m.Ambient = Color.Black;
			// Set specular color for material
			m.Specular = Color.Pink;
			Engine.DeviceD3D.Material = m;

			m_Cube_Pink.Size		= new Vector3(3.1f, 3.1f, 3.1f);
			m_Cube_Pink.FollowPath(Globals.TIME, "PATH03");
			m_Cube_Pink.Render(Globals.TIME, false);

			m.Diffuse = Color.Yellow;
			// Set ambient color for material
			m.Ambient = Color.Black;
			// Set specular color for material
			m.Specular = Color.Yellow;
			Engine.DeviceD3D.Material = m;
			
			m_Cube_Yellow.Size		= new Vector3(3.1f, 3.1f, 3.1f);
			m_Cube_Yellow.FollowPath(Globals.TIME, "PATH04");
			m_Cube_Yellow.Render(Globals.TIME, false);


			// ALPHA BLENDING
			Engine.EnableAlphablending(Microsoft.DirectX.Direct3D.Blend.SourceColor, Microsoft.DirectX.Direct3D.Blend.BlendFactor);
			Engine.DisableAlphaBlending();

			// Ends the offscreen pass; the surface texture is sampled only after this point.
			Engine.EndScene(m_RenderSurface, EndSceneFlags.None);


			// Second pass: draws to the screen, cleared black, using the global camera instead of
			// this scene's path camera.
			Engine.BeginScene(Color.Black);

			Engine.SetupCamera(Globals.CAMERA);

			// Lighting is off so the render target model shows the offscreen image unlit.
			Engine.DeviceD3D.RenderState.Lighting = false;
			Engine.ProjectionMatrix = Matrix.PerspectiveFovLH(0.71f, 1.3f, 0.05f, 1000.0f);

			m_RenderTarget.Position	= new Vector3(0.0f, 0.0f, 0.0f);
			m_RenderTarget.World	= Matrix.Translation(m_RenderTarget.Position);

			m_Effect.Technique = "RenderScene1";
			// The effect receives world times view times projection, with view and projection read
			// from the device after the SetupCamera call and projection change above.
			m_Effect.SetValue("matViewProjection", m_RenderTarget.World*
				Engine.DeviceD3D.Transform.View*
				Engine.DeviceD3D.Transform.Projection);
			// Tell the effect to use our scene texture
			m_Effect.SetValue("glowTexture", m_RenderSurface.Texture);

			// Loop through each pass in the effect, render the target, and then end
			// each pass as we go.
			int passes = m_Effect.Begin(0);
			// Begin returns the technique's pass count, and the render target is drawn once per
			// pass between BeginPass and EndPass.
			for (int i = 0; i < passes; i++)
			{
				m_Effect.BeginPass(i);
				m_RenderTarget.Render(Globals.TIME, true);
				m_Effect.EndPass();
			}
			m_Effect.End();
			// Prints the current TIME at the top-left corner.
			Text.DrawText(Globals.TIME.ToString(), 0,0, Color.White);

			Engine.EnableAlphablending(Microsoft.DirectX.Direct3D.Blend.SourceColor, Microsoft.DirectX.Direct3D.Blend.BlendFactor);
			// The same offscreen texture is blended again as a sprite, scaled to 0.905 by 0.685
			// and placed at z -0.1, over the edge-detected image.
			m_Glow.Texture		= m_RenderSurface.Texture;
			m_Glow.Size			= new Vector3(0.905f, 0.685f, 1.0f);
			m_Glow.Position		= new Vector3(0.0f, 0.0f, -0.1f);
			m_Glow.World		= Matrix.Scaling(m_Glow.Size)*Matrix.Translation(m_Glow.Position);
			m_Glow.Render(Globals.TIME);

			// The overlays are drawn while blending is still enabled, so their textures blend over
			// the screen image.
			Render2D();

			Engine.DisableAlphaBlending();

			Engine.EndScene(null, EndSceneFlags.None);	
					
		}



		private static void InitCameraPath()
		{

			// One KeyFrame is reused for every entry, and each AddKeyFrame gets k.Clone() so the
			// stored key stays apart from the next edits to k.
			KeyFrame k = new KeyFrame();

			m_Camera.CreatePath("PATH01");
			
			//SECUENCIA 1
			k.Type				= (int)KeyframeType.Curved;
			// Three curved segments run back to back: 71.3 + 8 = 79.3, 79.3 + 8 = 87.3, and 87.3 +
			// 3.7 = 91.0, which is when the cube paths end and Scene03's camera path begins. Each
			// segment's P1 repeats the previous P4, so the motion has no jump.
			k.Time				= 71.3f;		
			k.CurveRunTime		= 8.0f;	
			k.LookAtStart		= new Vector3(0.0f	, 3.0f	, 0.1f);
			k.LookAtEnd			= new Vector3(0.0f	, 3.0f	, 0.1f);
			k.P1				= new Vector3(26f	, 3f	, 0f);
			k.P2				= new Vector3(25f	, 25f	, 20f);
			k.P3				= new Vector3(-25f	, 3f	, 20f);
			k.P4				= new Vector3(-30f	, -20f	, 0f);
			m_Camera.AddKeyFrame("PATH01", k.Clone());

			//SECUENCIA 2
			k.Type				= (int)KeyframeType.Curved;
			k.Time				= 79.3f;		
			k.CurveRunTime		= 8.0f;	
			k.LookAtStart		= new Vector3(0.0f	, 3.0f	, 0.1f);
			k.LookAtEnd			= new Vector3(0.0f	, 3.0f	, 0.1f);
			k.P1				= new Vector3(-30f	, -20f	, 0f);
			k.P2				= new Vector3(-25f	, -5f	, -25f);
			k.P3				= new Vector3(25f	, 10f	, -10f);
			k.P4				= new Vector3(10f	, 30f	, 10f);
			m_Camera.AddKeyFrame("PATH01", k.Clone());

			//SECUENCIA 3
			k.Type				= (int)KeyframeType.Curved;
			k.Time				= 87.3f;		
			k.CurveRunTime		= 3.7f;	
			k.LookAtStart		= new Vector3(0.0f	, 3.0f	, 0.1f);
			// In this last segment the look-at target drops from (0, 3, 0.1) to (0, -100, 0.1),
			// tilting the view down as the camera descends toward y -47.
			k.LookAtEnd			= new Vector3(0.0f	, -100f	, 0.1f);
			k.P1				= new Vector3(10f	, 30f	, 10f);
			k.P2				= new Vector3(-10f	, 15f	, 5f);
			k.P3				= new Vector3(0f	, -5f	, 0f);
			k.P4				= new Vector3(0.3f	, -47f	, 0.3f);
			m_Camera.AddKeyFrame("PATH01", k.Clone());
			

		}

		private static void InitGlobePath()
		{

			KeyFrame k = new KeyFrame();

			m_Globe.CreatePath("PATH02");
			
			//SECUENCIA 1
			k.Type				= (int)KeyframeType.Straight;
			// The globe starts at (26, 3, 0), the camera's first P1, and over 1.7 units of TIME
			// (71.3 to 73) moves to (0, 3, 0), the centre shared with the backdrop.
			k.Time				= 71.3f;		
			k.Translation		= new Vector3(26f, 3f, 0f);
			m_Globe.AddKeyFrame("PATH02", k.Clone());

			k.Type				= (int)KeyframeType.Straight;
			k.Time				= 73f;		
			k.Translation		= new Vector3(0.0f	, 3.0f	, 0.0f);
			m_Globe.AddKeyFrame("PATH02", k.Clone());
			

		}

		private static void InitCubeBluePath()
		{
			KeyFrame k = new KeyFrame();

			m_Cube_Blue.CreatePath("PATH02");
			
			//SECUENCIA 1
			k.Type				= (int)KeyframeType.Straight;
			// The cubes move in straight lines over 19.7 units of TIME (71.3 to 91.0). Blue drops
			// from y -11 to -80, about 3.5 units per unit of TIME, while pink and yellow move
			// outward along -z and +z.
			k.Time				= 71.3f;		
			k.Translation		= new Vector3(0f, -11f, 0f);
			m_Cube_Blue.AddKeyFrame("PATH02", k.Clone());

			k.Type				= (int)KeyframeType.Straight;
			k.Time				= 91.0f;		
			k.Translation		= new Vector3(0.0f	, -80.0f	, 0.0f);
			m_Cube_Blue.AddKeyFrame("PATH02", k.Clone());
			

		}

		private static void InitCubePinkPath()
		{
			KeyFrame k = new KeyFrame();

			m_Cube_Pink.CreatePath("PATH03");
			
			//SECUENCIA 1
			k.Type				= (int)KeyframeType.Straight;
			k.Time				= 71.3f;		
			k.Translation		= new Vector3(0f, 3, -14f);
			m_Cube_Pink.AddKeyFrame("PATH03", k.Clone());

			k.Type				= (int)KeyframeType.Straight;
			k.Time				= 91.0f;		
			k.Translation		= new Vector3(0.0f	, 3	, -73.0f);
			m_Cube_Pink.AddKeyFrame("PATH03", k.Clone());
			

		}

		private static void InitCubeYellowPath()
		{
			KeyFrame k = new KeyFrame();

			m_Cube_Yellow.CreatePath("PATH04");
			
			//SECUENCIA 1
			k.Type				= (int)KeyframeType.Straight;
			k.Time				= 71.3f;		
			k.Translation		= new Vector3(0f, 3f, 14f);
			m_Cube_Yellow.AddKeyFrame("PATH04", k.Clone());

			k.Type				= (int)KeyframeType.Straight;
			k.Time				= 91.0f;		
			k.Translation		= new Vector3(0.0f	, 3	, 75.0f);
			m_Cube_Yellow.AddKeyFrame("PATH04", k.Clone());
			

		}

		private static void Init2D()
		{

			// Both overlays register for TIME 74.3 with a TimeToShow of 3.
			m_TextCrossHair2.TimeToShow	= 3.0f;
			m_TextCrossHair2.AddRenderTime(74.3f);
			m_TextCrossHair2.Texture	= ResMan.GetTexture("CROSSHAIR2");

			m_TextCubeConverter.TimeToShow	= 3.0f;
			m_TextCubeConverter.AddRenderTime(74.3f);
			m_TextCubeConverter.Texture		= ResMan.GetTexture("CUBECONVERTER");


		}

		private static void Render2D()
		{

			// (400, 300) is the middle of the 800 by 600 size passed to the Sprite2D constructors.
			m_TextCrossHair2.Position	= new Vector2(400, 300);
			m_TextCrossHair2.RenderSecond(Globals.TIME);

			m_TextCubeConverter.Position	= new Vector2(400, 300);
			m_TextCubeConverter.RenderSecond(Globals.TIME);


		}

		private static float factor = 0.0f;

	}
}
