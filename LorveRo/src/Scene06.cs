/*
 * Renders a timed greetings sequence. Nine bitmaps are each converted into an array of points, and
 * each array is drawn as cubes for four seconds. For the first two seconds the active points fly
 * in along curved paths, and for the last two they hold at their positions. Init loads resources,
 * converts the images and builds the camera path and per-point paths, so it must run before
 * Render, which loops over the arrays Init fills. Render draws the 3D scene into an offscreen
 * render surface. It then draws that surface's texture on the render-target mesh in a second
 * scene, followed by a 2D overlay. All state is static, shared between calls and driven by
 * Globals.TIME.
 */
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using Tron;

namespace LorveRo
{
	class Scene06
	{
		/// <summary>
		/// The field initializers for the camera and models are replaced in Init, so only Init's
		/// values matter once it has run.
		/// </summary>
		private static Camera        m_Camera        = new Camera();
		private static Model         m_Cube          = new Model();
		private static Model		 m_HyperCube	 = new Model();
		private static Model   		 m_RenderTarget  = new Model();
		/// <summary>
		/// Stays null until Init creates it; Render needs it for the offscreen pass and its Texture
		/// for the final pass.
		/// </summary>
		private static RenderSurface m_RenderSurface = null;
		
		private static Sprite2D   	 m_Film       = new Sprite2D(800.0f, 600.0f);
		private static Sprite2D	 	 m_TextAbspann   = new Sprite2D(800.0f, 600.0f);
		
		/// <summary>
		/// Added to each point's Z to form the end of its fly-in curve, so a point with Z 1.5 ends
		/// its curve at Z 71.5.
		/// </summary>
		private static float 		 m_Distance = 70.0f;
		
		/// <summary>
		/// One array per greeting bitmap, filled by Init. Each entry carries the Active flag,
		/// colour, position, X/Y/Z and its own keyframe path that Render reads.
		/// </summary>
		private static ImageData3D[] m_img01 = null;
		private static ImageData3D[] m_img02 = null;
		private static ImageData3D[] m_img03 = null;
		private static ImageData3D[] m_img04 = null;
		private static ImageData3D[] m_img05 = null;
		private static ImageData3D[] m_img06 = null;
		private static ImageData3D[] m_img07 = null;
		private static ImageData3D[] m_img08 = null;
		private static ImageData3D[] m_img09 = null;
		
		public static void Init()
		{
			// A fresh camera is made on every Init, so InitCameraPath builds PATH01 on a new
			// object rather than on one left over from an earlier call.
			m_Camera      	 	= new Camera();
			m_Camera.UserControled = false;
			m_Camera.Position = new Vector3(0.0f, 0.0f, -75.0f);
			m_Camera.LookAt = new Vector3(0.0f, 0.0f, 0.1f);
			
			m_Film.Texture    = ResMan.GetTexture("FILM"); 
			m_RenderTarget = ResMan.GetModel("RENDERTARGET");
			m_Cube = ResMan.GetModel("CUBESIMPLE");
			m_HyperCube = ResMan.GetModel("HYPERCUBE");
			m_RenderSurface = new RenderSurface();
			
			// Beat
			
			m_img01 = ObjectScanConverter.GenerateData(Globals.PATH_GFX_GREETINGS + "SYLALIA.BMP");
			// The order of these conversions fixes the time slot of each image: the first array is
			// shown from 154.7, and each later one four seconds after the one before.
			m_img02 = ObjectScanConverter.GenerateData(Globals.PATH_GFX_GREETINGS + "GREETS.BMP");
			m_img03 = ObjectScanConverter.GenerateData(Globals.PATH_GFX_GREETINGS + "RABENAUGE.BMP");
			m_img04 = ObjectScanConverter.GenerateData(Globals.PATH_GFX_GREETINGS + "FARBRAUSCH.BMP");
			m_img05 = ObjectScanConverter.GenerateData(Globals.PATH_GFX_GREETINGS + "DEVIANCE.BMP");
			m_img06 = ObjectScanConverter.GenerateData(Globals.PATH_GFX_GREETINGS + "ASD.BMP");
			m_img07 = ObjectScanConverter.GenerateData(Globals.PATH_GFX_GREETINGS + "SCOOPEX.BMP");
			m_img08 = ObjectScanConverter.GenerateData(Globals.PATH_GFX_GREETINGS + "CANDELA.BMP");
			m_img09 = ObjectScanConverter.GenerateData(Globals.PATH_GFX_GREETINGS + "HAUJOBB.BMP");
			
			
			// Script		
			Init2D();
			// InitGreetingsPath must come after all nine arrays are filled, because it loops over
			// them and reads each point's coordinates.
			InitCameraPath();
			InitGreetingsPath();
		}
		
		public static void Render()
		{					
			// This first pass draws into m_RenderSurface, not the screen. Its result is only seen
			// through the textured mesh in the second pass.
			Engine.BeginScene(m_RenderSurface, System.Drawing.Color.Black);
			
			Engine.SetFilterTrilinear(0);
			// The cubes are scaled to 0.72, which would shrink their normals and dim the lighting,
			// so normals are renormalized after the world transform.
			Engine.DeviceD3D.RenderState.NormalizeNormals = true;
			
			// Greetings Part
            Engine.ProjectionMatrix = 
            	Matrix.PerspectiveFovLH(1.185f, 1.3f, 0.05f, 1000.0f);
		
			// The camera's view comes from PATH01 at the current time. The light direction below
			// is read from the camera afterwards, so it follows the camera along the path.
			Engine.SetupCamera(
				m_Camera.FollowPath(Globals.TIME, "PATH01"));
			
			((DirectionalLight)Engine.GetLight("LIGHT")).Direction = 
				(m_Camera.LookAt - m_Camera.Position);
			
			// Applies the light whose direction was just set to the camera's view vector, so the
			// light points where the camera looks.
			Engine.SetupLights();
			
			// Greetings Part
			Microsoft.DirectX.Direct3D.Material mtrl = new Microsoft.DirectX.Direct3D.Material();
			// This size feeds every cube's scaling matrix in the nine loops below.
			m_Cube.Size = new Vector3(0.72f,0.72f,0.72f);
			
			// Image 1 is visible for 154.7 ≤ TIME < 158.7. Until 156.7 each point follows its
			// two-second curve from InitGreetingsPath; after that it is placed at its Position.
			// For example, TIME 157.0 takes the translation branch. Inactive points are skipped in
			// both phases.
			for(int i = 0; i < m_img01.Length; i++) {
				if(Globals.TIME >= 154.7 && Globals.TIME < 158.7f && m_img01[i].Active) {
					mtrl.Diffuse = m_img01[i].Color;
					// This block uses white ambient; the eight later blocks use black.
					mtrl.Ambient = System.Drawing.Color.White;
					mtrl.Specular = System.Drawing.Color.White;
					Engine.DeviceD3D.Material = mtrl;
					
					if(Globals.TIME >= 154.7 && Globals.TIME < 156.7f)
						m_Cube.World = Matrix.Scaling(m_Cube.Size) *
							m_img01[i].FollowPath(Globals.TIME, "PATH01");
					else
						m_Cube.World = Matrix.Scaling(m_Cube.Size) *
							Matrix.Translation(m_img01[i].Position);
					
					m_Cube.Render(Globals.TIME, false);
				}
			}
			// Same steps for image 2, with the window shifted four seconds to 158.7–162.7 and the
			// curve phase ending at 160.7. Every later block shifts by another four seconds.
			for(int i = 0; i < m_img02.Length; i++) {
				if(Globals.TIME >= 158.7 && Globals.TIME < 162.7f && m_img02[i].Active) {
					mtrl.Diffuse = m_img02[i].Color;
					mtrl.Ambient = System.Drawing.Color.Black;
					mtrl.Specular = System.Drawing.Color.White;
					Engine.DeviceD3D.Material = mtrl;
					
					if(Globals.TIME >= 158.7 && Globals.TIME < 160.7f)
						m_Cube.World = Matrix.Scaling(m_Cube.Size) *
							m_img02[i].FollowPath(Globals.TIME, "PATH01");
					else						
						m_Cube.World = Matrix.Scaling(m_Cube.Size) *
							Matrix.Translation(m_img02[i].Position);
					m_Cube.Render(Globals.TIME, false);
				}
			}
			// Image 3 window: 162.7–166.7, curve phase until 164.7.
			for(int i = 0; i < m_img03.Length; i++) {
				if(Globals.TIME >= 162.7 && Globals.TIME < 166.7f && m_img03[i].Active) {
					mtrl.Diffuse = m_img03[i].Color;
					mtrl.Ambient = System.Drawing.Color.Black;
					mtrl.Specular = System.Drawing.Color.White;
					Engine.DeviceD3D.Material = mtrl;
					
					if(Globals.TIME >= 162.7 && Globals.TIME < 164.7f)
						m_Cube.World = Matrix.Scaling(m_Cube.Size) *
							m_img03[i].FollowPath(Globals.TIME, "PATH01");
					else
						m_Cube.World = Matrix.Scaling(m_Cube.Size) *
							Matrix.Translation(m_img03[i].Position);
					m_Cube.Render(Globals.TIME, false);
				}
			}
			// Image 4 window: 166.7–170.7, curve phase until 168.7.
			for(int i = 0; i < m_img04.Length; i++) {
				if(Globals.TIME >= 166.7 && Globals.TIME < 170.7f && m_img04[i].Active) {
					mtrl.Diffuse = m_img04[i].Color;
					mtrl.Ambient = System.Drawing.Color.Black;
					mtrl.Specular = System.Drawing.Color.White;
					Engine.DeviceD3D.Material = mtrl;
					if(Globals.TIME >= 166.7 && Globals.TIME < 168.7f)
						m_Cube.World = Matrix.Scaling(m_Cube.Size) *
							m_img04[i].FollowPath(Globals.TIME, "PATH01");
					else
						m_Cube.World = Matrix.Scaling(m_Cube.Size) *
							Matrix.Translation(m_img04[i].Position);
					m_Cube.Render(Globals.TIME, false);
				}
			}
			// Image 5 window: 170.7–174.7, curve phase until 172.7.
			for(int i = 0; i < m_img05.Length; i++) {
				if(Globals.TIME >= 170.7 && Globals.TIME < 174.7f && m_img05[i].Active) {
					mtrl.Diffuse = m_img05[i].Color;
					mtrl.Ambient = System.Drawing.Color.Black;
					mtrl.Specular = System.Drawing.Color.White;
					Engine.DeviceD3D.Material = mtrl;
					
					if(Globals.TIME >= 170.7 && Globals.TIME < 172.7f)					
						m_Cube.World = Matrix.Scaling(m_Cube.Size) *
							m_img05[i].FollowPath(Globals.TIME, "PATH01");
					else
						m_Cube.World = Matrix.Scaling(m_Cube.Size) *
							Matrix.Translation(m_img05[i].Position);
					
					m_Cube.Render(Globals.TIME, false);
				}
			}
			
			// Image 6 window: 174.7–178.7, curve phase until 176.7.
			for(int i = 0; i < m_img06.Length; i++) {
				if(Globals.TIME >= 174.7 && Globals.TIME < 178.7f && m_img06[i].Active) {
					mtrl.Diffuse = m_img06[i].Color;
					mtrl.Ambient = System.Drawing.Color.Black;
					mtrl.Specular = System.Drawing.Color.White;
					Engine.DeviceD3D.Material = mtrl;
					
					if(Globals.TIME >= 174.7 && Globals.TIME < 176.7f)					
						m_Cube.World = Matrix.Scaling(m_Cube.Size) *
							m_img06[i].FollowPath(Globals.TIME, "PATH01");
					else
						m_Cube.World = Matrix.Scaling(m_Cube.Size) *
							Matrix.Translation(m_img06[i].Position);

					m_Cube.Render(Globals.TIME, false);
				}
			}
			
			// Image 7 window: 178.7–182.7, curve phase until 180.7.
			for(int i = 0; i < m_img07.Length; i++) {
				if(Globals.TIME >= 178.7 && Globals.TIME < 182.7f && m_img07[i].Active) {
					mtrl.Diffuse = m_img07[i].Color;
					mtrl.Ambient = System.Drawing.Color.Black;
					mtrl.Specular = System.Drawing.Color.White;
					Engine.DeviceD3D.Material = mtrl;
					
					if(Globals.TIME >= 178.7 && Globals.TIME < 180.7f)					
						m_Cube.World = Matrix.Scaling(m_Cube.Size) *
							m_img07[i].FollowPath(Globals.TIME, "PATH01");
					else
						m_Cube.World = Matrix.Scaling(m_Cube.Size) *
							Matrix.Translation(m_img07[i].Position);	
					m_Cube.Render(Globals.TIME, false);
				}
			}
			
			// Image 8 window: 182.7–186.7, curve phase until 184.7.
			for(int i = 0; i < m_img08.Length; i++) {
				if(Globals.TIME >= 182.7 && Globals.TIME < 186.7f && m_img08[i].Active) {
					mtrl.Diffuse = m_img08[i].Color;
					mtrl.Ambient = System.Drawing.Color.Black;
					mtrl.Specular = System.Drawing.Color.White;
					Engine.DeviceD3D.Material = mtrl;
					
					if(Globals.TIME >= 182.7 && Globals.TIME < 184.7f)					
						m_Cube.World = Matrix.Scaling(m_Cube.Size) *
							m_img08[i].FollowPath(Globals.TIME, "PATH01");
					else
						m_Cube.World = Matrix.Scaling(m_Cube.Size) *
							Matrix.Translation(m_img08[i].Position);		
					m_Cube.Render(Globals.TIME, false);
				}
			}
			
			// Image 9 is the last slot, 186.7–190.7. After 190.7 no cubes are drawn, and only the
			// film sprite and the spinning model remain in this pass.
			for(int i = 0; i < m_img09.Length; i++) {
				if(Globals.TIME >= 186.7 && Globals.TIME < 190.7f && m_img09[i].Active) {
					mtrl.Diffuse = m_img09[i].Color;
					mtrl.Ambient = System.Drawing.Color.Black;
					mtrl.Specular = System.Drawing.Color.White;
					Engine.DeviceD3D.Material = mtrl;
					
					if(Globals.TIME >= 186.7 && Globals.TIME < 188.7f)					
						m_Cube.World = Matrix.Scaling(m_Cube.Size) *
							m_img09[i].FollowPath(Globals.TIME, "PATH01");
					else
						m_Cube.World = Matrix.Scaling(m_Cube.Size) *
							Matrix.Translation(m_img09[i].Position);	
					m_Cube.Render(Globals.TIME, false);
				}
			}
			
			// Filmeffekt
			Engine.EnableAlphablending(Blend.SourceColor, Blend.BlendFactor);
			// Drawn with the blend state enabled just above, so the film texture is combined with
			// the cubes already in the surface.
			m_Film.RenderWithSpin(Globals.TIME);
			
			// Hyperkleiner Spin
			m_HyperCube.World = Matrix.Scaling(m_HyperCube.Size) *
						        Matrix.RotationAxis(new Vector3(0.5f, 0.9f, -0.3f), Engine.DegToRad(Globals.TIME*10)) *
			                    Matrix.Translation(m_HyperCube.Position);
			// Its world matrix, set just above, turns the model 10 degrees per second of TIME
			// around a fixed tilted axis; at TIME 180 that is 1800 degrees, five full turns. Size
			// and Position are used as the model already holds them.
			m_HyperCube.Render(Globals.TIME, true);		
			// Blending is switched off before the offscreen pass ends, so the mesh in the next
			// pass is drawn opaque until Render2D re-enables it.
			Engine.DisableAlphaBlending();
			
			// Ends the offscreen pass; from here m_RenderSurface.Texture holds the finished frame
			// used below.
			Engine.EndScene(m_RenderSurface, EndSceneFlags.None);
			
			// *****************************
			// Letzter Renderdurchlauf über
			// Render Target
			// *****************************
			
			Engine.BeginScene(System.Drawing.Color.Black);
			
			// Alles in Render Target rendern 
			// Render Target anzeigen
			Engine.SetupCamera(Globals.CAMERA);
			
			// Lighting is off so the mesh shows the surface texture at full brightness, without
			// the directional light shading it.
			Engine.DeviceD3D.RenderState.Lighting = false;
			
			// The second pass uses a narrower field of view (0.71) than the first (1.185).
			Engine.ProjectionMatrix = 
            	Matrix.PerspectiveFovLH(0.71f, 1.3f, 0.05f, 1000.0f);
			
			m_RenderTarget.Position = new Vector3(0.0f,0.0f,0.0f);
			m_RenderTarget.World = Matrix.Translation(m_RenderTarget.Position);
			// Binds the offscreen result to stage 0 so the render-target mesh is textured with it.
			Engine.DeviceD3D.SetTexture(0, m_RenderSurface.Texture);
			// The mesh and the current time go to the wave effect every frame before drawing, so
			// the displayed frame is animated as TIME advances.
			SpecialEffects.Wave(m_RenderTarget.Mesh, Globals.TIME, 7.0f, 0.1f);
			
			m_RenderTarget.Render(Globals.TIME, false);
			
			// Unbinds the surface texture so the 2D overlay drawn next does not pick it up on
			// stage 0.
			Engine.DeviceD3D.SetTexture(0, null);
			
			// Noch 2d senf Spin!
			Engine.EnableAlphablending(Blend.SourceColor, Blend.BlendFactor);
			Render2D();
			Engine.DisableAlphaBlending();
			// Passes null, unlike the first EndScene, which took the render surface; this is the
			// pass shown on screen.
			Engine.EndScene(null, EndSceneFlags.None);
		}
		
		/// <summary>
		/// The camera path has four Straight keyframes. The same key object is changed for each one
		/// and cloned on each add, so each stored keyframe keeps its own time and translation.
		/// </summary>
		private static void InitCameraPath()
		{
			KeyFrame key = new KeyFrame();
			m_Camera.CreatePath("PATH01");
			
			key.Type = (int)KeyframeType.Straight;
			key.Time = 154.7f;
			key.Translation = new Vector3(0, 0, - 0.4f);

			m_Camera.AddKeyFrame("PATH01", key.Clone());
			
			key.Type = (int)KeyframeType.Straight;
			key.Time = 159.7f;
			key.Translation = new Vector3(0, 0, - 2.0f);

			m_Camera.AddKeyFrame("PATH01", key.Clone());
			
			key.Type = (int)KeyframeType.Straight;
			// The translation stays at z -2.0 from 159.7 to 211.0, then changes to z -500.0 by
			// 223.0, long after the greetings end at 190.7.
			key.Time = 211.0f;
			key.Translation = new Vector3(0, 0, - 2.0f);

			m_Camera.AddKeyFrame("PATH01", key.Clone());
			
			key.Type = (int)KeyframeType.Straight;
			key.Time = 223.0f;
			key.Translation = new Vector3(0, 0, - 500.0f);

			m_Camera.AddKeyFrame("PATH01", key.Clone());
		}
		
		/// <summary>
		/// Gives every active point one Curved keyframe that starts at its image's slot time and
		/// runs 2 seconds. The start point is random within ±30 on x and y and -30..-10 on z. The
		/// curve passes two fixed points near the origin and ends at the point's own coordinates
		/// pushed back by m_Distance. Inactive points get no path, which matches Render skipping
		/// them. These start times must stay equal to Render's window starts, or the fly-in would
		/// be cut off or never shown.
		/// </summary>
		public static void InitGreetingsPath()
		{
						
			// ************************
			// KeyFrames der Beat..
			// ************************

			for(int i = 0; i < m_img01.Length; i++) {

				if(m_img01[i].Active) {
					m_img01[i].CreatePath("PATH01");
	
					// The key is kept on the point and a clone is added to the path, so the stored
					// path entry is a separate object from Key.
					m_img01[i].Key               = new KeyFrame();
					m_img01[i].Key.Type          = (int)KeyframeType.Curved;
					m_img01[i].Key.Time          = 154.7f;
					m_img01[i].Key.CurveRunTime  = 2.0f;
					// P1 is drawn anew for every point, so each Init gives the cubes different
					// starting spots.
					m_img01[i].Key.P1 = new Vector3(Engine.RandomFloat(-30.0f, 30.0f), Engine.RandomFloat(-30.0f, 30.0f), Engine.RandomFloat(-30, -10));
					m_img01[i].Key.P2 = new Vector3(0.0f, 0.0f, -5.0f);
					m_img01[i].Key.P3 = new Vector3(0.0f, 0.0f, -2.0f);
					// The curve's end uses X, Y and Z shifted by m_Distance; Render's hold phase
					// places the cube at Position instead.
					m_img01[i].Key.P4 = new Vector3(m_img01[i].X, m_img01[i].Y, m_img01[i].Z + m_Distance);
					
					m_img01[i].AddKeyFrame("PATH01", m_img01[i].Key.Clone());
				}
			}
			
			for(int i = 0; i < m_img02.Length; i++) {

				if(m_img02[i].Active) {
					m_img02[i].CreatePath("PATH01");
	
					m_img02[i].Key               = new KeyFrame();
					m_img02[i].Key.Type          = (int)KeyframeType.Curved;
					// Matches the 158.7 start of image 2's window in Render.
					m_img02[i].Key.Time          = 158.7f;
					m_img02[i].Key.CurveRunTime  = 2.0f;
					m_img02[i].Key.P1 = new Vector3(Engine.RandomFloat(-30.0f, 30.0f), Engine.RandomFloat(-30.0f, 30.0f), Engine.RandomFloat(-30, -10));
					m_img02[i].Key.P2 = new Vector3(0.0f, 0.0f, -5.0f);
					m_img02[i].Key.P3 = new Vector3(0.0f, 0.0f, -2.0f);
					m_img02[i].Key.P4 = new Vector3(m_img02[i].X, m_img02[i].Y, m_img02[i].Z + m_Distance);
					
					m_img02[i].AddKeyFrame("PATH01", m_img02[i].Key.Clone());
				}
			}
			
			for(int i = 0; i < m_img03.Length; i++) {

				if(m_img03[i].Active) {
					m_img03[i].CreatePath("PATH01");
	
					m_img03[i].Key               = new KeyFrame();
					m_img03[i].Key.Type          = (int)KeyframeType.Curved;
					// Matches the 162.7 start of image 3's window in Render.
					m_img03[i].Key.Time          = 162.7f;
					m_img03[i].Key.CurveRunTime  = 2.0f;
					m_img03[i].Key.P1 = new Vector3(Engine.RandomFloat(-30.0f, 30.0f), Engine.RandomFloat(-30.0f, 30.0f), Engine.RandomFloat(-30, -10));
					m_img03[i].Key.P2 = new Vector3(0.0f, 0.0f, -5.0f);
					m_img03[i].Key.P3 = new Vector3(0.0f, 0.0f, -2.0f);
					m_img03[i].Key.P4 = new Vector3(m_img03[i].X, m_img03[i].Y, m_img03[i].Z + m_Distance);
					
					m_img03[i].AddKeyFrame("PATH01", m_img03[i].Key.Clone());
				}
			}
			
			for(int i = 0; i < m_img04.Length; i++) {

				if(m_img04[i].Active) {
					m_img04[i].CreatePath("PATH01");
	
					m_img04[i].Key               = new KeyFrame();
					m_img04[i].Key.Type          = (int)KeyframeType.Curved;
					// Matches the 166.7 start of image 4's window in Render.
					m_img04[i].Key.Time          = 166.7f;
					m_img04[i].Key.CurveRunTime  = 2.0f;
					m_img04[i].Key.P1 = new Vector3(Engine.RandomFloat(-30.0f, 30.0f), Engine.RandomFloat(-30.0f, 30.0f), Engine.RandomFloat(-30, -10));
					m_img04[i].Key.P2 = new Vector3(0.0f, 0.0f, -5.0f);
					m_img04[i].Key.P3 = new Vector3(0.0f, 0.0f, -2.0f);
					m_img04[i].Key.P4 = new Vector3(m_img04[i].X, m_img04[i].Y, m_img04[i].Z + m_Distance);
					
					m_img04[i].AddKeyFrame("PATH01", m_img04[i].Key.Clone());
				}
			}
			
			for(int i = 0; i < m_img05.Length; i++) {

				if(m_img05[i].Active) {
					m_img05[i].CreatePath("PATH01");
	
					m_img05[i].Key               = new KeyFrame();
					m_img05[i].Key.Type          = (int)KeyframeType.Curved;
					// Matches the 170.7 start of image 5's window in Render.
					m_img05[i].Key.Time          = 170.7f;
					m_img05[i].Key.CurveRunTime  = 2.0f;
					m_img05[i].Key.P1 = new Vector3(Engine.RandomFloat(-30.0f, 30.0f), Engine.RandomFloat(-30.0f, 30.0f), Engine.RandomFloat(-30, -10));
					m_img05[i].Key.P2 = new Vector3(0.0f, 0.0f, -5.0f);
					m_img05[i].Key.P3 = new Vector3(0.0f, 0.0f, -2.0f);
					m_img05[i].Key.P4 = new Vector3(m_img05[i].X, m_img05[i].Y, m_img05[i].Z + m_Distance);
					
					m_img05[i].AddKeyFrame("PATH01", m_img05[i].Key.Clone());
				}
			}
			
			for(int i = 0; i < m_img06.Length; i++) {

				if(m_img06[i].Active) {
					m_img06[i].CreatePath("PATH01");
	
					m_img06[i].Key               = new KeyFrame();
					m_img06[i].Key.Type          = (int)KeyframeType.Curved;
					// Matches the 174.7 start of image 6's window in Render.
					m_img06[i].Key.Time          = 174.7f;
					m_img06[i].Key.CurveRunTime  = 2.0f;
					m_img06[i].Key.P1 = new Vector3(Engine.RandomFloat(-30.0f, 30.0f), Engine.RandomFloat(-30.0f, 30.0f), Engine.RandomFloat(-30, -10));
					m_img06[i].Key.P2 = new Vector3(0.0f, 0.0f, -5.0f);
					m_img06[i].Key.P3 = new Vector3(0.0f, 0.0f, -2.0f);
					m_img06[i].Key.P4 = new Vector3(m_img06[i].X, m_img06[i].Y, m_img06[i].Z + m_Distance);
					
					m_img06[i].AddKeyFrame("PATH01", m_img06[i].Key.Clone());
				}
			}
			for(int i = 0; i < m_img07.Length; i++) {

				if(m_img07[i].Active) {
					m_img07[i].CreatePath("PATH01");
	
					m_img07[i].Key               = new KeyFrame();
					m_img07[i].Key.Type          = (int)KeyframeType.Curved;
					// Matches the 178.7 start of image 7's window in Render.
					m_img07[i].Key.Time          = 178.7f;
					m_img07[i].Key.CurveRunTime  = 2.0f;
					m_img07[i].Key.P1 = new Vector3(Engine.RandomFloat(-30.0f, 30.0f), Engine.RandomFloat(-30.0f, 30.0f), Engine.RandomFloat(-30, -10));
					m_img07[i].Key.P2 = new Vector3(0.0f, 0.0f, -5.0f);
					m_img07[i].Key.P3 = new Vector3(0.0f, 0.0f, -2.0f);
					m_img07[i].Key.P4 = new Vector3(m_img07[i].X, m_img07[i].Y, m_img07[i].Z + m_Distance);
					
					m_img07[i].AddKeyFrame("PATH01", m_img07[i].Key.Clone());
				}
			}
			
			for(int i = 0; i < m_img08.Length; i++) {

				if(m_img08[i].Active) {
					m_img08[i].CreatePath("PATH01");
	
					m_img08[i].Key               = new KeyFrame();
					m_img08[i].Key.Type          = (int)KeyframeType.Curved;
					// Matches the 182.7 start of image 8's window in Render.
					m_img08[i].Key.Time          = 182.7f;
					m_img08[i].Key.CurveRunTime  = 2.0f;
					m_img08[i].Key.P1 = new Vector3(Engine.RandomFloat(-30.0f, 30.0f), Engine.RandomFloat(-30.0f, 30.0f), Engine.RandomFloat(-30, -10));
					m_img08[i].Key.P2 = new Vector3(0.0f, 0.0f, -5.0f);
					m_img08[i].Key.P3 = new Vector3(0.0f, 0.0f, -2.0f);
					m_img08[i].Key.P4 = new Vector3(m_img08[i].X, m_img08[i].Y, m_img08[i].Z + m_Distance);
					
					m_img08[i].AddKeyFrame("PATH01", m_img08[i].Key.Clone());
				}
			}
			for(int i = 0; i < m_img09.Length; i++) {

				if(m_img09[i].Active) {
					m_img09[i].CreatePath("PATH01");
	
					m_img09[i].Key               = new KeyFrame();
					m_img09[i].Key.Type          = (int)KeyframeType.Curved;
					// Matches the 186.7 start of the last window in Render.
					m_img09[i].Key.Time          = 186.7f;
					m_img09[i].Key.CurveRunTime  = 2.0f;
					m_img09[i].Key.P1 = new Vector3(Engine.RandomFloat(-30.0f, 30.0f), Engine.RandomFloat(-30.0f, 30.0f), Engine.RandomFloat(-30, -10));
					m_img09[i].Key.P2 = new Vector3(0.0f, 0.0f, -5.0f);
					m_img09[i].Key.P3 = new Vector3(0.0f, 0.0f, -2.0f);
					m_img09[i].Key.P4 = new Vector3(m_img09[i].X, m_img09[i].Y, m_img09[i].Z + m_Distance);
					
					m_img09[i].AddKeyFrame("PATH01", m_img09[i].Key.Clone());
				}
			}
		}
		
		// ************************
		// 2D-Sequences
		// ************************
		private static void Init2D()
		{
			// Sets a 15.5 show time and registers 210.0 as a render time. That is just before the
			// camera's final keyframes move it from z -2.0 at 211.0 to z -500.0 at 223.0.
			m_TextAbspann.TimeToShow = 15.5f;
			m_TextAbspann.AddRenderTime(210.0f);
			m_TextAbspann.Texture = ResMan.GetTexture("ABSPANN");
		}
		
		private static void Render2D() 
		{
			// The position is set on every call, right before RenderSecond draws the sprite for
			// the current time.
			m_TextAbspann.Position = new Vector2(400, 300);
				
			m_TextAbspann.RenderSecond(Globals.TIME);
		}
	}
}
