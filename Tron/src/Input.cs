/*
 * Wraps one DirectInput device, keyboard or mouse, chosen once in the constructor and acquired at
 * once so it can be polled right away. Callers then poll it each frame: the keyboard queries only
 * make sense on a keyboard-built instance, and GetMouseState only on a mouse-built one.
 */
using System;
using Microsoft.DirectX;
using Microsoft.DirectX.DirectInput;

namespace Tron
{
	public class Input
	{
		private Device m_DeviceDI;
		private KeyboardState m_Keyboard;
		private MouseState m_Mouse;
		private IntPtr m_Handle;
		
		public Device DeviceDI
		{
			get
			{
				return m_DeviceDI;
			}
		}
		
		public Input( IntPtr handle, InputDeviceType deviceType )
		{
			m_Handle = handle;
			// Any type other than MOUSE falls back to a keyboard device.
			switch( deviceType )
			{
				case InputDeviceType.KEYBOARD:
				{
					CreateKeyboardDevice();
					break;
				}
				case InputDeviceType.MOUSE:
				{
					CreateMouseDevice();
					break;
				}
				default:
				{
					CreateKeyboardDevice();
					break;
				}
			}
		}
		
		private void CreateMouseDevice()
		{
			m_DeviceDI = new Device( SystemGuid.Mouse );
			m_DeviceDI.SetCooperativeLevel( m_Handle, 
				CooperativeLevelFlags.NonExclusive | CooperativeLevelFlags.Background );
			// Relative axis mode makes the mouse state report movement since the last read rather
			// than a screen position.
			m_DeviceDI.Properties.AxisModeAbsolute = false;
			m_DeviceDI.Acquire();
		}
		
		public MouseState GetMouseState()
		{
			m_Mouse = m_DeviceDI.CurrentMouseState;
			return m_Mouse;
		}
		
		private void CreateKeyboardDevice()
		{
			m_DeviceDI = new Device( SystemGuid.Keyboard );
			m_DeviceDI.SetCooperativeLevel( m_Handle, 
				CooperativeLevelFlags.NonExclusive | CooperativeLevelFlags.Background );
			m_DeviceDI.Acquire();
		}
		
		public KeyboardState GetKeyboardState()
		{
			m_Keyboard = m_DeviceDI.GetCurrentKeyboardState();
			return m_Keyboard;
		}
		
		public bool AnyKeyPressed()
		{
			if( DeviceDI.GetPressedKeys().Length != 0 )
			{
				return true;
			}
			return false;
		}

		public bool KeyPressed( Key index )
		{
			if( m_DeviceDI.GetCurrentKeyboardState()[index] )
				return true;
			return false;
		}
	}
}
