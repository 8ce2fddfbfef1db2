using System;
using System.Windows.Forms;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using Microsoft.DirectX.DirectInput;
using Tron;

namespace LorveRo
{
	public class Entry
	{
		
		[STAThread]
		private static void Main() 
		{
#if !DEBUG
			try 
			{
#endif
				Globals.Init();

				Engine.InitD3D(800,600,Globals.VELRITO,false);
				Globals.VELRITO.Run(0f);
#if !DEBUG
			}
			catch (System.Exception e) 
			{							
				Tron.Exception TE = new Tron.Exception(e);
				TE.ShowDialog();
			}
#endif
			Application.Exit();
		}
	}
}
