namespace VideoOS.Administrator.Framework.QuestionDialogs
{
    partial class QuestionDialogForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QuestionDialogForm));
            this.BoxCaption = new System.Windows.Forms.GroupBox();
            this.ContentPanel = new System.Windows.Forms.Panel();
            this.ContentLabel = new System.Windows.Forms.Label();
            this.ShowInfo = new System.Windows.Forms.CheckBox();
            this.CenterIcon = new System.Windows.Forms.PictureBox();
            this.TopPanel = new System.Windows.Forms.Panel();
            this.HeaderCenterIcon = new System.Windows.Forms.PictureBox();
            this.HeaderRightIcon = new System.Windows.Forms.PictureBox();
            this.HeaderLeftIcon = new System.Windows.Forms.PictureBox();
            this.BoxCaption.SuspendLayout();
            this.ContentPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CenterIcon)).BeginInit();
            this.TopPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.HeaderCenterIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.HeaderRightIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.HeaderLeftIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // BoxCaption
            // 
            resources.ApplyResources(this.BoxCaption, "BoxCaption");
            this.BoxCaption.Controls.Add(this.ContentPanel);
            this.BoxCaption.Controls.Add(this.ShowInfo);
            this.BoxCaption.Controls.Add(this.CenterIcon);
            this.BoxCaption.Name = "BoxCaption";
            this.BoxCaption.TabStop = false;
            // 
            // ContentPanel
            // 
            resources.ApplyResources(this.ContentPanel, "ContentPanel");
            this.ContentPanel.Controls.Add(this.ContentLabel);
            this.ContentPanel.Name = "ContentPanel";
            // 
            // ContentLabel
            // 
            resources.ApplyResources(this.ContentLabel, "ContentLabel");
            this.ContentLabel.Name = "ContentLabel";
            // 
            // ShowInfo
            // 
            resources.ApplyResources(this.ShowInfo, "ShowInfo");
            this.ShowInfo.Name = "ShowInfo";
            this.ShowInfo.UseVisualStyleBackColor = true;
            // 
            // CenterIcon
            // 
            resources.ApplyResources(this.CenterIcon, "CenterIcon");
            this.CenterIcon.Name = "CenterIcon";
            this.CenterIcon.TabStop = false;
            // 
            // TopPanel
            // 
            resources.ApplyResources(this.TopPanel, "TopPanel");
            this.TopPanel.BackColor = System.Drawing.Color.White;
            this.TopPanel.Controls.Add(this.HeaderCenterIcon);
            this.TopPanel.Controls.Add(this.HeaderRightIcon);
            this.TopPanel.Controls.Add(this.HeaderLeftIcon);
            this.TopPanel.Cursor = System.Windows.Forms.Cursors.Default;
            this.TopPanel.Name = "TopPanel";
            // 
            // HeaderCenterIcon
            // 
            this.HeaderCenterIcon.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.HeaderCenterIcon, "HeaderCenterIcon");
            this.HeaderCenterIcon.Name = "HeaderCenterIcon";
            this.HeaderCenterIcon.TabStop = false;
            // 
            // HeaderRightIcon
            // 
            resources.ApplyResources(this.HeaderRightIcon, "HeaderRightIcon");
            this.HeaderRightIcon.Name = "HeaderRightIcon";
            this.HeaderRightIcon.TabStop = false;
            // 
            // HeaderLeftIcon
            // 
            this.HeaderLeftIcon.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.HeaderLeftIcon, "HeaderLeftIcon");
            this.HeaderLeftIcon.Name = "HeaderLeftIcon";
            this.HeaderLeftIcon.TabStop = false;
            // 
            // QuestionDialogForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.TopPanel);
            this.Controls.Add(this.BoxCaption);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "QuestionDialogForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.QuestionDialogForm_Load);
            this.Shown += new System.EventHandler(this.QuestionDialogForm_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.QuestionDialogForm_FormClosing);
            this.BoxCaption.ResumeLayout(false);
            this.BoxCaption.PerformLayout();
            this.ContentPanel.ResumeLayout(false);
            this.ContentPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CenterIcon)).EndInit();
            this.TopPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.HeaderCenterIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.HeaderRightIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.HeaderLeftIcon)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox BoxCaption;
        private System.Windows.Forms.CheckBox ShowInfo;
        private System.Windows.Forms.PictureBox CenterIcon;
        private System.Windows.Forms.Panel ContentPanel;
        private System.Windows.Forms.Label ContentLabel;
        private System.Windows.Forms.Panel TopPanel;
        private System.Windows.Forms.PictureBox HeaderLeftIcon;
        private System.Windows.Forms.PictureBox HeaderRightIcon;
        private System.Windows.Forms.PictureBox HeaderCenterIcon;
    }
}
