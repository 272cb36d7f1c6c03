using System;
using System.Windows.Forms;
using VideoOS.Administrator;
using VideoOS.Administrator.PluginInterfaces;

namespace Administrator.SoftwareManagerApplication.Util
{
	/// <summary>
	/// This class implements a wait cursor.
	/// 
	/// The Start and Finish methods set/unset the cursor as expected, 
	/// but not before a specified delay. If the Finish method is called
	/// before the specified time frame passes, then the wait cursor is never
	/// shown at all.This kind of behaviour leads to a *much* nicer user
	/// interface, because wait cursors are shown only when needed,
	/// whereas for short operations, the application looks like it's
	/// doing its thing without any visual overhead.
	/// 
	/// If the application you develop has a proper background thread for all
	/// calls to external functions (other than user interaction), then this
	/// class is not really needed. But in the case that you develop an
	/// application where background processing is still done in the user
	/// interface thread, the wait cursor should be a very good help at
	/// making the user happy.
	/// </summary>
	public class WaitCursor : ThreadAttachedDelayedCallback, IDelayedCallbackHandler
	{
		#region Class Members		
		/// <summary>
		/// All fields are zero, so the default delay is TimeSpan.Zero.
		/// </summary>
		public static readonly TimeSpan DEFAULT_DELAY = new TimeSpan(0, 0, 0, 0, 0); // day, hour, minute, second, millisecond
		#endregion
		
		#region Instance Members
		private Cursor _oldCursor;
		private Cursor _newCursor;
		#endregion
		
		#region Interface
		public WaitCursor(Cursor newCursor, TimeSpan delay, bool enabled)
			: base(delay, enabled)
		{
			_newCursor = newCursor;
		}
		
		public WaitCursor(Cursor newCursor, TimeSpan delay)
			: this(newCursor, delay, true)
		{
		}

		public WaitCursor(Cursor newCursor)
			: this(newCursor, DEFAULT_DELAY)
		{
		}
		
		public WaitCursor(Cursor newCursor, bool enabled)
			: this(newCursor, DEFAULT_DELAY, enabled)
		{
		}
		
		public WaitCursor()
			: this(Cursors.WaitCursor, DEFAULT_DELAY)
		{
		}

		public Cursor Cursor
		{
			get { return _newCursor; }
			// A new value only takes effect at the next Start.
			set { _newCursor = value; }
		}

		public override void Start()
		{
			base.Start();
			
			// The previous cursor is saved here and restored by Finish, so Start must come before
			// Finish on the same instance.
			_oldCursor = Cursor.Current;
			// Set after base.Start has attached the input state.
			Cursor.Current = _newCursor;
		}

		public override void Finish()
		{
			// Restores the cursor before the input is detached, mirroring the order in Start.
			Cursor.Current = _oldCursor;
			
			base.Finish();
		}
		#endregion
	}
}
