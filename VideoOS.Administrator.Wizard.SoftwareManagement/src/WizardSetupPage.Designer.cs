namespace VideoOS.Administrator.Wizard.SoftwareManagement
{
    partial class WizardSetupPage
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizardSetupPage));
            this.deleteUninstallPackageCheckBox = new System.Windows.Forms.CheckBox();
            this.operationModeGroupBox = new System.Windows.Forms.GroupBox();
            this.operationModeSequentialRadioButton = new System.Windows.Forms.RadioButton();
            this.operationModeParallelRadioButton = new System.Windows.Forms.RadioButton();
            this.uploadPakcagesLabel = new System.Windows.Forms.Label();
            this.uploadPackagesCheckedListBox = new System.Windows.Forms.CheckedListBox();
            this.installPackageLabel = new System.Windows.Forms.Label();
            this.installPackagesComboBox = new System.Windows.Forms.ComboBox();
            this.uninstallPackageLabel = new System.Windows.Forms.Label();
            this.uninstallPackagesComboBox = new System.Windows.Forms.ComboBox();
            this.operationModeGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // deleteUninstallPackageCheckBox
            // 
            resources.ApplyResources(this.deleteUninstallPackageCheckBox, "deleteUninstallPackageCheckBox");
            this.deleteUninstallPackageCheckBox.Name = "deleteUninstallPackageCheckBox";
            this.deleteUninstallPackageCheckBox.UseVisualStyleBackColor = true;
            this.deleteUninstallPackageCheckBox.CheckedChanged += new System.EventHandler(this._deleteUninstallPackageCheckBox_CheckedChanged);
            // 
            // operationModeGroupBox
            // 
            this.operationModeGroupBox.Controls.Add(this.operationModeSequentialRadioButton);
            this.operationModeGroupBox.Controls.Add(this.operationModeParallelRadioButton);
            resources.ApplyResources(this.operationModeGroupBox, "operationModeGroupBox");
            this.operationModeGroupBox.Name = "operationModeGroupBox";
            this.operationModeGroupBox.TabStop = false;
            // 
            // operationModeSequentialRadioButton
            // 
            resources.ApplyResources(this.operationModeSequentialRadioButton, "operationModeSequentialRadioButton");
            this.operationModeSequentialRadioButton.Name = "operationModeSequentialRadioButton";
            this.operationModeSequentialRadioButton.TabStop = true;
            this.operationModeSequentialRadioButton.UseVisualStyleBackColor = true;
            // 
            // operationModeParallelRadioButton
            // 
            resources.ApplyResources(this.operationModeParallelRadioButton, "operationModeParallelRadioButton");
            this.operationModeParallelRadioButton.Name = "operationModeParallelRadioButton";
            this.operationModeParallelRadioButton.TabStop = true;
            this.operationModeParallelRadioButton.UseVisualStyleBackColor = true;
            this.operationModeParallelRadioButton.CheckedChanged += new System.EventHandler(this.parallelRadioButton_CheckedChanged);
            // 
            // uploadPakcagesLabel
            // 
            resources.ApplyResources(this.uploadPakcagesLabel, "uploadPakcagesLabel");
            this.uploadPakcagesLabel.Name = "uploadPakcagesLabel";
            // 
            // uploadPackagesCheckedListBox
            // 
            this.uploadPackagesCheckedListBox.CheckOnClick = true;
            this.uploadPackagesCheckedListBox.FormattingEnabled = true;
            resources.ApplyResources(this.uploadPackagesCheckedListBox, "uploadPackagesCheckedListBox");
            this.uploadPackagesCheckedListBox.Name = "uploadPackagesCheckedListBox";
            this.uploadPackagesCheckedListBox.Sorted = true;
            this.uploadPackagesCheckedListBox.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.uploadPackagesCheckedListBox_ItemCheck);
            // 
            // installPackageLabel
            // 
            resources.ApplyResources(this.installPackageLabel, "installPackageLabel");
            this.installPackageLabel.Name = "installPackageLabel";
            // 
            // installPackagesComboBox
            // 
            this.installPackagesComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.installPackagesComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.installPackagesComboBox, "installPackagesComboBox");
            this.installPackagesComboBox.Name = "installPackagesComboBox";
            this.installPackagesComboBox.Sorted = true;
            this.installPackagesComboBox.SelectedIndexChanged += new System.EventHandler(this.installPackageComboBox_SelectedIndexChanged);
            // 
            // uninstallPackageLabel
            // 
            resources.ApplyResources(this.uninstallPackageLabel, "uninstallPackageLabel");
            this.uninstallPackageLabel.Name = "uninstallPackageLabel";
            // 
            // uninstallPackagesComboBox
            // 
            this.uninstallPackagesComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.uninstallPackagesComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.uninstallPackagesComboBox, "uninstallPackagesComboBox");
            this.uninstallPackagesComboBox.Name = "uninstallPackagesComboBox";
            this.uninstallPackagesComboBox.Sorted = true;
            this.uninstallPackagesComboBox.SelectedIndexChanged += new System.EventHandler(this.uninstallPackagesComboBox_SelectedIndexChanged);
            // 
            // WizardSetupPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.operationModeGroupBox);
            this.Controls.Add(this.deleteUninstallPackageCheckBox);
            this.Controls.Add(this.installPackagesComboBox);
            this.Controls.Add(this.installPackageLabel);
            this.Controls.Add(this.uploadPakcagesLabel);
            this.Controls.Add(this.uploadPackagesCheckedListBox);
            this.Controls.Add(this.uninstallPackageLabel);
            this.Controls.Add(this.uninstallPackagesComboBox);
            this.Name = "WizardSetupPage";
            resources.ApplyResources(this, "$this");
            this.operationModeGroupBox.ResumeLayout(false);
            this.operationModeGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ComboBox uninstallPackagesComboBox;
        private System.Windows.Forms.Label uninstallPackageLabel;
        private System.Windows.Forms.Label installPackageLabel;
        private System.Windows.Forms.ComboBox installPackagesComboBox;
        private System.Windows.Forms.GroupBox operationModeGroupBox;
        private System.Windows.Forms.Label uploadPakcagesLabel;
        private System.Windows.Forms.CheckedListBox uploadPackagesCheckedListBox;
        private System.Windows.Forms.RadioButton operationModeSequentialRadioButton;
        private System.Windows.Forms.RadioButton operationModeParallelRadioButton;
        private System.Windows.Forms.CheckBox deleteUninstallPackageCheckBox;
    }
}
