/*
 * Declares small shared engine types: keyframe kinds, bit flags for ending a scene, input device
 * kinds and a position, normal and texture-coordinate vertex.
 */
namespace Tron
{
	//using
	using System.Windows.Forms;
	using Microsoft.DirectX;
	using Microsoft.DirectX.Direct3D;
	using Microsoft.DirectX.DirectInput;

	public enum KeyframeType
	{
		Straight,
		Curved,
	}

	public enum EndSceneFlags
	{
		None			= 0,
		Cinematic		= 1 << 0,
		/// <summary>
		/// Each flag is a single bit, so Cinematic | ShowInfo gives 17.
		/// </summary>
		ShowInfo		= 1 << 4,
	}

	public enum InputDeviceType
	{
		KEYBOARD = 0,
		MOUSE = 1,
	}

	public struct PositionNormalTexVertex
	{
		public Vector3 Position;
		public Vector3 Normal;
		public float Tu0;
		public float Tv0;
	}
}
