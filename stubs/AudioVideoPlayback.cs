// Stand-in for Managed DirectX 1.1 (Microsoft.DirectX.AudioVideoPlayback), which needs Windows and
// no registry serves. No sound is played: CurrentPosition (seconds) is a play clock that runs from
// where it was set while playing and holds while paused or stopped.
using System.Diagnostics;
using System.IO;

namespace Microsoft.DirectX.AudioVideoPlayback
{
	public class Audio
	{
		readonly Stopwatch m_Clock = new Stopwatch();
		double m_Position;
		bool m_Paused;

		public Audio(string fileName, bool autoPlay)
		{
			if (!File.Exists(fileName))
				throw new FileNotFoundException("Audio file not found", fileName);
			if (autoPlay)
				Play();
		}

		public double CurrentPosition
		{
			get { return m_Position + m_Clock.Elapsed.TotalSeconds; }
			set
			{
				m_Position = value;
				if (m_Clock.IsRunning)
					m_Clock.Restart();
				else
					m_Clock.Reset();
			}
		}

		public bool Paused { get { return m_Paused; } }

		public void Play()
		{
			m_Paused = false;
			m_Clock.Start();
		}

		void Hold()
		{
			m_Position = CurrentPosition;
			m_Clock.Reset();
		}

		public void Pause()
		{
			Hold();
			m_Paused = true;
		}

		public void Stop()
		{
			Hold();
			m_Paused = false;
		}

		public void Dispose() { Stop(); }
	}
}
