using System;
using System.Windows.Forms;
using VideoOS.Administrator.Wizard.SoftwareManagement.OEM.Localized;

namespace VideoOS.Administrator.Wizard.SoftwareManagement
{
    /// <summary>
    /// The licence agreement page, shown when a package is to be installed: Next stays disabled
    /// until the agreement is accepted.
    /// </summary>
    public class EULAPage : UserControl
    {
        private RichTextBox eulaRichTextBox;
        private CheckBox acceptCheckBox;

        // The wizard
        private VideoOS.UI.WizardControl.Wizard _wizard = null;

        public EULAPage()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EULAPage));
            this.eulaRichTextBox = new System.Windows.Forms.RichTextBox();
            this.acceptCheckBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // eulaRichTextBox
            // 
            resources.ApplyResources(this.eulaRichTextBox, "eulaRichTextBox");
            this.eulaRichTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.eulaRichTextBox.Name = "eulaRichTextBox";
            this.eulaRichTextBox.ReadOnly = true;
            // 
            // acceptCheckBox
            // 
            resources.ApplyResources(this.acceptCheckBox, "acceptCheckBox");
            this.acceptCheckBox.Name = "acceptCheckBox";
            this.acceptCheckBox.UseVisualStyleBackColor = true;
            this.acceptCheckBox.CheckedChanged += new System.EventHandler(this.acceptCheckBox_CheckedChanged);
            // 
            // EULAPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.eulaRichTextBox);
            this.Controls.Add(this.acceptCheckBox);
            this.Name = "EULAPage";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Shows the agreement; Next follows the accept check box.
        /// </summary>
        public void LoadFromConfig(VideoOS.UI.WizardControl.Wizard wizard)
        {
            _wizard = wizard;
            if (eulaRichTextBox.TextLength == 0)
                eulaRichTextBox.Rtf = LocalizedStrings.EULARichText;
            _wizard.NextEnabled = acceptCheckBox.Checked;
        }

        private void acceptCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (_wizard != null)
                _wizard.NextEnabled = acceptCheckBox.Checked;
        }
    }
}
