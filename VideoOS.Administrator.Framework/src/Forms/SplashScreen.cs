using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace VideoOS.Administrator.Framework.Forms
{
    /// <summary>
    /// The splash screen shown, on its own thread, while the application starts. Its background
    /// image and text are set by FrameworkManagers.
    /// </summary>
    public class SplashScreen : Form
    {
        public SplashScreen()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            BackColor = Color.White;
            BackgroundImageLayout = ImageLayout.Center;
            ClientSize = new Size(400, 250);
        }

        /// <summary>
        /// Gets or sets the event set once the splash screen is shown.
        /// </summary>
        public AutoResetEvent SplashSynchronization { get; set; }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (SplashSynchronization != null)
                SplashSynchronization.Set();
        }
    }
}
