/*
 * Each engine class is exercised on its own: camera and object paths, lights, the resource
 * manager, sprites and shapes, the scan converter, mesh effects, render surfaces, screenshots,
 * input, music, the timer, random values and the debugger. Most tests run inside Gui.Run and use
 * the device and demo state it provides. The path tests for camera and object build their own
 * instances and need no device. Private, TempFolder and the shared quad model serve several tests.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using Microsoft.DirectX.DirectInput;
using Tron;
using Xunit;
using D3D = Microsoft.DirectX.Direct3D;

public class EngineTests
{
	/// <summary>
	/// The tests treat this model as four vertices with corners such as (1, -1, 0), a bounding
	/// sphere of √2 ≈ 1.4142 and one white material without a texture.
	/// </summary>
	const string Quad = "DATA/MODELS/CUBE.X";

	static Vector3 V(float x, float y, float z) { return new Vector3(x, y, z); }

	/// <summary>
	/// The field is looked up on the runtime type first and then on each base type in turn, so
	/// private fields declared in a base class can be read too.
	/// </summary>
	static T Private<T>(object target, string field)
	{
		for (Type type = target.GetType(); ; type = type.BaseType)
		{
			FieldInfo info = type.GetField(field, BindingFlags.NonPublic | BindingFlags.Instance);
			if (info != null)
				return (T)info.GetValue(target);
		}
	}

	static string TempFolder()
	{
		string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
		Directory.CreateDirectory(folder);
		return folder;
	}

	[Fact]
	public void CameraFollowsStraightAndCurvedKeysAndHoldsAfterACurve()
	{
		Camera camera = new Camera();
		camera.UserControled = true;
		camera.CreatePath("P");
		camera.AddKeyFrame("P", new KeyFrame { Type = (int)KeyframeType.Straight, LookAtStart = V(0, 0, 1) });
		// The first key stands at the origin at time 0. The second is a curve that starts at time
		// 2, runs for 2 seconds and moves from P1 (4,0,0) towards P4 (8,0,0).
		camera.AddKeyFrame("P", new KeyFrame { Type = (int)KeyframeType.Curved, Time = 2, CurveRunTime = 2, Translation = V(4, 0, 0),
			LookAtStart = V(0, 0, 1), LookAtEnd = V(4, 0, 1), P1 = V(4, 0, 0), P2 = V(4, 4, 0), P3 = V(8, 4, 0), P4 = V(8, 0, 0) });

		// At 1 second, halfway to the second key, the position is half of (4,0,0) and LookAt is
		// halfway from (0,0,1) to (4,0,1). Following a path also clears UserControled.
		camera.FollowPath(1, "P");
		DemoTests.Near(V(2, 0, 0), camera.Position);
		DemoTests.Near(V(2, 0, 1), camera.LookAt);
		Assert.False(camera.UserControled);
		// At 3 seconds the curve is half done. The Bézier at t = 0.5 gives x = 0.125·4 + 0.375·4 +
		// 0.375·8 + 0.125·8 = 6 and y = 0.375·4 + 0.375·4 = 3, while LookAt is expected to stay at
		// (2,0,1).
		camera.FollowPath(3, "P");
		DemoTests.Near(V(6, 3, 0), camera.Position);
		DemoTests.Near(V(2, 0, 1), camera.LookAt);
		// Past the curve's run time the test expects the position to stay at (6,3,0), not to jump
		// to P4.
		camera.FollowPath(5, "P");
		DemoTests.Near(V(6, 3, 0), camera.Position);

		camera.CreatePath("LINE");
		camera.AddKeyFrame("LINE", new KeyFrame { Type = (int)KeyframeType.Straight, LookAtStart = V(0, 0, 1) });
		camera.AddKeyFrame("LINE", new KeyFrame { Type = (int)KeyframeType.Straight, Time = 1.5f, Translation = V(3, 0, 0), LookAtStart = V(0, 0, 1), LookAtEnd = V(3, 0, 1) });
		// 0.75 of a 1.5-second straight key is half of (3,0,0). At 10 seconds, well past the key,
		// position and LookAt rest on the key's end values.
		DemoTests.Near(V(1.5f, 0, 0), camera.FollowPath(0.75f, "LINE").Position);
		camera.FollowPath(10, "LINE");
		DemoTests.Near(V(3, 0, 0), camera.Position);
		DemoTests.Near(V(3, 0, 1), camera.LookAt);
	}

	[Fact]
	public void SetupCameraLooksAlongAUserCameraAndAtThePointOfAPathCamera()
	{
		Gui.Run(() =>
		{
			// The arguments are position (0,0,-1), look-at (1,0,-1) and up vector (0,1,0).
			Camera camera = new Camera(V(0, 0, -1), V(1, 0, -1), V(0, 1, 0));
			camera.UserControled = true;
			Engine.SetupCamera(camera);
			Assert.Same(camera, Engine.ActiveCamera);
			// For a user camera the look-at value acts as a direction from the position. The
			// target is then (1,0,-2), the view direction (1,0,-1) normalised, and its X, 0.7071,
			// shows up in M13.
			Assert.Equal(0.7071f, Engine.DeviceD3D.Transform.View.M13, 3);
			camera.UserControled = false;
			Engine.SetupCamera(camera);
			// For a path camera the look-at value is the point itself, so the camera looks
			// straight along +X and M13 is 1.
			Assert.Equal(1.0f, Engine.DeviceD3D.Transform.View.M13, 3);
			// A second InitD3D with no window must fail with exactly System.Exception, since
			// Assert.Throws does not accept derived exception types.
			Assert.Throws<System.Exception>(() => Engine.InitD3D(800, 600, null, false));
		});
	}

	[Fact]
	public void ObjectFollowsStraightKeysWithRotationsAndCurvedKeysAndLooksAtAPoint()
	{
		Tron.Object thing = new Tron.Object();
		thing.Size = V(2, 2, 2);
		thing.CreatePath("STRAIGHT");
		thing.AddKeyFrame("STRAIGHT", new KeyFrame { Type = (int)KeyframeType.Straight });
		// The object moves from the origin to (4,2,0) over 2 seconds while turning 90° about Y.
		thing.AddKeyFrame("STRAIGHT", new KeyFrame { Type = (int)KeyframeType.Straight, Time = 2, Translation = V(4, 2, 0), RotationY = 90 });
		Matrix world = thing.FollowPath(1, "STRAIGHT");
		DemoTests.Near(V(2, 1, 0), thing.Position);
		// At 1 second the turn is 45° and Size is 2, so M11 = 2·cos 45° ≈ 1.4142 and M13 = −2·sin
		// 45° ≈ −1.4142. The translation row holds the position (2,1,0).
		Assert.Equal(1.4142f, world.M11, 3);
		Assert.Equal(-1.4142f, world.M13, 3);
		DemoTests.Near(V(2, 1, 0), V(world.M41, world.M42, world.M43));

		thing.CreatePath("CURVE");
		thing.AddKeyFrame("CURVE", new KeyFrame { Type = (int)KeyframeType.Curved, CurveRunTime = 2, P1 = V(4, 0, 0), P2 = V(4, 4, 0), P3 = V(8, 4, 0), P4 = V(8, 0, 0) });
		world = thing.FollowPath(1, "CURVE");
		DemoTests.Near(V(6, 3, 0), thing.Position);
		// Halfway along the same curve as in the camera test gives (6,3,0). M11 of 2 is the size
		// alone, with no rotation.
		Assert.Equal(2.0f, world.M11, 3);

		thing.Position = V(0, 0, -5);
		// Looking from (0,0,-5) at the origin is expected to give a diagonal of (-1, 1, -1).
		Matrix axes = thing.LookAt(V(0, 0, 0));
		DemoTests.Near(V(-1, 1, -1), V(axes.M11, axes.M22, axes.M33));
	}

	/// <summary>
	/// A light type the engine does not know, which only hands back the base class's m_Light.
	/// </summary>
	class OtherLight : Tron.Light
	{
		public override D3D.Light GetLight() { return m_Light; }
	}

	[Fact]
	public void LightsGoIntoTheDeviceByTypeAndAreRemoved()
	{
		Gui.Run(() =>
		{
			// The demo's own LIGHT is saved here so the finally block can restore it after the
			// lights are cleared.
			Tron.Light demoLight = Engine.GetLight("LIGHT");
			Engine.RemoveLights();
			try
			{
				PointLight point = new PointLight { Position = V(1, 2, 3) };
				SpotLight spot = new SpotLight { Diffuse = Color.Red };
				Engine.AddLight("POINT", point);
				Engine.AddLight("SPOT", spot);
				Engine.AddLight("DIRECTIONAL", new DirectionalLight { Enable = false, Direction = V(0, -1, 0) });
				Engine.AddLight("OTHER", new OtherLight());
				Engine.SetupLights();
				// The four lights may land in device slots 0 to 3 in any order, so each one is
				// picked out by its type.
				D3D.Light[] lights = Enumerable.Range(0, 4).Select(i => Engine.DeviceD3D.Lights[i]).ToArray();
				D3D.Light device = lights.Single(l => l.Type == LightType.Point);
				Assert.True(device.Enabled);
				DemoTests.Near(V(1, 2, 3), device.Position);
				device = lights.Single(l => l.Type == LightType.Directional);
				Assert.False(device.Enabled);
				DemoTests.Near(V(0, -1, 0), device.Direction);
				// 1.0472 radians is 60°, the spot light's outer cone angle.
				Assert.Equal(1.0472f, lights.Single(l => l.Type == LightType.Spot).OuterConeAngle, 3);
				Assert.Equal(Color.Red.ToArgb(), lights.Single(l => l.Type == LightType.Spot).Diffuse.ToArgb());
				// The light of the unknown type is not kept under its name, even though adding it
				// did not fail.
				Assert.Null(Engine.GetLight("OTHER"));

				Engine.RemoveLight("POINT");
				// Removing a name that was never added must not throw.
				Engine.RemoveLight("UNKNOWN");
				Assert.Null(Engine.GetLight("POINT"));
				Assert.Same(spot, Engine.GetLight("SPOT"));
				Engine.RemoveLights();
				Assert.Null(Engine.GetLight("SPOT"));
				// Once all lights are removed, slots 0 and 1 must be switched off.
				Assert.False(lights[0].Enabled || lights[1].Enabled);
			}
			finally
			{
				Engine.RemoveLights();
				if (demoLight != null)
					Engine.AddLight("LIGHT", demoLight);
			}
		});
	}

	[Fact]
	public void ResManKeepsTheFirstTextureOfANameAndLoadsColourKeyedOnes()
	{
		Gui.Run(() =>
		{
			ResMan.LoadTexture("TEXTURE", "DATA/GFX/FILM.JPG");
			D3D.Texture first = ResMan.GetTexture("TEXTURE");
			// A second load under the same name keeps the first texture instead of replacing it.
			ResMan.LoadTexture("TEXTURE", "DATA/GFX/LOADING.JPG");
			Assert.Same(first, ResMan.GetTexture("TEXTURE"));
			ResMan.LoadTextureAlpha("KEYED", "DATA/GFX/FILM.JPG", Color.Black);
			Assert.NotNull(ResMan.GetTexture("KEYED"));
		});
	}

	[Fact]
	public void TextureSequenceTakesTheImagesOfAFolderAndAMissingFolderThrows()
	{
		Gui.Run(() =>
		{
			string folder = TempFolder();
			// The files are written out of order and with mixed extension case. Their widths 1, 2
			// and 3 show the order in which they are loaded.
			new Bitmap(2, 1).Save(Path.Combine(folder, "02.png"), ImageFormat.Png);
			new Bitmap(3, 1).Save(Path.Combine(folder, "03.BMP"), ImageFormat.Bmp);
			new Bitmap(1, 1).Save(Path.Combine(folder, "01.jpg"), ImageFormat.Jpeg);
			File.WriteAllText(Path.Combine(folder, "NOTES.TXT"), "not an image");
			ResMan.LoadTextureSequence("SEQUENCE", folder);
			// The sequence comes back sorted by file name (01, 02, 03), and the text file is
			// skipped. Widths are read from each texture's private Bitmap field.
			Assert.Equal(new[] { 1, 2, 3 }, ResMan.GetTextureSequence("SEQUENCE").Cast<D3D.Texture>().Select(t => Private<Bitmap>(t, "Bitmap").Width));
			System.Exception error = Assert.Throws<System.Exception>(() => ResMan.LoadTextureSequence("MISSING", Path.Combine(folder, "NONE")));
			Assert.Equal("Path for TextureSequence does not exist!", error.Message);
		});
	}

	[Fact]
	public void ModelFromXHasItsMaterialAndBoundingSphereAndAMissingOneShowsTheError()
	{
		Gui.Run(() =>
		{
			Model model = ResMan.LoadModelFromX("MODEL", Quad);
			Assert.Same(model, ResMan.GetModel("MODEL"));
			Assert.Single(model.Materials);
			Assert.Equal(Color.White.ToArgb(), model.Materials[0].Diffuse.ToArgb());
			Assert.Null(model.Textures[0]);
			Assert.Equal(1.4142f, model.BoundingSphere, 3);

			// A missing model file shows an error dialog. It is closed here so the test does not
			// block, and nothing is registered under the name.
			Gui.CloseNextDialog();
			Assert.Null(ResMan.LoadModelFromX("NOMODEL", "DATA/MODELS/NONE.X"));
			Assert.Null(ResMan.GetModel("NOMODEL"));
		});
	}

	[Fact]
	public void Sprite2DFadesInStaysAndFadesOutOrStartsWithTheFadeOut()
	{
		Gui.Run(() =>
		{
			Sprite2D sprite = new Sprite2D(10, 10) { FadeDuration = 1, FadeStayStill = 1, FadeOut = true };
			// The first call at 10 sets the start and alpha is still 255. Then comes a 1-second
			// fade-in (127.5 at 10.5), a 1-second hold at 255 until 12, and a 1-second fade-out
			// (127.5 at 12.5, 0 by 13.5).
			foreach ((float time, float alpha) in new[] { (10f, 255f), (10.5f, 127.5f), (11.5f, 255f), (12.5f, 127.5f), (13.5f, 0f) })
			{
				sprite.Fade(time);
				Assert.Equal(alpha, sprite.Alpha, 1);
			}
			// Without FadeOut, the test expects the 127.5 reached at 10.5 to be unchanged at 20.
			sprite = new Sprite2D(10, 10) { FadeDuration = 1 };
			sprite.Fade(10f);
			sprite.Fade(10.5f);
			sprite.Fade(20f);
			Assert.Equal(127.5f, sprite.Alpha, 1);

			// Starting with the fade-out, a 2-second fade goes from 255 at 0 through 127.5 at 1
			// down to 0 by 3.
			sprite = new Sprite2D(10, 10) { FadeDuration = 2, m_StartWithFadeOut = true };
			foreach ((float time, float alpha) in new[] { (0f, 255f), (1f, 127.5f), (3f, 0f) })
			{
				sprite.Fade(time);
				Assert.Equal(alpha, sprite.Alpha, 1);
			}
		});
	}

	[Fact]
	public void RenderSecondShowsTheSpriteOnlyInItsTimeWindows()
	{
		Gui.Run(() =>
		{
			Sprite2D sprite = new Sprite2D(10, 10) { TimeToShow = 2 };
			sprite.AddRenderTime(5f);
			sprite.AddRenderTime(20f);
			// With TimeToShow 2, the render time 5 gives a window from 4 up to but not including
			// 6. At 19.5 the sprite is inside the window around 20.
			foreach ((float time, bool shown) in new[] { (3.9f, false), (4f, true), (5.9f, true), (6f, false), (19.5f, true) })
			{
				// The index buffer is cleared before each call, so a non-null one afterwards shows
				// that the sprite was drawn.
				Engine.DeviceD3D.Indices = null;
				sprite.RenderSecond(time);
				Assert.True(shown == (Engine.DeviceD3D.Indices != null), "at " + time);
			}
		});
	}

	[Fact]
	public void SpritePlaysItsFramesForItsLoopsThenHoldsTheLast()
	{
		Gui.Run(() =>
		{
			D3D.Texture frame = new D3D.Texture(Engine.DeviceD3D, 4, 4, 1, Usage.None, Format.X8R8G8B8, Pool.Managed);
			// A loop count of 0 is raised to 1.
			Tron.Sprite sprite = new Tron.Sprite { TextureSequence = new ArrayList { frame, frame, frame }, FPS = 10, NumberOfLoops = 0 };
			Assert.Equal(1, sprite.NumberOfLoops);
			// At 10 FPS, 0.1 seconds is one frame. At 0.3 the three frames wrap back to frame 0
			// with one loop counted, and at 0.4 it stays there.
			foreach ((float time, int active, int loops) in new[] { (0.05f, 0, 0), (0.1f, 1, 0), (0.2f, 2, 0), (0.3f, 0, 1), (0.4f, 0, 1) })
			{
				sprite.Render(time);
				Assert.Equal(active, Private<int>(sprite, "m_ActiveFrame"));
				Assert.Equal(loops, Private<int>(sprite, "m_NumOfLoopsCounter"));
			}
			// TextureSequence starts out as an empty list, so frames can be added after
			// construction.
			sprite = new Tron.Sprite { FPS = 10 };
			sprite.TextureSequence.Add(frame);
			sprite.TextureSequence.Add(frame);
			sprite.Render(0.1f);
			Assert.Equal(1, Private<int>(sprite, "m_ActiveFrame"));
		});
	}

	[Fact]
	public void SkyBoxDrawsOnlyWithItsSixTextures()
	{
		Gui.Run(() =>
		{
			SkyBox sky = new SkyBox();
			D3D.Texture side = new D3D.Texture(Engine.DeviceD3D, 4, 4, 1, Usage.None, Format.X8R8G8B8, Pool.Managed);
			// With one texture the box counts as empty and Render draws nothing. The six textures
			// added below make it drawable.
			sky.TextureList.Add(side);
			sky.Render();
			Assert.True(sky.IsEmpty());
			sky.TextureList.AddRange(new[] { side, side, side, side, side });
			Assert.False(sky.IsEmpty());
			sky.Render();
		});
	}

	[Fact]
	public void RectangleAndTriangleClampTheirColoursLessAlpha()
	{
		Gui.Run(() =>
		{
			Tron.Rectangle rectangle = new Tron.Rectangle { Red = 400, Green = 100, Blue = 20, Alpha = 50 };
			rectangle.Render(0);
			// Each colour has alpha taken away and is then clamped to 0..255: 400−50 gives 255,
			// 100−50 gives 50, 20−50 gives 0.
			Assert.Equal(Color.FromArgb(255, 50, 0).ToArgb(), Engine.DeviceD3D.Material.Diffuse.ToArgb());
			Triangle triangle = new Triangle { Red = 40, Green = 300, Blue = 120, Alpha = 500 };
			// An alpha over 255 is clamped when set.
			Assert.Equal(255, triangle.Alpha);
			triangle.Alpha = 60;
			triangle.Render();
			// 40−60 gives 0, 300−60 gives 255 and then 240 after alpha? No: 300−60 gives 240, and
			// 120−60 gives 60.
			Assert.Equal(Color.FromArgb(0, 240, 60).ToArgb(), Engine.DeviceD3D.Material.Diffuse.ToArgb());
		});
	}

	[Fact]
	public void ScanConverterMakesPointsOfPixelsLessTheTransparentColourAndOfVertices()
	{
		Gui.Run(() =>
		{
			string bmp = Path.Combine(TempFolder(), "IMAGE.BMP");
			using (Bitmap image = new Bitmap(3, 2))
			{
				using (Graphics g = Graphics.FromImage(image))
					g.Clear(Color.Red);
				// The image is 3×2 red with a black pixel at (1,0), which is index 1 in row order.
				image.SetPixel(1, 0, Color.Black);
				image.Save(bmp, ImageFormat.Bmp);
			}
			ImageData3D[] points = ObjectScanConverter.GenerateData(bmp);
			Assert.Equal(6, points.Length);
			Assert.All(points, p => Assert.True(p.Active));
			// Index 1, pixel (1,0), is expected at (0,-1,0) and index 5, pixel (2,1), at (1,0,0),
			// with each point keeping its pixel's colour.
			DemoTests.Near(V(0, -1, 0), V(points[1].X, points[1].Y, points[1].Z));
			Assert.Equal(Color.Black.ToArgb(), points[1].Color.ToArgb());
			DemoTests.Near(V(1, 0, 0), V(points[5].X, points[5].Y, points[5].Z));
			// With black as the transparent colour, only the black pixel's point is inactive.
			ImageData3D[] keyed = ObjectScanConverter.GenerateData(bmp, Color.Black);
			Assert.False(keyed[1].Active);
			Assert.Equal(5, keyed.Count(p => p.Active));

			// Scanning a model gives one point per vertex of the quad, and all of them start
			// inactive.
			points = ObjectScanConverter.GenerateData(ResMan.LoadModelFromX("SCANNED", Quad));
			Assert.Equal(4, points.Length);
			Assert.All(points, p => Assert.False(p.Active));
			DemoTests.Near(V(1, -1, 0), V(points[2].X, points[2].Y, points[2].Z));
		});
	}

	[Fact]
	public void WaveAndBlobMoveTheMeshVerticesOverTime()
	{
		Gui.Run(() =>
		{
			D3D.Mesh mesh = ResMan.LoadModelFromX("WAVED", Quad).Mesh;
			// With these arguments the test expects vertex i's Z to be 0.5·sin(i + 6).
			SpecialEffects.Blob(mesh, 2f, 3f, 0.5f);
			PositionNormalTexVertex[] vertices = (PositionNormalTexVertex[])mesh.VertexBuffer.Lock(0, typeof(PositionNormalTexVertex), LockFlags.None, 4);
			for (int i = 0; i < 4; i++)
				Assert.Equal((float)System.Math.Sin(i + 6) * 0.5f, vertices[i].Position.Z, 4);
			// Wave is expected to set each Z to 0.5·sin(2x + sin(2y) + 1), computed from that
			// vertex's X and Y.
			SpecialEffects.Wave(mesh, 1f, 2f, 0.5f);
			vertices = (PositionNormalTexVertex[])mesh.VertexBuffer.Lock(0, typeof(PositionNormalTexVertex), LockFlags.None, 4);
			foreach (PositionNormalTexVertex v in vertices)
				Assert.Equal((float)System.Math.Sin(v.Position.X * 2 + System.Math.Sin(v.Position.Y * 2) + 1) * 0.5f, v.Position.Z, 4);
		});
	}

	[Fact]
	public void RenderSurfaceKeepsItsSceneAsAnImage()
	{
		Gui.Run(() =>
		{
			RenderSurface surface = new RenderSurface(64, 32);
			// The red scene goes to the surface, and the blue scene after it goes to the screen.
			// The surface must still be red afterwards, checked with loose thresholds because JPEG
			// is lossy.
			Engine.BeginScene(surface, Color.Red);
			Engine.EndScene(surface, EndSceneFlags.None);
			Engine.BeginScene(Color.Blue);
			Engine.EndScene(null, EndSceneFlags.None);
			using (Bitmap image = (Bitmap)surface.ToImage(ImageFileFormat.Jpg))
			{
				Assert.Equal(new Size(64, 32), image.Size);
				Color pixel = image.GetPixel(10, 10);
				Assert.True(pixel.R > 200 && pixel.B < 60, pixel.ToString());
			}
		});
	}

	[Fact]
	public void ScreenShotWritesTheBackBufferToTheNextFreeNumber()
	{
		Gui.Run(() =>
		{
			string folder = Directory.GetCurrentDirectory();
			Directory.SetCurrentDirectory(TempFolder());
			try
			{
				// Shot1.jpg already exists, so the shot must go to the next free number,
				// Shot2.jpg. The working folder is a fresh temp folder and is restored afterwards.
				File.WriteAllText("Shot1.jpg", "");
				Engine.BeginScene(Color.Blue);
				// The Cinematic and ShowInfo flags must leave the centre pixel of the 800×600 back
				// buffer blue.
				Engine.EndScene(null, EndSceneFlags.Cinematic | EndSceneFlags.ShowInfo);
				Engine.ScreenShot();
				using (Bitmap image = new Bitmap("Shot2.jpg"))
				{
					Assert.Equal(new Size(800, 600), image.Size);
					Assert.True(image.GetPixel(400, 300).B > 200);
				}
			}
			finally { Directory.SetCurrentDirectory(folder); }
		});
	}

	[Fact]
	public void InputTellsTheKeysHeldDownInItsWindow()
	{
		Gui.Run(() =>
		{
			using (Form window = new Form())
			{
				window.Show();
				Input input = new Input(window.Handle, InputDeviceType.KEYBOARD);
				Assert.False(input.AnyKeyPressed());
				Gui.Key(window, Keys.Escape, true);
				Assert.True(input.KeyPressed(Key.Escape));
				Assert.True(input.AnyKeyPressed());
				Gui.Key(window, Keys.Escape, false);
				Assert.False(input.AnyKeyPressed());
			}
		});
	}

	[Fact]
	public void MusicClockRunsWhilePlayingAndHoldsWhilePausedOrStopped()
	{
		Gui.Run(() =>
		{
			Music music = ResMan.LoadMusic("SONG", "DATA/MUSIC/MUSIC.MP3");
			Assert.Same(music, ResMan.GetMusic("SONG"));
			// Play(5) starts the clock at 5 seconds, so 100 ms later the position is at least
			// 5.05.
			music.Play(5);
			Thread.Sleep(100);
			Assert.InRange(music.Pos, 5.05f, 6f);
			music.Pause();
			float held = music.Pos;
			Thread.Sleep(100);
			Assert.Equal(held, music.Pos);
			music.Continue();
			Thread.Sleep(100);
			Assert.InRange(music.Pos, held + 0.05f, held + 1f);
			// After Stop the position holds, and Continue then starts again from 0 rather than
			// from where it stopped.
			music.Stop();
			held = music.Pos;
			Thread.Sleep(50);
			Assert.Equal(held, music.Pos);
			music.Continue();
			Assert.InRange(music.Pos, 0f, 0.5f);
			// Setting Pos jumps the clock to 100 seconds.
			music.Pos = 100;
			Assert.InRange(music.Pos, 100f, 100.5f);
			music.Dispose();
		});
	}

	[Fact]
	public void TimerGivesTheLoopsFpsAndFrameTime()
	{
		Gui.Run(() =>
		{
			Engine.MaxFPS = 25;
			Assert.Equal(25, Engine.MaxFPS);
			Tron.Timer.Start();
			Thread.Sleep(100);
			// 50 ms between LoopStart and LoopEnd gives a frame time of at least 0.045, and FPS is
			// its reciprocal.
			Tron.Timer.LoopStart();
			Thread.Sleep(50);
			Tron.Timer.LoopEnd();
			Assert.InRange(Tron.Timer.FrameTime, 0.045f, 0.5f);
			Assert.Equal(1.0f, Tron.Timer.FPS * Tron.Timer.FrameTime, 3);
		});
	}

	[Fact]
	public void RandomValuesStayInTheirRanges()
	{
		Gui.Run(() =>
		{
			// The upper bound is exclusive: 1000 draws must hit exactly 3, 4, 5 and 6.
			int[] ints = Enumerable.Range(0, 1000).Select(i => Engine.RandomInt(3, 7)).ToArray();
			Assert.Equal(new[] { 3, 4, 5, 6 }, ints.Distinct().OrderBy(i => i));
			for (int i = 0; i < 1000; i++)
			{
				Assert.InRange(Engine.RandomFloat(-2, 5), -2f, 5f);
				// Six arguments are a minimum and maximum for X, Y and Z in turn. Two arguments
				// give the same range for all three axes.
				Vector3 v = Engine.RandomVector3(0, 1, 10, 11, -5, -4);
				Assert.True(v.X >= 0 && v.X <= 1 && v.Y >= 10 && v.Y <= 11 && v.Z >= -5 && v.Z <= -4);
				v = Engine.RandomVector3(2, 3);
				Assert.True(new[] { v.X, v.Y, v.Z }.All(c => c >= 2 && c <= 3));
			}
		});
	}

	[Fact]
	public void DebuggerListsMessagesTasksAndXmlByName()
	{
		Gui.Run(() =>
		{
			using (Debugger debugger = new Debugger())
			{
				debugger.Start("Tests");
				debugger.Message("first");
				debugger.Message("second");
				// Message IDs count from 1.
				Assert.Equal(new object[] { 1, 2 }, Debugger.messageTable.Rows.Cast<DataRow>().Select(r => r["ID"]));
				int load = debugger.StartTask("load"), render = debugger.StartTask("render");
				Assert.Equal(new[] { 1, 2 }, new[] { load, render });
				debugger.EndTask(load);
				// Ending an unknown task ID must not throw. Only task 1 is finished, and task 2
				// still reads working.
				debugger.EndTask(99);
				Assert.Equal(new object[] { "Finished", "working" }, Debugger.tasksTable.Rows.Cast<DataRow>().Select(r => r["Status"]));

				// A second XML entry with the same name gets a different list name that starts
				// with that name. Selecting it shows its own text.
				debugger.AddXML("Player", "<a/>");
				debugger.AddXML("Player", "<b/>");
				ListBox names = Private<ListBox>(debugger, "lstBoxXMLViewer");
				Assert.Equal(2, names.Items.Count);
				Assert.Equal("Player", names.Items[0]);
				Assert.StartsWith("Player", (string)names.Items[1]);
				Assert.NotEqual("Player", names.Items[1]);
				names.SelectedIndex = 1;
				Assert.Equal("<b/>", Private<TextBox>(debugger, "txtXMLViewer").Text);
			}
		});
	}
}
