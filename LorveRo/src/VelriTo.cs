/*
 * Runs the demo window from loading to the end of the song. Run calls Init, which shows the form,
 * creates an 800 by 600 sprite and a light, then blocks inside LoadingScreen. That loop redraws
 * the loading image until the one-millisecond timer's handler has loaded every other texture,
 * model and the music and set m_Loaded. Only then are the six scenes initialised and Globals.MUSIC
 * played. So LoadRessourcesDemo must finish before Run calls Play. Each frame of the main loop
 * copies the music position into Globals.TIME, and Render uses it to pick the scene.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace LorveRo {
	public class VelriTo : System.Windows.Forms.Form {

		#region Vars

		/// <summary>
		/// The loader timer is created with this container, so Dispose frees the timer along with
		/// it.
		/// </summary>
		private System.ComponentModel.IContainer components;

		// Timer for loading
		private System.Windows.Forms.Timer TMR_LOADER;

		// Interne Variablen
		private bool m_Quit;
		/// <summary>
		/// Set only by TMR_LOADER_Tick. The loading loop in LoadingScreen spins until it becomes
		/// true.
		/// </summary>
		private bool m_Loaded;

		// Renderer + Licht
		private Tron.Sprite2D m_Render;
		/// <summary>
		/// Kept as a field after it is registered with the engine under the key "LIGHT".
		/// </summary>
		private Tron.DirectionalLight m_Light;

		#endregion

		#region Constructors / Desctructors

		/// <summary>
		/// Frees the container, and with it TMR_LOADER, before the form's own cleanup.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if(disposing) {
				if (components != null) 
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// A 1 ms interval makes the tick fire at the first message pump inside the loading loop.
		/// The window has no border and is centred on screen.
		/// </summary>
		private void InitializeComponent() {

			this.components = new System.ComponentModel.Container();
			this.TMR_LOADER = new System.Windows.Forms.Timer(components);
			this.SuspendLayout();

			#region TMR_LOADER
			this.TMR_LOADER.Interval = 1;
			this.TMR_LOADER.Tick += new System.EventHandler(this.TMR_LOADER_Tick);
			#endregion

			#region Window
			this.AutoScaleDimensions = new System.Drawing.SizeF(6.0F, 13.0F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(292, 273);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "VelriTo";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "VELRITO - HyperCube";
			#endregion
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Both flags start false, so Run enters its loop and LoadingScreen waits for loading.
		/// </summary>
		public VelriTo() {

			InitializeComponent();

			// init variables
			m_Quit = false;
			m_Loaded = false;

		}

		#endregion
		
		#region Methods 

		// initialize demo
		private void Init() {

			// The form is shown before loading starts, so the loading image is visible while the
			// loop below runs.
			Show();

			// create spirte
			m_Render = new Tron.Sprite2D(800.0f, 600.0f);

			// create light
			m_Light = new Tron.DirectionalLight();
			// Registered by name, so code that asks the engine for "LIGHT" gets this object.
			Tron.Engine.AddLight("LIGHT", m_Light);

			// initialize loading
			LoadingScreen();

			// initialize scenes
			Scene01.Init();
			// These run only after LoadingScreen returns, so every resource the scenes look up is
			// already in ResMan.
			Scene02.Init();
			Scene03.Init();
			Scene04.Init();
			Scene05.Init(); 
			Scene06.Init();
			
		}

		// start mainloop
		public void Run(float position) {

			// init demo
			Init();

			// play music at given position
			Globals.MUSIC.Play(position);

			// start mainloop
			while(!m_Quit) {

				// start fps limiter
				int timeExec = Environment.TickCount;

				// init timer for loop
				Tron.Timer.LoopStart();
				
				// check input (exit)
				if(Globals.INPUT_KEYBOARD.GetKeyboardState()[Microsoft.DirectX.DirectInput.Key.Escape]) m_Quit = true;

				// render
				Render();
				
				// end timer
				Tron.Timer.LoopEnd();

				// Music Position holen
				Globals.TIME = Globals.MUSIC.Pos;
				
				// entprellen
				Tron.Engine.LimiterFPS(timeExec);

				// Ende des Liedes abfragen
				if(Globals.TIME >= 223) m_Quit = true;

				// The loop never returns to the message pump on its own. Without this the window
				// would stop processing events.
				System.Windows.Forms.Application.DoEvents();
			}

			// Musik stoppen falls sie noch spielt
			Globals.MUSIC.Stop();
		}

		// Loadingscreen starten
		private void LoadingScreen() {
			// LoadRessourcesLoader always returns true, so this branch always runs.
			if(LoadRessourcesLoader()) {

				// Eingabegeräte initialisieren (Tastatur)
				Globals.INPUT_KEYBOARD = new Tron.Input(this.Handle, Tron.InputDeviceType.KEYBOARD);

				// Projektionsmatrix erstellen
				Tron.Engine.ProjectionMatrix = Microsoft.DirectX.Matrix.PerspectiveFovLH(1.185f, 1.3f, 0.05f, 1000.0f);

				// 25 FPS für LoadingScreen
				Tron.Engine.MaxFPS = 25;

				// Cursor verstecken
				Tron.Engine.HideCursor();

				// Loadingtimer starten
				TMR_LOADER.Start();

				// In Loadingscreen-Loop bleiben bis alles geladen wurde
				while(!m_Loaded) {

					Tron.Engine.BeginScene(Color.Black);

					// 400,300 is half of the 800 by 600 size given to the sprite, which places it
					// at the centre.
					m_Render.Position = new Microsoft.DirectX.Vector2(400,300);
					m_Render.Render(Globals.TIME);

					Tron.Engine.EndScene(null, Tron.EndSceneFlags.None);

					// ermöglicht Eventhandling
					System.Windows.Forms.Application.DoEvents();

				}

			}
		}

		// render all scene
		private void Render() {
			
			// render scene
			if(Globals.TIME >= 000.0){
				// Each window runs from its start up to the next window's start. For example, at
				// TIME 91.0 Scene02's test < 91.0 fails and Scene03's test >= 91.0 passes.
				if(Globals.TIME < 071.3f)
					Scene01.Render();
			}

			if(Globals.TIME >= 071.3){
				if(Globals.TIME < 091.0) 
					Scene02.Render();
			}
	
			if(Globals.TIME >= 091.0){
				if(Globals.TIME < 110.0) 
					Scene03.Render();
			}
	
			if(Globals.TIME >= 110.0){
				if(Globals.TIME < 132.0) 
					Scene04.Render();
			}

			if(Globals.TIME >= 132.0){
				if(Globals.TIME < 154.7f) 
					Scene05.Render();
			}

			if(Globals.TIME >= 154.7f){
				// From 223 on no scene draws, and Run ends at that same value.
				if(Globals.TIME < 223.0) 
					Scene06.Render();
			}
			
		}

		// load ressources for loading screen
		private bool LoadRessourcesLoader() {

			// load background image
			Tron.ResMan.LoadTexture("LOADING", Globals.PATH_GFX_TEXTURES + "LOADING.JPG");

			// set texture for render target
			m_Render.Texture = Tron.ResMan.GetTexture("LOADING");

			// all stuff loaded
			return true;
		}

		// load all ressources for demo
		private bool LoadRessourcesDemo() {

			// TEXTURES ///////////////////////////

			// Generelle Sachen
			Tron.ResMan.LoadTexture("FILM",			Globals.PATH_GFX_TEXTURES + "FILM.JPG");
			// Each name is the key for later lookups, as GetTexture("LOADING") does for the
			// loading image.
			Tron.ResMan.LoadTexture("BLUEGLOW",		Globals.PATH_GFX_TEXTURES + "BLUEGLOW.JPG");
			Tron.ResMan.LoadTexture("ABSPANN",		Globals.PATH_GFX_TEXTURES + "ABSPANN.JPG");

			// Szene 1
			Tron.ResMan.LoadTexture("CODE",			Globals.PATH_SCENE01 + "CODE.JPG");				// Picture 1
			Tron.ResMan.LoadTexture("CODEX",		Globals.PATH_SCENE01 + "CODEX.JPG");			// Picture 2
			Tron.ResMan.LoadTexture("GATOR",		Globals.PATH_SCENE01 + "GATOR.JPG");			// Picture 3
			Tron.ResMan.LoadTexture("GRAPHICS",		Globals.PATH_SCENE01 + "GRAPHICS.JPG");			// Picture 4
			Tron.ResMan.LoadTexture("KASTEN",		Globals.PATH_SCENE01 + "KASTEN.JPG");			// Picture 5
			Tron.ResMan.LoadTexture("LITTLEINFO",	Globals.PATH_SCENE01 + "LITTLEINFO.JPG");		// Picture 6
			Tron.ResMan.LoadTexture("MATHEMATICS",	Globals.PATH_SCENE01 + "MATHEMATICS.JPG");		// Picture 7
			Tron.ResMan.LoadTexture("MODELS",		Globals.PATH_SCENE01 + "MODELS.JPG");			// Picture 8
			Tron.ResMan.LoadTexture("MUSIC",		Globals.PATH_SCENE01 + "MUSIC.JPG");			// Picture 9
			Tron.ResMan.LoadTexture("NK",			Globals.PATH_SCENE01 + "NK.JPG");				// Picture A
			Tron.ResMan.LoadTexture("SCRIPTS",		Globals.PATH_SCENE01 + "SCRIPTS.JPG");			// Picture B
			Tron.ResMan.LoadTexture("SINUS",		Globals.PATH_SCENE01 + "SINUS.JPG");			// Picture C
			Tron.ResMan.LoadTexture("YN",			Globals.PATH_SCENE01 + "YN.JPG");				// Picture D
			Tron.ResMan.LoadTexture("2N4",			Globals.PATH_SCENE01 + "2N4.JPG");				// Picture E
			Tron.ResMan.LoadTexture("HYPERCUBE",	Globals.PATH_SCENE01 + "HYPERCUBE.JPG");		// Picture F
			Tron.ResMan.LoadTexture("WIFFLECUBE",	Globals.PATH_SCENE01 + "WIFFLECUBE.JPG");		// Picture G
		
			// Szene 2
			Tron.ResMan.LoadTexture("CROSSHAIR2",	Globals.PATH_SCENE02 + "CROSSHAIR2.JPG");		// Picture 1
			Tron.ResMan.LoadTexture("CUBECONVERTER",Globals.PATH_SCENE02 + "CUBECONVERTER.JPG");	// Picture 2

			// Szene 3
			Tron.ResMan.LoadTexture("WATERCUBE",	Globals.PATH_SCENE03 + "WATERCUBE.JPG");		// Picture 1
			Tron.ResMan.LoadTexture("WAVEPOINTS",	Globals.PATH_SCENE03 + "WAVEPOINTS.JPG");		// Picture 2
			
			// Szene 4
			Tron.ResMan.LoadTexture("MORPHCUBE",	Globals.PATH_SCENE04 + "MORPHCUBE.JPG");		

			// Szene 5
			Tron.ResMan.LoadTexture("ALGOCUBE",		Globals.PATH_SCENE05 + "ALGOCUBE.JPG");
			

			// MODELS /////////////////////////////

			Tron.ResMan.LoadModelFromX("REFGLOBE",		Globals.PATH_MODELS + "REFGLOBE.X"	);
			Tron.ResMan.LoadModelFromX("CUBE",			Globals.PATH_MODELS + "CUBE.X"		);
			Tron.ResMan.LoadModelFromX("CUBESIMPLE",	Globals.PATH_MODELS + "CUBESIMPLE.X");
			Tron.ResMan.LoadModelFromX("HYPERCUBE",		Globals.PATH_MODELS + "HYPERCUBE.X"	);
			Tron.ResMan.LoadModelFromX("CUBECONVERTER",	Globals.PATH_MODELS + "CUBECONVERTER.X");
			Tron.ResMan.LoadModelFromX("CUBECUT",		Globals.PATH_MODELS + "CUBECUT.X");
			Tron.ResMan.LoadModelFromX("GLOBE",			Globals.PATH_MODELS + "GLOBE.X"		);
			Tron.ResMan.LoadModelFromX("BACK",			Globals.PATH_MODELS + "BACK.X"		);
			Tron.ResMan.LoadModelFromX("BACK2",			Globals.PATH_MODELS + "BACK2.X"		);
			Tron.ResMan.LoadModelFromX("BACK3",			Globals.PATH_MODELS + "BACK3.X"		);
			Tron.ResMan.LoadModelFromX("BACK5",			Globals.PATH_MODELS + "BACK5.X"		);
			Tron.ResMan.LoadModelFromX("RENDERTARGET",	Globals.PATH_MODELS + "RENDERTARGET.X");
			Tron.ResMan.LoadModelFromX("LOGO",			Globals.PATH_MODELS + "LOGO.X"		);
		
			// MUSIK //////////////////////////////

			Globals.MUSIC = Tron.ResMan.LoadMusic("MUSIC", Globals.PATH_MUSIC + "MUSIC.MP3");

			// Always true. The tick handler stores it in m_Loaded, which ends the loading loop;
			// the music loaded just above must exist before Run plays it.
			return true;
		}

		#endregion

		#region Eventhandler

		// Loadingtimer Tick
		private void TMR_LOADER_Tick(object sender, System.EventArgs e) {
			
			// stop timer
			TMR_LOADER.Stop();

			// Restliche Ressourcen laden
			m_Loaded = LoadRessourcesDemo();

		}

		#endregion
	}
}
