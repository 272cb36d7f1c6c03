namespace VideoOS.Administrator.SoftwareManagerPlugin.StatusPanes
{
	partial class SoftwareManagerStatusPaneControl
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SoftwareManagerStatusPaneControl));
			this.TopWelcomePanel = new System.Windows.Forms.Panel();
			this.PageHeader = new System.Windows.Forms.Label();
			this.TopBorderPanel = new System.Windows.Forms.Panel();
			this.PanelTopRight = new System.Windows.Forms.PictureBox();
			this.PanelTopCenter = new System.Windows.Forms.PictureBox();
			this.PanelTopLeft = new System.Windows.Forms.PictureBox();
			this.BottomBorderPanel = new System.Windows.Forms.Panel();
			this.PanelBottomRight = new System.Windows.Forms.PictureBox();
			this.PanelBottomCenter = new System.Windows.Forms.PictureBox();
			this.PanelBottomLeft = new System.Windows.Forms.PictureBox();
			this.PanelLeftCenter = new System.Windows.Forms.PictureBox();
			this.PanelRightCenter = new System.Windows.Forms.PictureBox();
			this.introText = new System.Windows.Forms.TextBox();
			this.richTextBoxIntro = new System.Windows.Forms.RichTextBox();
			this.TopWelcomePanel.SuspendLayout();
			this.TopBorderPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.PanelTopRight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PanelTopCenter)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PanelTopLeft)).BeginInit();
			this.BottomBorderPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.PanelBottomRight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PanelBottomCenter)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PanelBottomLeft)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PanelLeftCenter)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PanelRightCenter)).BeginInit();
			this.SuspendLayout();
			// 
			// TopWelcomePanel
			// 
			this.TopWelcomePanel.BackColor = System.Drawing.Color.White;
			this.TopWelcomePanel.Controls.Add(this.PageHeader);
			resources.ApplyResources(this.TopWelcomePanel, "TopWelcomePanel");
			this.TopWelcomePanel.Name = "TopWelcomePanel";
			// 
			// PageHeader
			// 
			resources.ApplyResources(this.PageHeader, "PageHeader");
			this.PageHeader.Name = "PageHeader";
			// 
			// TopBorderPanel
			// 
			this.TopBorderPanel.Controls.Add(this.PanelTopRight);
			this.TopBorderPanel.Controls.Add(this.PanelTopCenter);
			this.TopBorderPanel.Controls.Add(this.PanelTopLeft);
			resources.ApplyResources(this.TopBorderPanel, "TopBorderPanel");
			this.TopBorderPanel.Name = "TopBorderPanel";
			// 
			// PanelTopRight
			// 
			resources.ApplyResources(this.PanelTopRight, "PanelTopRight");
			this.PanelTopRight.Name = "PanelTopRight";
			this.PanelTopRight.TabStop = false;
			// 
			// PanelTopCenter
			// 
			resources.ApplyResources(this.PanelTopCenter, "PanelTopCenter");
			this.PanelTopCenter.Name = "PanelTopCenter";
			this.PanelTopCenter.TabStop = false;
			// 
			// PanelTopLeft
			// 
			resources.ApplyResources(this.PanelTopLeft, "PanelTopLeft");
			this.PanelTopLeft.Name = "PanelTopLeft";
			this.PanelTopLeft.TabStop = false;
			// 
			// BottomBorderPanel
			// 
			this.BottomBorderPanel.Controls.Add(this.PanelBottomRight);
			this.BottomBorderPanel.Controls.Add(this.PanelBottomCenter);
			this.BottomBorderPanel.Controls.Add(this.PanelBottomLeft);
			resources.ApplyResources(this.BottomBorderPanel, "BottomBorderPanel");
			this.BottomBorderPanel.Name = "BottomBorderPanel";
			// 
			// PanelBottomRight
			// 
			resources.ApplyResources(this.PanelBottomRight, "PanelBottomRight");
			this.PanelBottomRight.Name = "PanelBottomRight";
			this.PanelBottomRight.TabStop = false;
			// 
			// PanelBottomCenter
			// 
			resources.ApplyResources(this.PanelBottomCenter, "PanelBottomCenter");
			this.PanelBottomCenter.Name = "PanelBottomCenter";
			this.PanelBottomCenter.TabStop = false;
			// 
			// PanelBottomLeft
			// 
			resources.ApplyResources(this.PanelBottomLeft, "PanelBottomLeft");
			this.PanelBottomLeft.Name = "PanelBottomLeft";
			this.PanelBottomLeft.TabStop = false;
			// 
			// PanelLeftCenter
			// 
			resources.ApplyResources(this.PanelLeftCenter, "PanelLeftCenter");
			this.PanelLeftCenter.Name = "PanelLeftCenter";
			this.PanelLeftCenter.TabStop = false;
			// 
			// PanelRightCenter
			// 
			resources.ApplyResources(this.PanelRightCenter, "PanelRightCenter");
			this.PanelRightCenter.Name = "PanelRightCenter";
			this.PanelRightCenter.TabStop = false;
			// 
			// introText
			// 
			this.introText.BackColor = System.Drawing.Color.White;
			this.introText.BorderStyle = System.Windows.Forms.BorderStyle.None;
			resources.ApplyResources(this.introText, "introText");
			this.introText.Name = "introText";
			this.introText.ReadOnly = true;
			// 
			// richTextBoxIntro
			// 
			resources.ApplyResources(this.richTextBoxIntro, "richTextBoxIntro");
			this.richTextBoxIntro.BackColor = System.Drawing.Color.White;
			this.richTextBoxIntro.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.richTextBoxIntro.ForeColor = System.Drawing.Color.Black;
			this.richTextBoxIntro.Name = "richTextBoxIntro";
			this.richTextBoxIntro.TabStop = false;
			this.richTextBoxIntro.Text = VideoOS.Administrator.SoftwareManagerPlugin.OEM.Localized.StatusPaneStrings.LogsGridHeaderBrowsePath;
			this.richTextBoxIntro.Click += new System.EventHandler(this.richTextBoxIntro_Click);
			// 
			// SoftwareManagerStatusPaneControl
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.richTextBoxIntro);
			this.Controls.Add(this.introText);
			this.Controls.Add(this.PanelRightCenter);
			this.Controls.Add(this.PanelLeftCenter);
			this.Controls.Add(this.BottomBorderPanel);
			this.Controls.Add(this.TopBorderPanel);
			this.Controls.Add(this.TopWelcomePanel);
			this.Name = "SoftwareManagerStatusPaneControl";
			resources.ApplyResources(this, "$this");
			this.Load += new System.EventHandler(this.SoftwareManagerStatusPaneControl_Load);
			this.Click += new System.EventHandler(this.SoftwareManagerStatusPaneControl_Click);
			this.Resize += new System.EventHandler(this.SoftwareManagerStatusPaneControl_Resize);
			this.TopWelcomePanel.ResumeLayout(false);
			this.TopWelcomePanel.PerformLayout();
			this.TopBorderPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.PanelTopRight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PanelTopCenter)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PanelTopLeft)).EndInit();
			this.BottomBorderPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.PanelBottomRight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PanelBottomCenter)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PanelBottomLeft)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PanelLeftCenter)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PanelRightCenter)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Panel TopWelcomePanel;
		private System.Windows.Forms.Panel TopBorderPanel;
		private System.Windows.Forms.PictureBox PanelTopRight;
		private System.Windows.Forms.PictureBox PanelTopCenter;
		private System.Windows.Forms.PictureBox PanelTopLeft;
		private System.Windows.Forms.Panel BottomBorderPanel;
		private System.Windows.Forms.PictureBox PanelBottomRight;
		private System.Windows.Forms.PictureBox PanelBottomCenter;
		private System.Windows.Forms.PictureBox PanelBottomLeft;
		private System.Windows.Forms.PictureBox PanelLeftCenter;
		private System.Windows.Forms.PictureBox PanelRightCenter;
		public System.Windows.Forms.Label PageHeader;
		public System.Windows.Forms.TextBox introText;
		public System.Windows.Forms.RichTextBox richTextBoxIntro;
	}
}
