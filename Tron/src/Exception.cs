using System.Windows.Forms;

namespace Tron
{
	/// <summary>
	/// Error of the engine, built from a message or from the exception it wraps. ShowDialog shows
	/// it in a modal window.
	/// </summary>
	public class Exception : System.Exception
	{
		public Exception( string message ) : base( message )
		{
		}

		public Exception( System.Exception inner ) : base( inner.Message, inner )
		{
		}

		public void ShowDialog()
		{
			MessageBox.Show( ToString(), "Tron Engine - Exception", MessageBoxButtons.OK, MessageBoxIcon.Error );
		}
	}
}
