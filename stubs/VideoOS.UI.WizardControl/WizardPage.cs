// Stand-in for the maker's WizardPage (VideoOS.UI.WizardControl, outside this program): one page of the
// Wizard stand-in and the events the wizard raises on it.
using System;
using System.Windows.Forms;

namespace VideoOS.UI.WizardControl
{
    /// <summary>
    /// Handles a page being left; see <see cref="WizardPage.CloseFromNext"/>.
    /// </summary>
    public delegate void PageEventHandler(object sender, PageEventArgs e);

    /// <summary>
    /// Arguments of CloseFromNext and CloseFromBack; they carry nothing more than the event itself.
    /// </summary>
    public class PageEventArgs : EventArgs
    {
    }

    /// <summary>
    /// A page of a <see cref="Wizard"/>. The wizard shows one page at a time, filling the space above its
    /// buttons, and raises on it, in this order: CloseFromNext or CloseFromBack on the page being left,
    /// then ShowFromNext or ShowFromBack on the page being shown. A Show handler may call Wizard.Next or
    /// Wizard.Back to pass over its page.
    /// </summary>
    public class WizardPage : Panel
    {
        /// <summary>
        /// On a finish page the Finish button is enabled and Next is not.
        /// </summary>
        public bool FinishPage { get; set; }

        /// <summary>
        /// Raised when the page is left through Next or Finish.
        /// </summary>
        public event PageEventHandler CloseFromNext;

        /// <summary>
        /// Raised when the page is left through Back.
        /// </summary>
        public event PageEventHandler CloseFromBack;

        /// <summary>
        /// Raised when the page is shown through Next (and for the first page when the wizard is first
        /// shown).
        /// </summary>
        public event EventHandler ShowFromNext;

        /// <summary>
        /// Raised when the page is shown through Back.
        /// </summary>
        public event EventHandler ShowFromBack;

        internal void OnCloseFromNext()
        {
            if (CloseFromNext != null)
                CloseFromNext(this, new PageEventArgs());
        }

        internal void OnCloseFromBack()
        {
            if (CloseFromBack != null)
                CloseFromBack(this, new PageEventArgs());
        }

        internal void OnShowFromNext()
        {
            if (ShowFromNext != null)
                ShowFromNext(this, EventArgs.Empty);
        }

        internal void OnShowFromBack()
        {
            if (ShowFromBack != null)
                ShowFromBack(this, EventArgs.Empty);
        }
    }
}
