/*
 * The whole demo is run through Gui.Run, and the tests then check what it leaves behind: the
 * models, textures and scenes it loaded, which scene each time window renders, where the scenes'
 * paths place cameras, models and points at chosen times, and how Escape pressed in the demo
 * window reaches the demo's keyboard. Near is the vector comparison that EngineTests uses as well.
 */
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using LorveRo;
using Microsoft.DirectX;
using Microsoft.DirectX.DirectInput;
using Tron;
using Xunit;

public class DemoTests
{
	/// <summary>
	/// The scenes are looked up by these names through Gui.Demo, each with its m_Camera and
	/// m_RenderSurface fields.
	/// </summary>
	static readonly string[] Scenes = { "Scene01", "Scene02", "Scene03", "Scene04", "Scene05", "Scene06" };

	/// <summary>
	/// Each component must match to two decimal places, so (1.004, 0, 0) passes against (1, 0, 0)
	/// and (1.01, 0, 0) fails.
	/// </summary>
	public static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.Equal(expected.X, actual.X, 2);
		Assert.Equal(expected.Y, actual.Y, 2);
		Assert.Equal(expected.Z, actual.Z, 2);
	}

	[Fact]
	public void RunLoadsTheDataInitialisesTheScenesAndEndsWithTheSong()
	{
		Gui.Run(() =>
		{
			// By the time the callback runs, the clock has reached 223 seconds, the time at which
			// the window table below expects no scene to be drawn.
			Assert.True(Globals.TIME >= 223.0f);
			foreach (string name in new[] { "REFGLOBE", "CUBE", "CUBESIMPLE", "HYPERCUBE", "CUBECONVERTER", "CUBECUT", "GLOBE", "BACK", "BACK2", "BACK3", "BACK5", "RENDERTARGET", "LOGO" })
				Assert.NotNull(ResMan.GetModel(name));
			foreach (string name in new[] { "LOADING", "FILM", "ABSPANN", "WIFFLECUBE", "CUBECONVERTER", "WAVEPOINTS", "MORPHCUBE", "ALGOCUBE" })
				Assert.NotNull(ResMan.GetTexture(name));
			foreach (string scene in Scenes)
				Assert.NotNull(Gui.Demo<RenderSurface>(scene, "m_RenderSurface"));
			// If the position has not moved 50 ms later, the song is no longer running once Run
			// has ended.
			float position = Globals.MUSIC.Pos;
			Thread.Sleep(50);
			Assert.Equal(position, Globals.MUSIC.Pos);
		});
	}

	[Fact]
	public void RenderDrawsTheOneSceneOfEachWindow()
	{
		Gui.Run(() =>
		{
			float time = Globals.TIME;
			// Every camera is parked at this point before each render. Only a scene that rendered
			// moves its camera away from it, so the X coordinate shows which scene drew.
			Vector3 away = new Vector3(999, 999, 999);
			// Render is a private instance method, so it is called through reflection on the demo
			// object in Globals.VELRITO.
			MethodInfo render = typeof(VelriTo).GetMethod("Render", BindingFlags.NonPublic | BindingFlags.Instance);
			// The times come in pairs around each switch. For example, 71.2 still draws Scene01
			// and 71.3 already draws Scene02, so that switch lies between them. At 223 no scene
			// draws at all.
			var windows = new (float, string)[] { (0f, "Scene01"), (71.2f, "Scene01"), (71.3f, "Scene02"), (90.9f, "Scene02"),
				(91f, "Scene03"), (110f, "Scene04"), (131.9f, "Scene04"), (132f, "Scene05"), (154.6f, "Scene05"),
				(154.7f, "Scene06"), (222.9f, "Scene06"), (223f, null) };
			// Globals.TIME is shared with the running demo, so the finally block puts it back even
			// when an assertion fails.
			try
			{
				foreach ((float at, string expected) in windows)
				{
					foreach (string scene in Scenes)
						Gui.Demo<Camera>(scene, "m_Camera").Position = away;
					Globals.TIME = at;
					render.Invoke(Globals.VELRITO, null);
					foreach (string scene in Scenes)
					{
						Camera camera = Gui.Demo<Camera>(scene, "m_Camera");
						// The drawn scene must be exactly the expected one: its camera has moved,
						// and every other scene's camera is still at 999.
						Assert.True((scene == expected) == (camera.Position.X != away.X), scene + " at " + at);
						// The scene that drew points the LIGHT directional light along its
						// camera's view direction, LookAt minus Position.
						if (scene == expected)
							Near(camera.LookAt - camera.Position, ((DirectionalLight)Engine.GetLight("LIGHT")).Direction);
					}
				}
			}
			finally { Globals.TIME = time; }
		});
	}

	[Fact]
	public void TheScenesPathsPassTheirKeysAtTheChosenTimes()
	{
		Gui.Run(() =>
		{
			// FollowPath returns the camera itself, so the position can be read straight from the
			// call. Positions are checked at the start (0), the middle (12.5) and the end (25) of
			// PATH01.
			Camera camera = Gui.Demo<Camera>("Scene01", "m_Camera");
			Near(new Vector3(-30, -30, -30), camera.FollowPath(0f, "PATH01").Position);
			Near(new Vector3(3f, 5.25f, -5.6125f), camera.FollowPath(12.5f, "PATH01").Position);
			// This reads LookAt as set by the FollowPath call at 12.5 on the line above.
			Near(new Vector3(0, 1.5f, 0.1f), camera.LookAt);
			Near(new Vector3(0, 15, 0.1f), camera.FollowPath(25f, "PATH01").Position);
			Model cube = Gui.Demo<Model>("Scene01", "m_Cube"), globe = Gui.Demo<Model>("Scene01", "m_Globe");
			cube.FollowPath(12.5f, "PATH01");
			Near(new Vector3(0, -8.5f, 0), cube.Position);
			globe.FollowPath(12.5f, "PATH01");
			Near(new Vector3(0, 19.5f, 0), globe.Position);
			globe.FollowPath(68f, "PATH01");
			Near(new Vector3(0, 8, 0), globe.Position);

			Gui.Demo<Model>("Scene02", "m_Cube_Blue").FollowPath(81.15f, "PATH02");
			Near(new Vector3(0, -45.5f, 0), Gui.Demo<Model>("Scene02", "m_Cube_Blue").Position);
			Gui.Demo<Model>("Scene02", "m_Cube_Pink").FollowPath(81.15f, "PATH03");
			Near(new Vector3(0, 3, -43.5f), Gui.Demo<Model>("Scene02", "m_Cube_Pink").Position);
			Gui.Demo<Model>("Scene02", "m_Cube_Yellow").FollowPath(91f, "PATH04");
			Near(new Vector3(0, 3, 75), Gui.Demo<Model>("Scene02", "m_Cube_Yellow").Position);

			camera = Gui.Demo<Camera>("Scene04", "m_Camera");
			Near(new Vector3(0, 15, -25), camera.FollowPath(110f, "PATH01").Position);
			Near(new Vector3(13.125f, 6, -1.625f), camera.FollowPath(115.5f, "PATH01").Position);
			Near(new Vector3(0, 3, 12), camera.FollowPath(121f, "PATH01").Position);
			camera = Gui.Demo<Camera>("Scene05", "m_Camera");
			Near(new Vector3(0, 0, -40), camera.FollowPath(132f, "PATH01").Position);
			Near(new Vector3(-5, 2, -12), camera.FollowPath(143f, "PATH01").Position);
			Near(new Vector3(0, 0, -1.2f), Gui.Demo<Camera>("Scene06", "m_Camera").FollowPath(157.2f, "PATH01").Position);

			// For each point, 154.7 is the start of its path, where it sits on the key's P1. Two
			// seconds later it is expected 70 units further along Z from its own X, Y and Z.
			foreach (ImageData3D point in Gui.Demo<ImageData3D[]>("Scene06", "m_img01"))
			{
				point.FollowPath(154.7f, "PATH01");
				Near(point.Key.P1, point.Position);
				point.FollowPath(156.7f, "PATH01");
				Near(new Vector3(point.X, point.Y, point.Z + 70.0f), point.Position);
			}
		});
	}

	[Fact]
	public void EscapeInTheDemoWindowIsWhatRunReads()
	{
		Gui.Run(() =>
		{
			// A key sent to the demo window must show in the state read from
			// Globals.INPUT_KEYBOARD, both when pressed and when released.
			Gui.Key(Globals.VELRITO, Keys.Escape, true);
			Assert.True(Globals.INPUT_KEYBOARD.GetKeyboardState()[Key.Escape]);
			Gui.Key(Globals.VELRITO, Keys.Escape, false);
			Assert.False(Globals.INPUT_KEYBOARD.GetKeyboardState()[Key.Escape]);
		});
	}
}
