/*
 * Static frame timer built on Stopwatch ticks. Init must run first, then Start sets the baseline;
 * every read of ElapsedMilliseconds or ElapsedSeconds returns the time since the previous read and
 * moves the shared baseline forward, so the two properties consume the same interval. LoopStart
 * and LoopEnd bracket one frame and derive FPS and FrameTime from it.
 */
using System;
using System.Runtime.InteropServices;

namespace Tron
{
	public class Timer
	{
		// high resolution counters
		
		private static bool QueryPerformanceFrequency( ref long Frequency )
		{
			Frequency = System.Diagnostics.Stopwatch.Frequency;
			// Returning IsHighResolution makes Init throw when only a low-resolution timer exists.
			return System.Diagnostics.Stopwatch.IsHighResolution;
		}

		private static bool QueryPerformanceCounter( ref long Count )
		{
			Count = System.Diagnostics.Stopwatch.GetTimestamp();
			return true;
		}
		
		private static bool m_Initialized;
		private static long m_LastTime;
		private static long m_CurrentTime;
		private static long m_TicksPerSecond;
		private static double m_ElapsedSeconds;
		private static double m_ElapsedMilliseconds;
		
		private static float m_LoopStartTime;
		private static float m_LoopEndTime;
		private static float m_FPS;
		private static float m_FrameTime;
		
		// initializes the timer
		public static void Init()
		{
			if( !QueryPerformanceFrequency( ref m_TicksPerSecond ) )
				throw new Exception( "Performance Counters are not supported on this system!" ); 
			m_Initialized = true;
		}
		
		public static void Start()
		{
			if( !m_Initialized )
				throw new Exception( "Timer not initialized!" ); 
			QueryPerformanceCounter( ref m_LastTime );
		}
		
		public static void LoopStart()
		{
			// Besides storing the gap since the previous read, this read resets the baseline that
			// LoopEnd measures from.
			m_LoopStartTime = ( float ) ElapsedMilliseconds;
		}
		
		public static void LoopEnd()
		{
			m_LoopEndTime = ( float ) ElapsedMilliseconds;
			float dif = m_LoopEndTime; // ElapsedMilliseconds already counts from LoopStart
			// A zero interval would divide by zero, so Engine.MaxFPS is used instead.
			if( dif <= 0 )
			{
				m_FPS = Engine.MaxFPS;
				m_FrameTime = 1 / FPS;
			}
			else
			{
				// Example: 16 ms gives FPS 62.5 and FrameTime 0.016 seconds.
				m_FPS = 1000 / dif;
				m_FrameTime = 0.001f * dif;
			}
				
		}
		
		public static double ElapsedMilliseconds
		{
			get
			{
				if( !m_Initialized )
					throw new Exception( "Timer not initialized!" );
				QueryPerformanceCounter( ref m_CurrentTime );
				// The tick difference divided by ticks per second gives seconds, times 1000 for
				// milliseconds.
				m_ElapsedMilliseconds = ( ( m_CurrentTime - m_LastTime ) / (double) m_TicksPerSecond ) * 1000;
				m_LastTime = m_CurrentTime;
				return m_ElapsedMilliseconds;
			}
		}
		
		public static double ElapsedSeconds
		{
			get
			{
				if( !m_Initialized )
					throw new Exception( "Timer not initialized!" ); 
				QueryPerformanceCounter( ref m_CurrentTime );
				m_ElapsedSeconds = ( m_CurrentTime - m_LastTime ) / (double) m_TicksPerSecond;
				m_LastTime = m_CurrentTime;
				return m_ElapsedSeconds;
			}
		}
		
		public static float FPS
		{
			get
			{
				return m_FPS;
			}
		}
		public static float FrameTime
		{
			get
			{
				return m_FrameTime;
			}
		}
		
		public static float LoopStartTime
		{
			get
			{
				return m_LoopStartTime;
			}
		}
		
		public static float LoopEndTime
		{
			get
			{
				return m_LoopEndTime;
			}
		}
	}

}
