using System.Threading;
using LorveRo;
using Tron;
using Xunit;

public class DemoTests
{
	[Fact]
	public void RunLoadsTheDataAndEndsWithTheSong()
	{
		Gui.Run(() =>
		{
			Assert.True(Globals.TIME >= 223.0f);
			foreach (string name in new[] { "REFGLOBE", "CUBE", "CUBESIMPLE", "HYPERCUBE", "CUBECONVERTER", "CUBECUT", "GLOBE", "BACK", "BACK2", "BACK3", "BACK5", "RENDERTARGET", "LOGO" })
				Assert.NotNull(ResMan.GetModel(name));
			float position = Globals.MUSIC.Pos;
			Thread.Sleep(50);
			Assert.Equal(position, Globals.MUSIC.Pos);
		});
	}
}
