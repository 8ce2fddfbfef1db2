// A short example of the Tron engine as a caller uses it: its own window, a Debugger fed while a
// texture and a model load from the demo's DATA, a few frames ending with the info overlay, one
// screenshot; then it stays open until its window is closed.
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using Microsoft.DirectX;
using Tron;

namespace TronExample
{
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Form window = new Form();
			window.Text = "Tron example";
			Engine.InitD3D(640, 480, window, true);
			window.Show();

			Debugger debugger = new Debugger();
			debugger.Start("Tron example");
			debugger.Message("Engine initialised");

			int task = debugger.StartTask("Load texture FILM");
			ResMan.LoadTexture("FILM", "DATA/GFX/FILM.JPG");
			debugger.EndTask(task);

			task = debugger.StartTask("Load model CUBE");
			Model model = ResMan.LoadModelFromX("CUBE", "DATA/MODELS/CUBE.X");
			debugger.EndTask(task);
			debugger.Message("CUBE: " + model.Mesh.NumberVertices + " vertices, radius " + model.BoundingSphere);

			Camera camera = new Camera();
			camera.CreatePath("PATH");
			KeyFrame key = new KeyFrame();
			key.Type = (int)KeyframeType.Straight;
			key.Translation = new Vector3(0.0f, 2.0f, -10.0f);
			camera.AddKeyFrame("PATH", key.Clone());
			key.Time = 2.0f;
			key.Translation = new Vector3(6.0f, 3.0f, -6.0f);
			camera.AddKeyFrame("PATH", key.Clone());

			StringWriter xml = new StringWriter();
			new XmlSerializer(typeof(KeyFrame)).Serialize(xml, key);
			debugger.AddXML("Camera key", xml.ToString());

			Sprite2D sprite = new Sprite2D(640.0f, 480.0f);
			sprite.Texture = ResMan.GetTexture("FILM");
			sprite.FadeDuration = 1.0f;

			Engine.AddLight("LIGHT", new DirectionalLight());
			Engine.ProjectionMatrix = Matrix.PerspectiveFovLH(0.785f, 640.0f / 480.0f, 0.1f, 100.0f);

			for(int frame = 0; frame <= 50; frame++)
			{
				float time = frame * 0.04f;
				Tron.Timer.LoopStart();
				Engine.BeginScene(Color.Black);
				Engine.SetupCamera(camera.FollowPath(time, "PATH"));
				Engine.SetupLights();
				model.World = Matrix.RotationY(time);
				model.Render(time, true);
				sprite.Fade(time);
				Engine.EndScene(null, EndSceneFlags.ShowInfo);
				Tron.Timer.LoopEnd();
				Application.DoEvents();
			}

			Engine.ScreenShot();
			debugger.Message("Screenshot saved");
			Application.Run(window);
		}
	}
}
