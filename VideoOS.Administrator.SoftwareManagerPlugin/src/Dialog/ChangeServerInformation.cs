using System;
using System.Windows.Forms;
using VideoOS.Administrator.Framework;
using VideoOS.Administrator.SoftwareManagerPlugin.OEM.Localized;

namespace VideoOS.Administrator.SoftwareManagerPlugin.Dialog
{
    /// <summary>
    /// Edits one server's software library path and login. The checkboxes can copy the path, the
    /// login, or both to every server.
    /// </summary>
    public class ChangeServerInformation : Form
    {
        private System.ComponentModel.IContainer components;
        private Button okButton;
        private Button cancelButton;
        private Panel headerPanel;
        private TextBox userTextBox;
        private TextBox passwordTextBox;
        private CheckBox useDefaultCredentialsCheckBox;
        private Label passwordLabel;
        private CheckBox applyCredentialsCheckBox;
        private Label userLabel;
        private GroupBox serverGroupBox;
        private CheckBox applyLibraryCheckBox;
        private Label repositoryLabel;
        private TextBox repositoryTextBox;
        private Label serverLabel;
        private TextBox serverTextBox;
        private GroupBox credentialsGroupBox;

        /// <summary>
        /// Header built by QuestionDialogServer and parented to headerPanel, so it is laid out and
        /// disposed along with the form's controls.
        /// </summary>
        private Control _header;
        /// <summary>
        /// Host key passed to ChangeHostInformation. Only the parameterized constructor sets it.
        /// </summary>
        private Guid _hostGuid;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChangeServerInformation));
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.headerPanel = new System.Windows.Forms.Panel();
            this.userTextBox = new System.Windows.Forms.TextBox();
            this.passwordTextBox = new System.Windows.Forms.TextBox();
            this.useDefaultCredentialsCheckBox = new System.Windows.Forms.CheckBox();
            this.passwordLabel = new System.Windows.Forms.Label();
            this.applyCredentialsCheckBox = new System.Windows.Forms.CheckBox();
            this.userLabel = new System.Windows.Forms.Label();
            this.serverGroupBox = new System.Windows.Forms.GroupBox();
            this.applyLibraryCheckBox = new System.Windows.Forms.CheckBox();
            this.repositoryLabel = new System.Windows.Forms.Label();
            this.repositoryTextBox = new System.Windows.Forms.TextBox();
            this.serverLabel = new System.Windows.Forms.Label();
            this.serverTextBox = new System.Windows.Forms.TextBox();
            this.credentialsGroupBox = new System.Windows.Forms.GroupBox();
            this.serverGroupBox.SuspendLayout();
            this.credentialsGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.Ok_Click);
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.Cancel_Click);
            // 
            // headerPanel
            // 
            this.headerPanel.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.headerPanel, "headerPanel");
            this.headerPanel.Name = "headerPanel";
            // 
            // userTextBox
            // 
            resources.ApplyResources(this.userTextBox, "userTextBox");
            this.userTextBox.Name = "userTextBox";
            this.userTextBox.MouseClick += new System.Windows.Forms.MouseEventHandler(this.userTextBox_MouseClick);
            // 
            // passwordTextBox
            // 
            resources.ApplyResources(this.passwordTextBox, "passwordTextBox");
            this.passwordTextBox.Name = "passwordTextBox";
            // 
            // useDefaultCredentialsCheckBox
            // 
            resources.ApplyResources(this.useDefaultCredentialsCheckBox, "useDefaultCredentialsCheckBox");
            this.useDefaultCredentialsCheckBox.Name = "useDefaultCredentialsCheckBox";
            this.useDefaultCredentialsCheckBox.UseVisualStyleBackColor = true;
            this.useDefaultCredentialsCheckBox.CheckedChanged += new System.EventHandler(this.checkBoxCurrentUser_CheckedChanged);
            // 
            // passwordLabel
            // 
            resources.ApplyResources(this.passwordLabel, "passwordLabel");
            this.passwordLabel.Name = "passwordLabel";
            // 
            // applyCredentialsCheckBox
            // 
            resources.ApplyResources(this.applyCredentialsCheckBox, "applyCredentialsCheckBox");
            this.applyCredentialsCheckBox.Name = "applyCredentialsCheckBox";
            this.applyCredentialsCheckBox.UseVisualStyleBackColor = true;
            // 
            // userLabel
            // 
            resources.ApplyResources(this.userLabel, "userLabel");
            this.userLabel.Name = "userLabel";
            // 
            // serverGroupBox
            // 
            this.serverGroupBox.Controls.Add(this.applyLibraryCheckBox);
            this.serverGroupBox.Controls.Add(this.repositoryLabel);
            this.serverGroupBox.Controls.Add(this.repositoryTextBox);
            this.serverGroupBox.Controls.Add(this.serverLabel);
            this.serverGroupBox.Controls.Add(this.serverTextBox);
            resources.ApplyResources(this.serverGroupBox, "serverGroupBox");
            this.serverGroupBox.Name = "serverGroupBox";
            this.serverGroupBox.TabStop = false;
            // 
            // applyLibraryCheckBox
            // 
            resources.ApplyResources(this.applyLibraryCheckBox, "applyLibraryCheckBox");
            this.applyLibraryCheckBox.Name = "applyLibraryCheckBox";
            this.applyLibraryCheckBox.UseVisualStyleBackColor = true;
            // 
            // repositoryLabel
            // 
            resources.ApplyResources(this.repositoryLabel, "repositoryLabel");
            this.repositoryLabel.Name = "repositoryLabel";
            // 
            // repositoryTextBox
            // 
            resources.ApplyResources(this.repositoryTextBox, "repositoryTextBox");
            this.repositoryTextBox.Name = "repositoryTextBox";
            // 
            // serverLabel
            // 
            resources.ApplyResources(this.serverLabel, "serverLabel");
            this.serverLabel.Name = "serverLabel";
            // 
            // serverTextBox
            // 
            resources.ApplyResources(this.serverTextBox, "serverTextBox");
            this.serverTextBox.Name = "serverTextBox";
            // 
            // credentialsGroupBox
            // 
            this.credentialsGroupBox.Controls.Add(this.userTextBox);
            this.credentialsGroupBox.Controls.Add(this.passwordTextBox);
            this.credentialsGroupBox.Controls.Add(this.userLabel);
            this.credentialsGroupBox.Controls.Add(this.useDefaultCredentialsCheckBox);
            this.credentialsGroupBox.Controls.Add(this.applyCredentialsCheckBox);
            this.credentialsGroupBox.Controls.Add(this.passwordLabel);
            resources.ApplyResources(this.credentialsGroupBox, "credentialsGroupBox");
            this.credentialsGroupBox.Name = "credentialsGroupBox";
            this.credentialsGroupBox.TabStop = false;
            // 
            // ChangeServerInformation
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.cancelButton;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.credentialsGroupBox);
            this.Controls.Add(this.serverGroupBox);
            this.Controls.Add(this.headerPanel);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChangeServerInformation";
            this.serverGroupBox.ResumeLayout(false);
            this.serverGroupBox.PerformLayout();
            this.credentialsGroupBox.ResumeLayout(false);
            this.credentialsGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }
        #region Constructors

        /// <summary>
        /// Builds the layout and header only. No host or field values are set.
        /// </summary>
        public ChangeServerInformation()
        {
            Initialize();
        }

        /// <summary>
        /// Takes the stored host values and shows them for editing. The domain is folded into the
        /// user text, not kept separately.
        /// </summary>
        public ChangeServerInformation(Guid hostGuid, string hostName, string localRepository, string username, string password, string domain, bool defaultCredentials)
        {
            
            Initialize();
            _hostGuid = hostGuid;

            this.serverTextBox.Text = hostName;
            // The host name is shown but cannot be edited. The host is identified by _hostGuid,
            // yet this text is still passed to ChangeHostInformation.
            this.serverTextBox.Enabled = false;

            this.repositoryTextBox.Text = localRepository;

            // Checked is set before the texts. When defaultCredentials is true, the handler
            // already runs here.
            this.useDefaultCredentialsCheckBox.Checked = defaultCredentials;
            // This plain user name stands only when the domain is null, empty or whitespace.
            this.userTextBox.Text = username;
            if (!string.IsNullOrWhiteSpace(domain))
            {
                // For example, domain "CORP" and username "admin" give "CORP\admin".
                // ChangeHostInformation later receives that combined text as the user.
                this.userTextBox.Text = string.Format("{0}\\{1}", domain, username);
            }
            this.passwordTextBox.Text = password;

            // Setting Checked raises CheckedChanged only when the value changes. When
            // defaultCredentials is false no event fires, so the handler is called directly to set
            // the enabled state.
            checkBoxCurrentUser_CheckedChanged(this.useDefaultCredentialsCheckBox, new EventArgs());

        }

        private void Initialize()
        {
            // The header can be attached only after InitializeComponent, because headerPanel does
            // not exist before then.
            InitializeComponent();
            // Set up the popup header
            _header = Plugin.QuestionDialogServer.GetLayoutedHeader("Info");
            _header.Parent = headerPanel;
        }

        #endregion



        #region Button events

        /// <summary>
        /// User clicked Cancel button
        /// </summary>
        /// <param name="sender"></param>
        private void Cancel_Click(object sender, EventArgs e)
        {
            // cancelButton's DialogResult already closes a modal dialog. Close also covers a form
            // shown without ShowDialog.
            Close();
        }

        /// <summary>
        /// Save configuration data and ask config manager to perform requested task
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Ok_Click(object sender, EventArgs e)
        {
            // This host is changed first, then any apply-to-all options, so the all-host values
            // end up on this host too. Save runs once after every change, and
            // StatusPaneManager.Load only after Save.
            Plugin.SMConfigurationManager.ChangeHostInformation(_hostGuid, this.serverTextBox.Text, this.repositoryTextBox.Text, this.userTextBox.Text, this.passwordTextBox.Text, this.useDefaultCredentialsCheckBox.Checked);
            // The same repository text from this form is written to every host.
            if (this.applyLibraryCheckBox.Checked)
            {
                Plugin.SMConfigurationManager.ChangeAllHostRepositories(this.repositoryTextBox.Text);
            }
            if (this.applyCredentialsCheckBox.Checked)
            {
                // The user and password text are passed even when default credentials are chosen.
                Plugin.SMConfigurationManager.ChangeAllHostCredentials(this.userTextBox.Text, this.passwordTextBox.Text, this.useDefaultCredentialsCheckBox.Checked);
            }
            Plugin.SMConfigurationManager.Save();
            // Reloaded after Save so the pane shows the saved values.
            FrameworkManagers.StatusPaneManager.Load();

            // okButton has no DialogResult, so the form closes here.
            Close();
        }

        #endregion

        /// <summary>
        /// Hooked to userTextBox.MouseClick in InitializeComponent.
        /// </summary>
        private void userTextBox_MouseClick(object sender, MouseEventArgs e)
        {
            // Select the whole text
            userTextBox.SelectionStart = 0;
            // A click selects the whole user text, so typing replaces it, including any "domain\"
            // prefix.
            userTextBox.SelectionLength = userTextBox.Text.Length;
        }

        /// <summary>
        /// Hooked to CheckedChanged and also called directly by the constructor. It reads the
        /// checkbox state, not the sender, so either caller gets the same result.
        /// </summary>
        private void checkBoxCurrentUser_CheckedChanged(object sender, System.EventArgs e)
        {
            // While default credentials are chosen, both boxes are disabled but keep their text.
            this.userTextBox.Enabled = !this.useDefaultCredentialsCheckBox.Checked;
            this.passwordTextBox.Enabled = !this.useDefaultCredentialsCheckBox.Checked;
        }


    }
}
