using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Administrator.SoftwareManagerApplication.Util
{
	/// <summary>
	/// Same as DelayedCallback, but with one extra feature: It works OK
	/// when called from a thread different from the main user interface
	/// thread. This is caused by the fact that in such cases the user
	/// interface thread must be attached with the background thread.
	/// Classes using the ThreadAttachedDelayedCallback class, must call
	/// the Start() and Finish() methods at the beginning and end, respectively,
	/// of the delayed callback functionality.
	/// </summary>
	public class ThreadAttachedDelayedCallback : DelayedCallback, IDelayedCallbackHandler
	{
		#region Class Members
		[DllImport("USER32.DLL")]
		private static extern uint AttachThreadInput(uint attachTo, uint attachFrom, bool attach);
	
		[DllImport("KERNEL32.DLL")]
		private static extern uint GetCurrentThreadId();
		#endregion
		
		#region Instance Members
		private uint _mainThreadId;
		private uint _callbackThreadId;
		#endregion

		#region Interface
		public ThreadAttachedDelayedCallback(TimeSpan delay, bool enabled)
		{
			// Records the constructing thread as the main thread, so the instance must be created
			// on the user interface thread that owns the input state to share.
			_mainThreadId = GetCurrentThreadId();
			
			// This instance is passed as its own handler.
			Init(this, delay, enabled);
		}
		
		public ThreadAttachedDelayedCallback(TimeSpan delay)
			: this(delay, true)
		{
		}
			
		public virtual void Start()
		{			
			_callbackThreadId = GetCurrentThreadId();
			// Start must run on the thread doing the delayed work; its id is kept so that Finish
			// detaches exactly the pair attached here.
			AttachThreadInput(_callbackThreadId, _mainThreadId, true);
		}

		public virtual void Finish()
		{
			// Uses the stored ids, so it only undoes a preceding Start.
			AttachThreadInput(_callbackThreadId, _mainThreadId, false);
		}
		#endregion
	}
}
