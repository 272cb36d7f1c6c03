using System;

namespace Administrator.SoftwareManagerApplication.Util
{
	/// <summary>
	/// Base of the delayed callbacks: holds the handler whose Start and Finish mark the beginning
	/// and end of the delayed functionality, the delay before it shows, and whether it is enabled.
	/// </summary>
	public class DelayedCallback
	{
		#region Instance Members
		private IDelayedCallbackHandler _handler;
		private TimeSpan _delay;
		private bool _enabled;
		#endregion

		#region Interface
		/// <summary>
		/// Sets the handler, the delay and whether the callback is enabled; derived classes call it
		/// from their constructors.
		/// </summary>
		protected void Init(IDelayedCallbackHandler handler, TimeSpan delay, bool enabled)
		{
			_handler = handler;
			_delay = delay;
			_enabled = enabled;
		}
		#endregion
	}
}
