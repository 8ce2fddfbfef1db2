/*
 * Wraps an AudioVideoPlayback Audio stream with play, stop, pause and resume calls, plus a
 * position property that reads the stream's live position and seeks it when set.
 */
namespace Tron
{
	//using 
	using Microsoft.DirectX.AudioVideoPlayback;

	public class Music
	{
		#region members
		private Audio m_Stream;
		private float m_Pos;
		#endregion

		#region properties

		public Music(Audio stream)
		{
			m_Stream = stream;
		}
		public float Pos
		{
			// Reads the stream each time and caches the value, narrowing the double position to
			// float.
			get{ m_Pos = (float)m_Stream.CurrentPosition; return m_Pos; }
			set { m_Pos = value; m_Stream.CurrentPosition = value; }
		}
		public Audio Stream
		{
			get { return m_Stream; }
			set { m_Stream = value; }
		}
		#endregion
		#region methods

		public void Play(float position)
		{
			m_Stream.CurrentPosition = position;
			m_Stream.Play();
		}

		public void Dispose()
		{
			Stream.Dispose();
		}

		public void Stop()
		{
			Stream.Stop();
		}
		public void Pause()
		{
			Stream.Pause();
		}
		public void Continue()
		{
			// Resumes from where Pause left off; a stream that is not paused, whether stopped or
			// never started, restarts from position 0.
			if(Stream.Paused)
			{
				Stream.Play();
			}
			else
			{
				Play(0);
			}
		}
		#endregion
	}
}
