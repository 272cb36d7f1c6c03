using System;
using System.Drawing;
using System.Windows.Forms;
using VideoOS.Administrator.Framework;

namespace VideoOS.Administrator.SoftwareManagerPlugin.Dialog
{
    /// <summary>
    /// Adds a server by its name or address, with its local repository (a path on the server). A server that
    /// is already in the configuration is refused with an error and the dialog stays open. The new server uses
    /// the default credentials; the configuration is saved and the status pane reloaded.
    /// </summary>
    public class AddServerManually : Form
    {
        /// <summary>
        /// The local repository offered for a new server
        /// </summary>
        private const string DefaultLocalRepository = @"C:\SMRepository";

        private Panel headerPanel;
        private Label addressLabel;
        protected TextBox addressTextBox;
        private Label repositoryLabel;
        protected TextBox repositoryTextBox;
        private Button okButton;
        private Button cancelButton;

        /// <summary>
        /// Initializes a new instance of the <see cref="AddServerManually"/> class.
        /// </summary>
        public AddServerManually()
        {
            InitializeComponent();
            Plugin.QuestionDialogServer.GetLayoutedHeader("Info").Parent = headerPanel;
        }

        private void InitializeComponent()
        {
            this.headerPanel = new Panel();
            this.addressLabel = new Label();
            this.addressTextBox = new TextBox();
            this.repositoryLabel = new Label();
            this.repositoryTextBox = new TextBox();
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.SuspendLayout();
            // 
            // headerPanel
            // 
            this.headerPanel.BackColor = Color.White;
            this.headerPanel.Bounds = new Rectangle(0, 0, 400, 60);
            this.headerPanel.Name = "headerPanel";
            // 
            // addressLabel, addressTextBox
            // 
            this.addressLabel.Bounds = new Rectangle(12, 78, 110, 20);
            this.addressLabel.Name = "addressLabel";
            this.addressLabel.Text = Plugin.StatusPaneStrings.GetString("ServersGridAddress", Plugin.Culture);
            this.addressTextBox.Bounds = new Rectangle(128, 75, 258, 20);
            this.addressTextBox.Name = "addressTextBox";
            // 
            // repositoryLabel, repositoryTextBox
            // 
            this.repositoryLabel.Bounds = new Rectangle(12, 108, 110, 20);
            this.repositoryLabel.Name = "repositoryLabel";
            this.repositoryLabel.Text = Plugin.StatusPaneStrings.GetString("ServersGridLocalRepository", Plugin.Culture);
            this.repositoryTextBox.Bounds = new Rectangle(128, 105, 258, 20);
            this.repositoryTextBox.Name = "repositoryTextBox";
            this.repositoryTextBox.Text = DefaultLocalRepository;
            // 
            // okButton, cancelButton
            // 
            this.okButton.Bounds = new Rectangle(230, 145, 75, 23);
            this.okButton.Name = "okButton";
            this.okButton.Text = ProductInfo.GetResourceString("OkText");
            this.okButton.Click += new EventHandler(this.Ok_Click);
            this.cancelButton.Bounds = new Rectangle(311, 145, 75, 23);
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Text = ProductInfo.GetResourceString("CancelText");
            // 
            // AddServerManually
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(400, 180);
            this.Controls.AddRange(new Control[] { this.headerPanel, this.addressLabel, this.addressTextBox, this.repositoryLabel, this.repositoryTextBox, this.okButton, this.cancelButton });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddServerManually";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = Plugin.ContextMenuStrings.GetString("AddServer", Plugin.Culture).TrimEnd('.');
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Adds the servers of the dialog to the configuration.
        /// </summary>
        /// <returns>false to keep the dialog open</returns>
        protected virtual bool AddServers(string address, string localRepository)
        {
            if (address.Length == 0)
            {
                ShowError("MsgBoxErrorNoServer");
                return false;
            }
            if (Plugin.SMConfigurationManager.ContainsServer(address))
            {
                ShowError("MsgBoxErrorExistingHost");
                return false;
            }
            Plugin.SMConfigurationManager.AddServer(address, localRepository);
            return true;
        }

        /// <summary>
        /// Shows an error text of LocalizedStrings
        /// </summary>
        protected static void ShowError(string key)
        {
            Plugin.QuestionDialogServer.ShowQuestionDialog("Error", Plugin.LocalizedStrings.GetString(key, Plugin.Culture), Plugin.LocalizedStrings.GetString("MsgBoxErrorCaption", Plugin.Culture));
        }

        private void Ok_Click(object sender, EventArgs e)
        {
            if (AddServers(this.addressTextBox.Text.Trim(), this.repositoryTextBox.Text.Trim()))
            {
                Plugin.SMConfigurationManager.Save();
                FrameworkManagers.StatusPaneManager.Load();

                DialogResult = DialogResult.OK;
                Close();
            }
        }
    }
}
