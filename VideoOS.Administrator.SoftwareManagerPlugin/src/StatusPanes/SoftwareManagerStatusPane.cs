/*
 * Supplies the welcome pane that the Administrator framework shows under the id "SoftwareManager".
 * PreparePane builds a new SoftwareManagerStatusPaneControl on each call and fills its header and
 * intro text with localized strings, and ClosePane disposes whatever panel it is given. There is
 * no configuration to save or load, so those members are empty.
 */
using System.Drawing;
using System.Windows.Forms;
using VideoOS.Administrator.Framework;
using VideoOS.Administrator.PluginInterfaces;

namespace VideoOS.Administrator.SoftwareManagerPlugin.StatusPanes
{
    public class SoftwareManagerStatusPane : IStatusPane10
    {
        #region IStatusPane10

        string IStatusPane10.Id
        {
            get { return "SoftwareManager"; }
        }

        /// <summary>
        /// Each call creates a new control, and the framework receives it through the out parameter
        /// Panel.
        /// </summary>
        void IStatusPane10.PreparePane(IContextIdentifier Context, out Control Panel)
        {
            SoftwareManagerStatusPaneControl control = new SoftwareManagerStatusPaneControl();
            
            control.PageHeader.Text = Plugin.LocalizedStrings.GetString("WelcomePageHeader", Plugin.Culture);

            control.richTextBoxIntro.Clear();
            control.richTextBoxIntro.Multiline = true;
            // Assigning SelectedText inserts at the caret and moves it forward, so the order of
            // these assignments is the order of the text in the box.
            control.richTextBoxIntro.SelectedText = Plugin.LocalizedStrings.GetString("WelcomeIntroText1", Plugin.Culture);
            control.richTextBoxIntro.SelectedText = "\r\n";
            control.richTextBoxIntro.SelectedText = "\r\n";

            // Insert bullets
            control.richTextBoxIntro.SelectionBullet = true;
            // Formatting set here applies only to text inserted while SelectionBullet is true,
            // which is the WelcomeBullets string and the line break after it.
            control.richTextBoxIntro.BulletIndent = 20;
            control.richTextBoxIntro.SelectedText = Plugin.LocalizedStrings.GetString("WelcomeBullets", Plugin.Culture);
            control.richTextBoxIntro.SelectedText = "\r\n";
            // Bullets Off
            control.richTextBoxIntro.SelectionBullet = false;

            control.richTextBoxIntro.SelectedText = "\r\n";
            control.richTextBoxIntro.SelectedText = Plugin.LocalizedStrings.GetString("WelcomeIntroText2", Plugin.Culture);
            // Selecting all text makes the following colour settings apply to the whole intro,
            // bullets included.
            control.richTextBoxIntro.SelectAll();
            control.richTextBoxIntro.SelectionColor = Color.Black;
            control.richTextBoxIntro.SelectionBackColor = Color.White;
            control.richTextBoxIntro.BackColor = Color.White;

            Panel = control;
        }

        void IStatusPane10.SaveConfigData(IContextIdentifier Context, Control Panel, System.ComponentModel.CancelEventArgs Cancel)
        {
        }

        void IStatusPane10.LoadConfigData(IContextIdentifier Context, Control Panel)
        {
        }

        /// <summary>
        /// Disposes the panel that was handed to the framework in PreparePane.
        /// </summary>
        void IStatusPane10.ClosePane(IContextIdentifier Context, Control Panel)
        {
            Panel.Dispose();
        }

        void IStatusPane10.ConfigDataChanged(IContextIdentifier Context, Control Panel)
        {
        }

        #endregion		
    }
}
