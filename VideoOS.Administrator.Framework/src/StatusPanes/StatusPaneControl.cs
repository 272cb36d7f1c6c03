/*
 * A WinForms user control that frames a host's settings view with a header strip of three images
 * and Apply and Discard buttons. Hosts place their controls into the panel that StatusPaneContent
 * returns and call SetContentDirty to enable the buttons when edits are pending. Both buttons run
 * their work between ConfigurationManager.BeginWrite and EndWrite. Apply saves through the status
 * pane manager and, unless the save is cancelled, announces the change and reloads. Discard
 * reloads and clears the dirty flag.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using VideoOS.Administrator.Configuration;


namespace VideoOS.Administrator.Framework.StatusPanes
{
	/// <summary>
	/// This is the base class for Standard StatusPane control.
	/// </summary>
	public class StatusPaneControl : UserControl
	{
		private System.ComponentModel.IContainer components;
		private Panel HeaderPanel;
		private Button ApplyButton;
		private Button DiscardButton;
		private Panel ContentPanel;
		private PictureBox TopLeftIcon;
		private PictureBox TopRightIcon;
		private PictureBox TopCenterIcon;
		private Label SettingsChangesLabel;
		/// <summary>
		/// Internal, so types in the same assembly can reach it; it sits inside ContentPanel.
		/// </summary>
		internal Panel IdentificationPanel;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StatusPaneControl));
			this.HeaderPanel = new System.Windows.Forms.Panel();
			this.TopCenterIcon = new System.Windows.Forms.PictureBox();
			this.TopRightIcon = new System.Windows.Forms.PictureBox();
			this.TopLeftIcon = new System.Windows.Forms.PictureBox();
			this.ApplyButton = new System.Windows.Forms.Button();
			this.DiscardButton = new System.Windows.Forms.Button();
			this.ContentPanel = new System.Windows.Forms.Panel();
			this.IdentificationPanel = new System.Windows.Forms.Panel();
			this.SettingsChangesLabel = new System.Windows.Forms.Label();
			this.HeaderPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.TopCenterIcon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.TopRightIcon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.TopLeftIcon)).BeginInit();
			this.ContentPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// HeaderPanel
			// 
			this.HeaderPanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(41)), ((System.Byte)(72)), ((System.Byte)(101)));
			resources.ApplyResources(this.HeaderPanel, "HeaderPanel");
			this.HeaderPanel.Controls.Add(this.TopCenterIcon);
			this.HeaderPanel.Controls.Add(this.TopRightIcon);
			this.HeaderPanel.Controls.Add(this.TopLeftIcon);
			this.HeaderPanel.Name = "HeaderPanel";
			this.HeaderPanel.Resize += new System.EventHandler(this.HeaderPanel_Resize);
			// 
			// TopCenterIcon
			// 
			resources.ApplyResources(this.TopCenterIcon, "TopCenterIcon");
			this.TopCenterIcon.Name = "TopCenterIcon";
			this.TopCenterIcon.TabStop = false;
			// 
			// TopRightIcon
			// 
			resources.ApplyResources(this.TopRightIcon, "TopRightIcon");
			this.TopRightIcon.Name = "TopRightIcon";
			this.TopRightIcon.TabStop = false;
			// 
			// TopLeftIcon
			// 
			resources.ApplyResources(this.TopLeftIcon, "TopLeftIcon");
			this.TopLeftIcon.Name = "TopLeftIcon";
			this.TopLeftIcon.TabStop = false;
			// 
			// ApplyButton
			// 
			resources.ApplyResources(this.ApplyButton, "ApplyButton");
			this.ApplyButton.Name = "ApplyButton";
			this.ApplyButton.UseVisualStyleBackColor = true;
			this.ApplyButton.Click += new System.EventHandler(this.SaveButton_Click);
			// 
			// DiscardButton
			// 
			resources.ApplyResources(this.DiscardButton, "DiscardButton");
			this.DiscardButton.Name = "DiscardButton";
			this.DiscardButton.UseVisualStyleBackColor = true;
			this.DiscardButton.Click += new System.EventHandler(this.CancelButton_Click);
			// 
			// ContentPanel
			// 
			resources.ApplyResources(this.ContentPanel, "ContentPanel");
			this.ContentPanel.Controls.Add(this.IdentificationPanel);
			this.ContentPanel.Name = "ContentPanel";
			// 
			// IdentificationPanel
			// 
			resources.ApplyResources(this.IdentificationPanel, "IdentificationPanel");
			this.IdentificationPanel.Name = "IdentificationPanel";
			// 
			// SettingsChangesLabel
			// 
			resources.ApplyResources(this.SettingsChangesLabel, "SettingsChangesLabel");
			this.SettingsChangesLabel.Name = "SettingsChangesLabel";
			// 
			// StatusPaneControl
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.SettingsChangesLabel);
			this.Controls.Add(this.ApplyButton);
			this.Controls.Add(this.ContentPanel);
			this.Controls.Add(this.DiscardButton);
			this.Controls.Add(this.HeaderPanel);
			this.Name = "StatusPaneControl";
			resources.ApplyResources(this, "$this");
			this.Load += new System.EventHandler(this.StatusPaneControl_Load);
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.StatusPaneControl_HelpRequested);
			this.HeaderPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.TopCenterIcon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.TopRightIcon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.TopLeftIcon)).EndInit();
			this.ContentPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Constructor.
		/// </summary>
		public StatusPaneControl()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Returns the panel to by used by the content control
		/// </summary>
		public Control StatusPaneContent
		{
			// Returns ContentPanel itself, so added controls land below the header and beside
			// IdentificationPanel.
			get { return ContentPanel; }
		}

		/// <summary>
		/// Enables or disables the "Apply" and "Discard" buttons 
		/// </summary>
		/// <param name="Dirty">If false the "Apply" and "Discard" buttons will be diabled otherwise it will be enabled</param>
		public void SetContentDirty(bool Dirty)
		{
			// Both buttons share one enabled state and cannot be toggled separately here.
			ApplyButton.Enabled = Dirty;
			DiscardButton.Enabled = Dirty;
		}

		/// <summary>
		/// Hide or show the "Apply" and "Discard" buttons. By default the buttons are shown and you need
		/// to use this method if you want to hide the buttons
		/// </summary>
		/// <param name="Hide"></param>
		public void HideApplyAndDiscardButtons(bool Hide)
		{
			// Only Visible changes, so the Enabled state from SetContentDirty is kept while the
			// buttons are hidden.
			if (Hide)
			{
				// No visible buttons
				ApplyButton.Visible = false;
				DiscardButton.Visible = false;
				SettingsChangesLabel.Visible = false;
			}
			else
			{
				ApplyButton.Visible = true;
				DiscardButton.Visible = true;
				SettingsChangesLabel.Visible = true;
			}
		}

		/// <summary>
		/// Load the main logo art work.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void StatusPaneControl_Load(object sender, EventArgs e)
		{
			TopLeftIcon.Image = ProductInfo.LoadResource("StatusPaneTopLeft.png");
			TopLeftIcon.Width = TopLeftIcon.Image.Width;
			// The centre strip starts where the left image ends; a 120 px wide left image puts
			// TopCenterIcon.Left at 120.
			TopCenterIcon.Left = TopLeftIcon.Width;
			TopCenterIcon.BackgroundImage = ProductInfo.LoadResource("StatusPaneTopCenter.png");
			TopRightIcon.Image = ProductInfo.LoadResource("StatusPaneTopRight.png");
			TopRightIcon.Width = TopRightIcon.Image.Width;
		}

		private void SaveButton_Click(object sender, EventArgs e)
		{
			// BeginWrite comes before the try, so the finally block's EndWrite runs only once the
			// write has begun, even if Save throws.
			FrameworkManagers.ConfigurationManager.BeginWrite();
			try
			{
				System.ComponentModel.CancelEventArgs configurationOperationArgs = new System.ComponentModel.CancelEventArgs();
				FrameworkManagers.StatusPaneManager.Save(configurationOperationArgs);
				// If a Save handler sets Cancel, nothing is announced or reloaded, and the pending
				// edits stay on screen.
				if (!configurationOperationArgs.Cancel)
				{
					FrameworkManagers.ConfigurationManager.TriggerConfigurationChanged();
					FrameworkManagers.StatusPaneManager.Load();
				}
			}
			finally
			{
				FrameworkManagers.ConfigurationManager.EndWrite();
			}
		}

		private void CancelButton_Click(object sender, EventArgs e)
		{
			FrameworkManagers.ConfigurationManager.BeginWrite();
			try
			{
				// Reloading replaces the edits with the stored settings before the dirty flag is
				// cleared.
				FrameworkManagers.StatusPaneManager.Load();
				FrameworkManagers.StatusPaneManager.SetStatusPaneDirty(false);
			}
			finally
			{
				FrameworkManagers.ConfigurationManager.EndWrite();
			}
		}

		private void HeaderPanel_Resize(object sender, EventArgs e)
		{
			// Update forces an immediate repaint of the invalidated header area during the resize.
			HeaderPanel.Update();
		}

		private void StatusPaneControl_HelpRequested(object sender, HelpEventArgs hlpevent)
		{
			// Help is looked up for the focused child control under the "Framework/" prefix.
			FrameworkManagers.HelpManager.ShowHelp(this.ActiveControl, "Framework/");
		}
	}
}
