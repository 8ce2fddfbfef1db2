/*
 * Holds one shared Direct3D device and the render state around it as static members. InitD3D must
 * run first: it creates the device, the border sprites and texture, the random generator and the
 * timer that the other methods read. A frame runs BeginScene, then drawing, then EndScene, which
 * can overlay letterbox bars and camera info before presenting to the control or finishing a
 * surface render. Lights are kept by name in a Hashtable, and SetupLights copies them into
 * numbered device light slots. The camera, projection, filter, blending and environment-mapping
 * helpers each write device state directly.
 */
using System; 
using System.Windows.Forms; 
using System.Drawing; 
using System.Text; 
using System.Collections; 

using Microsoft.DirectX; 
using Microsoft.DirectX.Direct3D; 

namespace Tron 
{ 
  
	/// <summary>
	/// Static-only facade; every member below assumes InitD3D has already created the device.
	/// </summary>
	public class Engine 
	{ 
		//variables 
		private static Device m_DeviceD3D = null; 
		private static Control m_RenderTarget = null; 
		private static Camera m_ActiveCamera = null; 
		private static System.Random m_Rnd = null; 
		private static Microsoft.DirectX.Direct3D.Sprite m_UpperCinemaLine = null; 
		private static Microsoft.DirectX.Direct3D.Sprite m_BottomCinemaLine = null; 
		private static Texture m_CinemaTexture = null; 
		private static float m_CinemaBorderHeight = 0.0f; 
		/// <summary>
		/// Maps a light name to a PointLight, DirectionalLight or SpotLight; AddLight refuses other
		/// types.
		/// </summary>
		private static Hashtable m_Lights = new Hashtable(); 
		private static Matrix m_ProjectionMatrix; 
		/// <summary>
		/// Milliseconds each frame must last at least; the default of 25 gives MaxFPS 40.
		/// </summary>
		private static int m_MinFrameTime = 25; //fps limiter 

		//properties 
		public static Device DeviceD3D 
		{ 
			get{return m_DeviceD3D;} 
		} 
		public static Microsoft.DirectX.Matrix ProjectionMatrix 
		{ 
			get{return m_ProjectionMatrix;} 
			set 
			{ 
				m_ProjectionMatrix = value; 
				// Pushes the matrix to the device at once, so setting this before InitD3D fails on
				// the null device.
				DeviceD3D.Transform.Projection = m_ProjectionMatrix; 
			} 
		} 

		public static Camera ActiveCamera 
		{ 
			get{return m_ActiveCamera;} 
			set{m_ActiveCamera = value;} 
		} 

		public static Control RenderTarget 
		{ 
			get{return m_RenderTarget;} 
		} 

		public static int MaxFPS 
		{ 
			get{return 1000/m_MinFrameTime;} 
			// Integer division rounds, so setting 60 stores 16 ms and reading it back gives 62;
			// setting 0 throws DivideByZeroException.
			set{m_MinFrameTime = 1000/value;} 
		} 

		//methods 
		/***** INITIALISATION *****/
		/****** D3D ******/
		public static void InitD3D(int width, int height, Control renderTarget, bool windowed) 
		{ 
			// Throws before any state changes, so a failed call leaves the previous device
			// untouched.
			if(renderTarget == null) 
			{ 
				throw new System.Exception("No RenderTarget!"); 
			} 
			Microsoft.DirectX.Direct3D.PresentParameters pp = 
				new Microsoft.DirectX.Direct3D.PresentParameters(); 

			m_RenderTarget = renderTarget; 
			renderTarget.Width = width; 
			renderTarget.Height = height; 

			// A control that has a parent is embedded in a form and cannot go fullscreen, so
			// windowed mode is forced whatever the argument says.
			if(m_RenderTarget.Parent != null) 
				pp.Windowed = true; 
			else 
				pp.Windowed = windowed; 

			pp.DeviceWindow = renderTarget; 
			pp.SwapEffect = SwapEffect.Copy; 
			pp.BackBufferCount = 1; 
			pp.BackBufferWidth = width; 
			pp.BackBufferHeight = height; 
			// The back buffer matches the format of the first adapter's current desktop mode.
			pp.BackBufferFormat = Microsoft.DirectX.Direct3D.Manager.Adapters[0].CurrentDisplayMode.Format; 
			pp.EnableAutoDepthStencil = true; 
			pp.AutoDepthStencilFormat = DepthFormat.D16; 

			m_DeviceD3D = new Device(Microsoft.DirectX.Direct3D.Manager.Adapters[0].Adapter, 
									 Microsoft.DirectX.Direct3D.DeviceType.Hardware, 
									 renderTarget, 
									 Microsoft.DirectX.Direct3D.CreateFlags.HardwareVertexProcessing,  
									 pp); 

			// The fixed seed makes every run produce the same random sequence.
			m_Rnd = new Random(100); 

			//init upper and bottom border 
			m_UpperCinemaLine = new Microsoft.DirectX.Direct3D.Sprite(m_DeviceD3D); 
			m_BottomCinemaLine = new Microsoft.DirectX.Direct3D.Sprite(m_DeviceD3D); 
			// Height left over once a 16:9 picture fills the width, split between top and bottom:
			// for 800x600, 800*9/16 = 450, so (600-450)/2 = 75 pixels per bar.
			m_CinemaBorderHeight = (m_RenderTarget.Height - (m_RenderTarget.Width*(9.0f/16.0f)))/2.0f; 
			m_CinemaTexture = new Texture(m_DeviceD3D, 16, 16, 0, 0, Format.X8R8G8B8, Pool.Managed); 

			//init fps setting 
			Timer.Init(); 
			// The timer is initialised and started last, once the device exists.
			Timer.Start(); 
		} 

		//***** MATH ***** 
		public static int RandomInt(int min, int max) 
		{ 
			// The result is at least min and below max, because Random.Next excludes the upper
			// bound.
			return m_Rnd.Next(min, max); 
		} 

		public static Microsoft.DirectX.Vector3 RandomVector3(float min, float max) 
		{ 
			return new Microsoft.DirectX.Vector3(RandomFloat(min, max), 
				RandomFloat(min, max), 
				RandomFloat(min, max)); 
		} 

		public static Microsoft.DirectX.Vector3 
			RandomVector3(float minX, float maxX, float minY, float maxY, float minZ, float maxZ) 
		{ 
			return new Microsoft.DirectX.Vector3 
				(RandomFloat(minX, maxX), 
				RandomFloat(minY, maxY), 
				RandomFloat(minZ, maxZ)); 
		} 

		public static float RandomFloat(float min, float max) 
		{ 
			// Next()%10001 gives 0..10000, so the result spans min to max inclusive in 10000
			// steps: with min 2, max 4 and a remainder of 5000, 2 + 2*0.5 = 3.
			return min + (max - min) * ((m_Rnd.Next()%10001) / 10000.0f); 
		} 

		/***** RENDER STATES *****/
		/**** CAMERA *****/
		public static void SetupCamera(Camera camera) 
		{ 
			m_ActiveCamera = camera; 

			// For a user-controlled camera, LookAt is a direction added to Position; otherwise it
			// is an absolute target point.
			if(camera.UserControled) 
				DeviceD3D.Transform.View = Matrix.LookAtLH(m_ActiveCamera.Position, 
														   m_ActiveCamera.Position + m_ActiveCamera.LookAt, 
														   m_ActiveCamera.Up); 
			else 
				DeviceD3D.Transform.View = Matrix.LookAtLH(m_ActiveCamera.Position, 
														   m_ActiveCamera.LookAt, 
														   m_ActiveCamera.Up); 
		} 

		/**** LIGHTS *****/
		public static void SetupLights() 
		{ 
			// Starts at -1 so the first matched light goes into device slot 0.
			short i = -1; 
			IDictionaryEnumerator en = m_Lights.GetEnumerator();  
			DeviceD3D.RenderState.Lighting = true; 

			while(en.MoveNext()) 
			{ 
				++i; 
				// Matches the exact runtime type name, so a subclass of these three light types
				// would fall to the default branch.
				switch(en.Value.GetType().ToString()) 
				{ 
					case "Tron.PointLight": 
						PointLight pl = (PointLight)en.Value; 
						DeviceD3D.Lights[i].FromLight(pl.GetLight()); 
						if(pl.Enable) 
							DeviceD3D.Lights[i].Enabled = true; 
						else 
							DeviceD3D.Lights[i].Enabled = false; 
						DeviceD3D.Lights[i].Update(); 
						break; 

					case "Tron.DirectionalLight": 
						DirectionalLight dl = (DirectionalLight)en.Value; 
						DeviceD3D.Lights[i].FromLight(dl.GetLight()); 
						if(dl.Enable) 
							DeviceD3D.Lights[i].Enabled = true; 
						else 
							DeviceD3D.Lights[i].Enabled = false; 
						DeviceD3D.Lights[i].Update(); 
						break; 

					case "Tron.SpotLight": 
						SpotLight sl = (SpotLight)en.Value; 
						DeviceD3D.Lights[i].FromLight(sl.GetLight()); 
						if(sl.Enable) 
							DeviceD3D.Lights[i].Enabled = true; 
						else 
							DeviceD3D.Lights[i].Enabled = false; 
						DeviceD3D.Lights[i].Update(); 
						break; 

					default: 
						// Unknown types give back their slot, so the lights that are set up stay
						// in consecutive slots; slot order follows Hashtable enumeration, not
						// insertion order.
						--i; 
						break; 
				} 
			} 
		} 

		/**** MISC *****/
		public static float RadToDeg(float value) 
		{ 
			return value * 57.29578f; 
		} 

		public static float DegToRad(float value) 
		{ 
			return value * 0.017453292f; 
		} 

		public static void EnableAlphablending(Blend source, Blend destination) 
		{ 
			DeviceD3D.RenderState.AlphaBlendEnable = true; 
			// Depth writes go off while blending so transparent geometry does not hide what is
			// drawn behind it later; DisableAlphaBlending restores them.
			DeviceD3D.RenderState.ZBufferWriteEnable = false; 
			DeviceD3D.RenderState.SourceBlend = source; 
			DeviceD3D.RenderState.DestinationBlend = destination; 
		} 

		public static void DisableAlphaBlending() 
		{ 
			DeviceD3D.RenderState.AlphaBlendEnable = false; 
			DeviceD3D.RenderState.ZBufferWriteEnable = true; 
		} 

		public static void SetBlendFactor(Color color) 
		{ 
			DeviceD3D.RenderState.BlendFactor = color; 
		} 

		/**** FILTER *****/
		public static void SetFilterNearesPoint(int stage) 
		{ 
			// Sampler filter value 1 is point sampling, 2 linear, 3 anisotropic and 0 none, for
			// minification, magnification and mip selection.
			DeviceD3D.SetSamplerState(stage, SamplerStageStates.MinFilter, 1); 
			DeviceD3D.SetSamplerState(stage, SamplerStageStates.MagFilter, 1); 
			DeviceD3D.SetSamplerState(stage, SamplerStageStates.MipFilter, 1); 
		} 

		public static void SetFilterBilinear(int stage) 
		{ 
			DeviceD3D.SetSamplerState(stage, SamplerStageStates.MinFilter, 2); 
			// MipFilter is left as it was, unlike the other filter presets.
			DeviceD3D.SetSamplerState(stage, SamplerStageStates.MagFilter, 2); 
		} 

		public static void SetFilterNone(int stage) 
		{ 
			DeviceD3D.SetSamplerState(stage, SamplerStageStates.MinFilter, 0); 
			DeviceD3D.SetSamplerState(stage, SamplerStageStates.MagFilter, 0); 
			DeviceD3D.SetSamplerState(stage, SamplerStageStates.MipFilter, 0); 
		} 

		public static void SetFilterTrilinear(int stage) 
		{ 
			DeviceD3D.SetSamplerState(stage, SamplerStageStates.MinFilter, 2); 
			DeviceD3D.SetSamplerState(stage, SamplerStageStates.MagFilter, 2); 
			DeviceD3D.SetSamplerState(stage, SamplerStageStates.MipFilter, 2); 
		} 

		public static void SetFilterAnisotropic(int stage) 
		{ 
			DeviceD3D.SetSamplerState(stage, SamplerStageStates.MinFilter, 3); 
			DeviceD3D.SetSamplerState(stage, SamplerStageStates.MagFilter, 3); 
			DeviceD3D.SetSamplerState(stage, SamplerStageStates.MipFilter, 2); 
			// Uses the highest anisotropy the hardware reports.
			DeviceD3D.SetSamplerState(stage, SamplerStageStates.MaxAnisotropy, 
									  DeviceD3D.DeviceCaps.MaxAnisotropy); 
		} 

		/***** RENDER ***** 
		 * BEGIN_END_SCENE: use surface for custom render target. Use no surface for rendering 
		 *					on display. 
		 * END_SCENE:		allows multiple rendering modes, combined with bit operators 
		 *					1 = CINEMA MODE  16 = fps, frametime and camera info 
		 ********************/
		public static void BeginScene(Color clearColor) 
		{ 
			DeviceD3D.BeginScene(); 
			// Clears colour and depth, the depth to 1.0 (farthest); call EndScene with a null
			// surface to finish.
			DeviceD3D.Clear(ClearFlags.Target | ClearFlags.ZBuffer, clearColor, 1.0f, 0); 
		} 

		public static void BeginScene(RenderSurface renderSurface, Color clearColor) 
		{ 
			renderSurface.RenderToSurface.BeginScene(renderSurface.Surface, renderSurface.Viewport); 
			// Pass the same RenderSurface to EndScene so its RenderToSurface scene is closed.
			DeviceD3D.Clear(ClearFlags.Target | ClearFlags.ZBuffer, clearColor, 1.0f, 0); 
		} 

		public static void EndScene(RenderSurface renderSurface, EndSceneFlags flags) 
		{ 
			StringBuilder str = new System.Text.StringBuilder(); 

			if(flags != EndSceneFlags.None) 
			{ 
				// Each flag is tested as its own bit, so Cinematic and ShowInfo can be combined.
				if((flags & EndSceneFlags.Cinematic) == EndSceneFlags.Cinematic) 
				{ 
					m_UpperCinemaLine.Begin(SpriteFlags.None); 
					// Both bars are drawn with the one sprite: the first at the top, tinted white;
					// the second moved down to Height minus the bar height, tinted black.
					m_UpperCinemaLine.Draw(m_CinemaTexture, 
						new System.Drawing.Rectangle(0, 0, m_RenderTarget.Width, (int)m_CinemaBorderHeight), 
						new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), Color.White); 
					m_UpperCinemaLine.Draw(m_CinemaTexture, 
						new System.Drawing.Rectangle(0, 0, m_RenderTarget.Width, (int)m_CinemaBorderHeight), 
						new Vector3(0.0f, 0.0f, 0.0f), 
						new Vector3(0.0f, m_RenderTarget.Height - m_CinemaBorderHeight, 0.0f), Color.Black); 
					m_UpperCinemaLine.End(); 
				} 

				// Reads ActiveCamera, so a camera must be set before this flag is used; the three
				// lines are drawn at y 1, 15 and 30.
				if((flags & EndSceneFlags.ShowInfo) == EndSceneFlags.ShowInfo) 
				{ 
					Text.DrawText("FPS: " + Timer.FPS, 1, 1, Color.White); 
					Text.DrawText("FRAMETIME: " + Timer.FrameTime, 1, 15, Color.White); 
					str.Append("CAMERA: "); 
					str.Append(" POS("); str.Append(ActiveCamera.Position.X.ToString()); 
					str.Append("/"); str.Append(ActiveCamera.Position.Y.ToString()); 
					str.Append("/"); str.Append(ActiveCamera.Position.Z.ToString()); 
					str.Append(") - LOOKAT("); str.Append(ActiveCamera.LookAt.X.ToString()); 
					str.Append("/"); str.Append(ActiveCamera.LookAt.Y.ToString()); 
					str.Append("/"); str.Append(ActiveCamera.LookAt.Z.ToString()); 
					str.Append(") - UP("); str.Append(ActiveCamera.Up.X.ToString()); 
					str.Append("/"); str.Append(ActiveCamera.Up.Y.ToString()); 
					str.Append("/"); str.Append(ActiveCamera.Up.Z.ToString()); str.Append(")"); 
					Text.DrawText(str.ToString(), 1, 30, Color.White); 
				} 
			} 

			// A null surface means the screen: end the device scene and present; otherwise only
			// the surface scene ends.
			if(renderSurface == null) 
			{ 
				DeviceD3D.EndScene(); 
				DeviceD3D.Present(); 
			} 
			else 
				renderSurface.RenderToSurface.EndScene(Filter.None); 
		} 

		/***** LIGHT *****/
		public static void AddLight(string name, Light light) 
		{ 
			// Other Light subclasses are dropped silently; Hashtable.Add throws ArgumentException
			// for a name already in use.
			switch(light.GetType().ToString()) 
			{ 
				case "Tron.PointLight": 
					m_Lights.Add(name, light); 
					break; 

				case "Tron.DirectionalLight": 
					m_Lights.Add(name, light); 
					break; 

				case "Tron.SpotLight": 
					m_Lights.Add(name, light); 
					break; 

				default: 
					break; 
			} 
		} 

		/***** SCREENSHOT *****/
		public static void ScreenShot() 
		{ 
			Surface s; 
			// Tries Shot1.jpg to Shot9999.jpg in the working directory and saves the back buffer
			// under the first unused name; if all exist, nothing is saved.
			for(int i = 1; i < 10000; ++i) 
			{ 
				string name = "Shot"+i.ToString()+".jpg"; 
				if(!(System.IO.File.Exists(name))) 
				{ 
					s = m_DeviceD3D.GetBackBuffer(0, 0, BackBufferType.Mono); 
					SurfaceLoader.Save(name, ImageFileFormat.Jpg, s); 
					// Releases the back-buffer reference as soon as it is written.
					s.Dispose(); 
					break; 
				} 
			} 
		} 

		/***** DISPLAY ****/
		public static void HideCursor() 
		{ 
			// Loads Blank.cur as a resource of the assembly holding Engine; needs InitD3D to have
			// set the render target.
			Tron.Engine.RenderTarget.Cursor = new Cursor(typeof(Engine), "Blank.cur"); 
		} 

		/***** FACADE *****/
		public static void RemoveLight(string name) 
		{ 
			// Touches only the table; device light slots keep their current settings.
			if(m_Lights.ContainsKey(name)) 
				m_Lights.Remove(name); 
		} 

		public static void RemoveLights() 
		{ 
			short light = -1; 
			IDictionaryEnumerator en = m_Lights.GetEnumerator();  

			while(en.MoveNext()) 
			{ 
				light++; 
				// Turns off slots 0 to count-1, the range SetupLights can have filled, before the
				// table is emptied.
				m_DeviceD3D.Lights[light].Enabled = false; 
				m_DeviceD3D.Lights[light].Update(); 
			} 
			m_Lights.Clear(); 
		} 

		public static Light GetLight(string name) 
		{ 
			// An unknown name returns null, since the Hashtable indexer gives null for missing
			// keys.
			return (Light)m_Lights[name]; 
		} 

		public static void LimiterFPS(float loopStartTime) 
		{ 
			// Busy-waits until the frame has lasted m_MinFrameTime: with loopStartTime taken from
			// Environment.TickCount as 1000 and the default 25 ms, it spins until 1025.
			do{} while(Environment.TickCount - loopStartTime < m_MinFrameTime); 
		} 

		/***** ENVIRONMENT MAPPING *****/
		public static void ActivateEnvironmentMapping(int textureStage) 
		{ 
			// Sets how this stage gets its texture coordinates and turns on a 3-component
			// coordinate transform.
			DeviceD3D.SetTextureStageState(textureStage, TextureStageStates.TexCoordIndex, 262144); 
			DeviceD3D.SetTextureStageState(textureStage, TextureStageStates.TextureTransformFlags, 3)	;//Texture Transformflags Count3 
		} 

		public static void DeactivateEnvironmentMapping(int textureStage) 
		{ 
			// Goes back to the first set of vertex texture coordinates with no transform.
			DeviceD3D.SetTextureStageState(textureStage, TextureStageStates.TexCoordIndex, 0); 
			DeviceD3D.SetTextureStageState(textureStage, TextureStageStates.TextureTransformFlags, 0);//transformflags.Disable 
		} 
	} 
} 
