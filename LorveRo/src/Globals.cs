/*
 * Holds process-wide static state: relative data folder paths, a shared time value, and the
 * VelriTo, camera, music and keyboard objects. VELRITO and CAMERA start null until Init builds
 * them; Init also resets TIME to zero and leaves MUSIC and INPUT_KEYBOARD null.
 */
using System.Windows.Forms;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using Microsoft.DirectX.DirectInput;
using Tron;

namespace LorveRo
{
	class Globals
	{
		# region Demosystem
		public static VelriTo VELRITO=null;
		/// <summary>
		/// These paths are relative, so they resolve against the process working directory rather
		/// than the executable's folder.
		/// </summary>
		public static string PATH_SOUNDS = "./DATA/SOUNDS/";
		public static string PATH_MUSIC = "./DATA/MUSIC/";
		public static string PATH_MODELS = "./DATA/MODELS/";
		public static string PATH_GFX_TEXTURES = "./DATA/GFX/";
		public static string PATH_GFX_GREETINGS = "./DATA/GFX/GREETINGS/";
		public static string PATH_SHADERS="./DATA/SHADERS/";

		public static string PATH_SCENE01 = "./DATA/GFX/SCENE01/";
		public static string PATH_SCENE02 = "./DATA/GFX/SCENE02/";
		public static string PATH_SCENE03 = "./DATA/GFX/SCENE03/";
		public static string PATH_SCENE04 = "./DATA/GFX/SCENE04/";
		public static string PATH_SCENE05 = "./DATA/GFX/SCENE05/";
		# endregion

		#region Demosynchro
		public static float TIME;
		#endregion

		# region Programm
		public static void Init()
		{
			VELRITO=new VelriTo();

			TIME=0;

			CAMERA =	new Tron.Camera();
			
			CAMERA.UserControled=true;
			// The camera starts one unit back on Z and looks toward +Z through the origin.
			CAMERA.Position=new Vector3(0f,0f,-1f);
			CAMERA.LookAt=new Vector3(0,0,0.1f);
		}
		public static Tron.Music MUSIC=null;
		public static Tron.Input INPUT_KEYBOARD=null;
		public static Tron.Camera CAMERA=null;
		# endregion
	}
}
