/*
 * Declares a start/finish callback contract and an event signature reporting a save dialog's
 * result and filename.
 */
using System.Windows.Forms;

namespace Administrator.SoftwareManagerApplication.Util
{
    public interface IDelayedCallbackHandler
    {
        void Start();
        void Finish();
    }

    public delegate void ThreadedSaveFileDialogFinishedEventHandler(object sender, DialogResult result, string filename);
}
