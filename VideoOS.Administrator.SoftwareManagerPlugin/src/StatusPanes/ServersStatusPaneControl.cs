/*
 * A pane layout holding a server grid, a header label and five buttons, all placed from resources.
 * Its only behaviour is to re-autosize the grid cells whenever the control resizes. Filling the
 * grid and handling the buttons are left to the code that holds the public fields.
 */
using System;
using System.Windows.Forms;
using SourceGrid;
using VideoOS.Administrator.Framework;
using VideoOS.Administrator.SoftwareManagerPlugin.Dialog;
using VideoOS.Administrator.SoftwareManagerPlugin.OEM.Localized;
using VideoOS.Administrator.SoftwareManagerPlugin.ResourceManagers;
using VideoOS.Common.Controls.GridView;
using VideoOS.SoftwareManager.Core.Task;
using Administrator.SoftwareManagerApplication.Util;

namespace VideoOS.Administrator.SoftwareManagerPlugin.StatusPanes
{
    /// <summary>
    /// Server list pane layout. The grid and buttons are public and have no handlers here, so their
    /// events and contents are set up elsewhere.
    /// </summary>
    public class ServersStatusPaneControl : UserControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The resize handler works on this control's inner grid.
        /// </summary>
        public GridViewControl ServerGrid;
        public Label HeaderText;
        public Button ClearAllButton;
        public Button testServersButton;
        public Button rebootButton;
        public Button selectAllButton;
        public Button manageButton;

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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof (ServersStatusPaneControl));
            this.HeaderText = new System.Windows.Forms.Label();
            this.ClearAllButton = new System.Windows.Forms.Button();
            this.testServersButton = new System.Windows.Forms.Button();
            this.rebootButton = new System.Windows.Forms.Button();
            this.manageButton = new System.Windows.Forms.Button();
            this.selectAllButton = new System.Windows.Forms.Button();
            this.ServerGrid = new VideoOS.Common.Controls.GridView.GridViewControl();
            this.SuspendLayout();
            // 
            // HeaderText
            // 
            resources.ApplyResources(this.HeaderText, "HeaderText");
            this.HeaderText.Name = "HeaderText";
            // 
            // ClearAllButton
            // 
            resources.ApplyResources(this.ClearAllButton, "ClearAllButton");
            this.ClearAllButton.Name = "ClearAllButton";
            this.ClearAllButton.UseVisualStyleBackColor = true;
            // 
            // testServersButton
            // 
            resources.ApplyResources(this.testServersButton, "testServersButton");
            this.testServersButton.Name = "testServersButton";
            this.testServersButton.UseVisualStyleBackColor = true;
            // 
            // rebootButton
            // 
            resources.ApplyResources(this.rebootButton, "rebootButton");
            this.rebootButton.Name = "rebootButton";
            this.rebootButton.UseVisualStyleBackColor = true;
            // 
            // manageButton
            // 
            resources.ApplyResources(this.manageButton, "manageButton");
            this.manageButton.Name = "manageButton";
            this.manageButton.UseVisualStyleBackColor = true;
            // 
            // selectAllButton
            // 
            resources.ApplyResources(this.selectAllButton, "selectAllButton");
            this.selectAllButton.Name = "selectAllButton";
            this.selectAllButton.UseVisualStyleBackColor = true;
            // 
            // ServerGrid
            // 
            resources.ApplyResources(this.ServerGrid, "ServerGrid");
            this.ServerGrid.Name = "ServerGrid";
            // 
            // ServersStatusPaneControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.selectAllButton);
            this.Controls.Add(this.manageButton);
            this.Controls.Add(this.rebootButton);
            this.Controls.Add(this.testServersButton);
            this.Controls.Add(this.ClearAllButton);
            this.Controls.Add(this.HeaderText);
            this.Controls.Add(this.ServerGrid);
            this.Name = "ServersStatusPaneControl";
            resources.ApplyResources(this, "$this");
            this.Resize += new System.EventHandler(this.ServersStatusPaneControl_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Builds the layout only. The grid stays empty until its owner fills it.
        /// </summary>
        public ServersStatusPaneControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The handler is attached after ApplyResources sets the control's size, so that first
        /// sizing does not run AutoSizeCells.
        /// </summary>
        private void ServersStatusPaneControl_Resize(object sender, EventArgs e)
        {
            // Cell sizes are recalculated on every Resize, which fires at each step of a drag.
            ServerGrid.grid.AutoSizeCells();
        }
    }
}
