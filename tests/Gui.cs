// Test helper: runs every test's window work on one thread, as the demo runs on one, and starts
// the demo once for the whole run (the engine's and the demo's statics live as long as the process).
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using LorveRo;
using Tron;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

static class Gui
{
	static readonly BlockingCollection<Action> s_Work = new BlockingCollection<Action>();
	static bool s_DemoStarted;

	static Gui()
	{
		Thread thread = new Thread(() => { foreach (Action action in s_Work.GetConsumingEnumerable()) action(); });
		thread.IsBackground = true;
		thread.SetApartmentState(ApartmentState.STA);
		thread.Start();
	}

	// Runs the action on the window thread after the demo has started and ended, as Entry.Main
	// starts it, from a position near the end of the song.
	public static void Run(Action action)
	{
		System.Exception error = null;
		using (ManualResetEventSlim done = new ManualResetEventSlim())
		{
			s_Work.Add(() =>
			{
				try
				{
					StartDemo();
					action();
				}
				catch (System.Exception e) { error = e; }
				done.Set();
			});
			done.Wait();
		}
		if (error != null)
			ExceptionDispatchInfo.Capture(error).Throw();
	}

	static void StartDemo()
	{
		if (s_DemoStarted)
			return;
		s_DemoStarted = true;
		Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
		Globals.Init();
		Engine.InitD3D(800, 600, Globals.VELRITO, false);
		Globals.VELRITO.Run(221.0f);
	}

	// Sends a key's down or up message to the window, as the keyboard does.
	public static void Key(Control window, Keys key, bool down)
	{
		object[] message = { Message.Create(window.Handle, down ? 0x100 : 0x101, (IntPtr)(int)key, IntPtr.Zero) };
		typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window, message);
	}

	// A private static field of a demo class.
	public static T Demo<T>(string type, string field)
	{
		return (T)typeof(Globals).Assembly.GetType("LorveRo." + type)
			.GetField(field, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
	}

	// Closes the modal window that the code under test opens, once it shows.
	public static void CloseNextDialog()
	{
		System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 };
		timer.Tick += (sender, e) =>
		{
			foreach (Form form in Application.OpenForms)
				if (form.Modal)
				{
					timer.Dispose();
					form.Close();
					return;
				}
		};
		timer.Start();
	}
}
