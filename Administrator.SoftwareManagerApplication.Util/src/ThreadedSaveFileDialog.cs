using System;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;
using Microsoft.Win32;

namespace Administrator.SoftwareManagerApplication.Util
{
	/// <summary>
	/// Represents a modeless SaveFileDialog which shows up on a separate thread.
	/// This class provides the ability to do other things while the
	/// SaveFileDialog is still open.
	/// The user is free to choose filename and close the dialog.
	/// Under Mono it is shown modally on the caller's thread instead (see Show).
	/// </summary>
	public class ThreadedSaveFileDialog
	{
		private ThreadedSaveFileDialogFinishedEventHandler _saveFileDialogFinishedEvent;
		private Thread _thread;
		private ManualResetEvent _threadStartedEvent;
		
		private string _filter;
		private string _title;
		private string _defaultExt;
		private bool _overwritePrompt;

		/// <summary>
		/// Initializes a new instance of the TheadedSaveFileDialog.
		/// </summary>
		public ThreadedSaveFileDialog()
		{
			// Each instance owns one thread, which can be started only once, so one instance shows
			// the dialog at most once.
			_thread = new Thread(new ParameterizedThreadStart(ShowDialog));
			// Windows Forms common dialogs need a single-threaded apartment, and this must be set
			// before the thread starts.
			_thread.SetApartmentState(ApartmentState.STA);
			
			_threadStartedEvent = new ManualResetEvent(false);
		}

		/// <summary>
		/// Occurs when the SaveDialog has finished.
		/// </summary>
		public event ThreadedSaveFileDialogFinishedEventHandler SaveFileDialogFinished
		{
			add
			{
				_saveFileDialogFinishedEvent += value;
			}
			remove
			{
				_saveFileDialogFinishedEvent -= value;
			}
		}

		/// <summary>
		/// Noncomplicated Show method.
		/// </summary>
		public void Show(IWin32Window owner)
		{
			// Later calls on the same instance do nothing once the thread has started.
			if (_thread.ThreadState == System.Threading.ThreadState.Unstarted)
			{
				// Under Mono all threads share one X connection: a dialog on a second thread waits
				// for X events that the owner's thread takes, and freezes both.
				if (Type.GetType("Mono.Runtime") != null)
				{
					ShowDialog(owner);
					return;
				}
				_thread.Start(owner);
				
				// Blocks only until the worker thread is running, not until the dialog closes.
				_threadStartedEvent.WaitOne();
			}
		}

		public string Filter
		{
			get { return _filter; }
			set { _filter = value; }
		}
		
		public string Title
		{
			get { return _title; }
			set { _title = value; }
		}
		
		public string DefaultExt
		{
			get { return _defaultExt; }
			set { _defaultExt = value; }
		}
		
		public bool OverwritePrompt
		{
			get { return _overwritePrompt; }
			set { _overwritePrompt = value; }
		}

		private void ShowDialog(object owner)
		{
			_threadStartedEvent.Set();

			SaveFileDialog dialog = new SaveFileDialog();
			
			// The properties are read on the dialog thread after Show, so set them before calling
			// Show.
			dialog.Filter = _filter;
			dialog.Title = _title;
			dialog.DefaultExt = _defaultExt;
			dialog.OverwritePrompt = _overwritePrompt;
			
			DialogResult result = dialog.ShowDialog((IWin32Window)owner);
			
			// Raised on the dialog thread, which is not the owner's thread except under Mono;
			// handlers must marshal any work on controls back to their own thread.
			if (_saveFileDialogFinishedEvent != null)
			{
				_saveFileDialogFinishedEvent(this, result, dialog.FileName);
			}
		}
	}
}
