using System;

namespace MideNor
{
	/// <summary>
	/// Carries the progress text of the Reading, Comparing and Compared events.
	/// </summary>
	public class VALRETECMessageEventArgs : EventArgs
	{
		private string _message;

		public VALRETECMessageEventArgs(string message)
		{
			_message = message;
		}

		public string Message
		{
			get { return _message; }
		}
	}
}
