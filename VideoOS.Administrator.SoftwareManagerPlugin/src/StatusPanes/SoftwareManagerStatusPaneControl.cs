using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using VideoOS.Administrator.SoftwareManagerPlugin.Configuration;

namespace VideoOS.Administrator.SoftwareManagerPlugin.StatusPanes
{
	public partial class SoftwareManagerStatusPaneControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Initializes a new instance of the StatusPaneControl class.
		/// </summary>
		public SoftwareManagerStatusPaneControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// These empty handlers are wired in InitializeComponent, so removing them breaks the
		/// designer code.
		/// </summary>
		private void SoftwareManagerStatusPaneControl_Load(object sender, EventArgs e)
		{
		}

		private void SoftwareManagerStatusPaneControl_Resize(object sender, EventArgs e)
		{
		}

		private void SoftwareManagerStatusPaneControl_Click(object sender, EventArgs e)
		{
		}

		private void richTextBoxIntro_Click(object sender, EventArgs e)
		{
			// This runs on every click, because the read-only box shows a caret again each time it
			// gets focus. user32 is there only on Windows (under Mono the call throws).
			if (Environment.OSVersion.Platform == PlatformID.Win32NT)
				HideCaret(richTextBoxIntro.Handle);
		}
// Hide caret. Not very nice with DLLImport but is the only way
      // it seems to work, all other solutions failed
        [DllImport("user32.dll")]
        public static extern long HideCaret(IntPtr hwnd);
	}
}
