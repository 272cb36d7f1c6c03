/*
 * Shows the default credentials in a fixed-size dialog. The constructor fills the two text boxes.
 * OK passes both texts to the configuration manager, saves, reloads the status panes and closes
 * with OK. Cancel closes through the form's CancelButton and changes nothing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VideoOS.Administrator.Framework;

namespace VideoOS.Administrator.SoftwareManagerPlugin.Dialog
{
    /// <summary>
    /// Asks for the default credentials, the login of every server that uses them. OK stores them in the
    /// configuration (the password in memory only) and reloads the status pane; Cancel changes nothing.
    /// </summary>
    public class DefaultCredentials : Form
    {
        private Panel headerPanel;
        private Label userLabel;
        private TextBox userTextBox;
        private Label passwordLabel;
        private TextBox passwordTextBox;
        private Button okButton;
        private Button cancelButton;

        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultCredentials"/> class.
        /// </summary>
        /// <param name="user">The user shown first</param>
        /// <param name="password">The password shown first</param>
        /// <param name="domain">The domain of the user; shown as "DOMAIN\user"</param>
        public DefaultCredentials(string user, string password, string domain)
        {
            InitializeComponent();
            // This runs after InitializeComponent, because headerPanel exists only once that has
            // run.
            Plugin.QuestionDialogServer.GetLayoutedHeader("Info").Parent = headerPanel;

            this.userTextBox.Text = user;
            // For domain "CORP" and user "op" the box shows "CORP\op". A null, empty or whitespace
            // domain leaves it as "op".
            if (!string.IsNullOrWhiteSpace(domain))
            {
                this.userTextBox.Text = string.Format("{0}\\{1}", domain, user);
            }
            this.passwordTextBox.Text = password;
        }

        private void InitializeComponent()
        {
            this.headerPanel = new Panel();
            this.userLabel = new Label();
            this.userTextBox = new TextBox();
            this.passwordLabel = new Label();
            this.passwordTextBox = new TextBox();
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
            // userLabel, userTextBox
            // 
            this.userLabel.Bounds = new Rectangle(12, 78, 110, 20);
            this.userLabel.Name = "userLabel";
            this.userLabel.Text = Plugin.StatusPaneStrings.GetString("UserNameLabel", Plugin.Culture);
            this.userTextBox.Bounds = new Rectangle(128, 75, 258, 20);
            this.userTextBox.Name = "userTextBox";
            // 
            // passwordLabel, passwordTextBox
            // 
            this.passwordLabel.Bounds = new Rectangle(12, 108, 110, 20);
            this.passwordLabel.Name = "passwordLabel";
            this.passwordLabel.Text = Plugin.StatusPaneStrings.GetString("PasswordLabel", Plugin.Culture);
            this.passwordTextBox.Bounds = new Rectangle(128, 105, 258, 20);
            this.passwordTextBox.Name = "passwordTextBox";
            this.passwordTextBox.UseSystemPasswordChar = true;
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
            // DefaultCredentials
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(400, 180);
            this.Controls.AddRange(new Control[] { this.headerPanel, this.userLabel, this.userTextBox, this.passwordLabel, this.passwordTextBox, this.okButton, this.cancelButton });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DefaultCredentials";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = Plugin.LocalizedStrings.GetString("DefaultCredentials", Plugin.Culture);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Stores the credentials (user as "DOMAIN\user" or "user") and saves the configuration
        /// </summary>
        private void Ok_Click(object sender, EventArgs e)
        {
            // The user text is passed whole, with any domain prefix the box holds.
            Plugin.SMConfigurationManager.ChangeDefaultCredentials(this.userTextBox.Text, this.passwordTextBox.Text);
            Plugin.SMConfigurationManager.Save();
            FrameworkManagers.StatusPaneManager.Load();

            // Marks the dialog as confirmed, so the caller's ShowDialog returns OK.
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
