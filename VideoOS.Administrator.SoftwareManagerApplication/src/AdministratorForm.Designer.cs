namespace VideoOS.Administrator.SoftwareManagerApplication
{
    partial class AdministratorForm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdministratorForm));
            Aga.Controls.ColorScheme colorScheme1 = new Aga.Controls.ColorScheme();
            this.MainMenu = new System.Windows.Forms.MenuStrip();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.AdministratorToolbarManager = new System.Windows.Forms.ToolStrip();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.AdministratorPanel = new System.Windows.Forms.Panel();
            this.StatusPane = new VideoOS.Administrator.Framework.StatusPanes.StatusPaneControl();
            this.AdministratorFormSplitter = new System.Windows.Forms.Splitter();
            this.TreeList = new Aga.Controls.Tree.TreeViewAdv();
            this.NodeIconControl = new Aga.Controls.Tree.NodeControls.NodeIcon();
            this.NodeTextControl = new Aga.Controls.Tree.NodeControls.NodeTextBox();
            this.AdministratorToolbarManager.SuspendLayout();
            this.AdministratorPanel.SuspendLayout();
            this.SuspendLayout();
            // MainMenu
            resources.ApplyResources(this.MainMenu, "MainMenu");
            this.MainMenu.Name = "MainMenu";
            this.MainMenu.MenuActivate += new System.EventHandler(this.ItemClicked);
            // statusStrip1
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Name = "statusStrip1";
            // AdministratorToolbarManager
            this.AdministratorToolbarManager.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.AdministratorToolbarManager.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton1,
            this.toolStripButton2,
            this.toolStripSeparator1,
            this.toolStripButton3});
            resources.ApplyResources(this.AdministratorToolbarManager, "AdministratorToolbarManager");
            this.AdministratorToolbarManager.Name = "AdministratorToolbarManager";
            // toolStripButton1
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButton1, "toolStripButton1");
            this.toolStripButton1.Name = "toolStripButton1";
            // toolStripButton2
            this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButton2, "toolStripButton2");
            this.toolStripButton2.Name = "toolStripButton2";
            // toolStripSeparator1
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // toolStripButton3
            this.toolStripButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButton3, "toolStripButton3");
            this.toolStripButton3.Name = "toolStripButton3";
            // AdministratorPanel
            this.AdministratorPanel.Controls.Add(this.StatusPane);
            this.AdministratorPanel.Controls.Add(this.AdministratorFormSplitter);
            this.AdministratorPanel.Controls.Add(this.TreeList);
            resources.ApplyResources(this.AdministratorPanel, "AdministratorPanel");
            this.AdministratorPanel.Name = "AdministratorPanel";
            // StatusPane
            this.StatusPane.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.StatusPane, "StatusPane");
            this.StatusPane.MinimumSize = new System.Drawing.Size(800, 0);
            this.StatusPane.Name = "StatusPane";
            // AdministratorFormSplitter
            this.AdministratorFormSplitter.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.AdministratorFormSplitter, "AdministratorFormSplitter");
            this.AdministratorFormSplitter.Name = "AdministratorFormSplitter";
            this.AdministratorFormSplitter.TabStop = false;
            this.AdministratorFormSplitter.SplitterMoving += new System.Windows.Forms.SplitterEventHandler(this.AdministratorFormSplitter_SplitterMoving);
            // TreeList
            this.TreeList.BackColor = System.Drawing.SystemColors.Window;
            this.TreeList.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            colorScheme1.ActiveBorder = System.Drawing.SystemColors.ActiveBorder;
            colorScheme1.ActiveCaption = System.Drawing.SystemColors.ActiveCaption;
            colorScheme1.ActiveCaptionText = System.Drawing.SystemColors.ActiveCaptionText;
            colorScheme1.AppWorkspace = System.Drawing.SystemColors.AppWorkspace;
            colorScheme1.ButtonFace = System.Drawing.SystemColors.ButtonFace;
            colorScheme1.ButtonHighlight = System.Drawing.SystemColors.ButtonHighlight;
            colorScheme1.ButtonShadow = System.Drawing.SystemColors.ButtonShadow;
            colorScheme1.Control = System.Drawing.SystemColors.Control;
            colorScheme1.ControlDark = System.Drawing.SystemColors.ControlDark;
            colorScheme1.ControlDarkDark = System.Drawing.SystemColors.ControlDarkDark;
            colorScheme1.ControlLight = System.Drawing.SystemColors.ControlLight;
            colorScheme1.ControlLightLight = System.Drawing.SystemColors.ControlLightLight;
            colorScheme1.ControlText = System.Drawing.SystemColors.ControlText;
            colorScheme1.Desktop = System.Drawing.SystemColors.Desktop;
            colorScheme1.GradientActiveCaption = System.Drawing.SystemColors.GradientActiveCaption;
            colorScheme1.GradientInactiveCaption = System.Drawing.SystemColors.GradientInactiveCaption;
            colorScheme1.GrayText = System.Drawing.SystemColors.GrayText;
            colorScheme1.Highlight = System.Drawing.SystemColors.Highlight;
            colorScheme1.HighlightText = System.Drawing.SystemColors.HighlightText;
            colorScheme1.HotTrack = System.Drawing.SystemColors.HotTrack;
            colorScheme1.InactiveBorder = System.Drawing.SystemColors.InactiveBorder;
            colorScheme1.InactiveCaption = System.Drawing.SystemColors.InactiveCaption;
            colorScheme1.InactiveCaptionText = System.Drawing.SystemColors.InactiveCaptionText;
            colorScheme1.Info = System.Drawing.SystemColors.Info;
            colorScheme1.InfoText = System.Drawing.SystemColors.InfoText;
            colorScheme1.Menu = System.Drawing.SystemColors.Menu;
            colorScheme1.MenuBar = System.Drawing.SystemColors.MenuBar;
            colorScheme1.MenuHighlight = System.Drawing.SystemColors.MenuHighlight;
            colorScheme1.MenuText = System.Drawing.SystemColors.MenuText;
            colorScheme1.ScrollBar = System.Drawing.SystemColors.ScrollBar;
            colorScheme1.Window = System.Drawing.SystemColors.Window;
            colorScheme1.WindowFrame = System.Drawing.SystemColors.WindowFrame;
            colorScheme1.WindowText = System.Drawing.SystemColors.WindowText;
            this.TreeList.ColorScheme = colorScheme1;
            this.TreeList.DefaultToolTipProvider = null;
            resources.ApplyResources(this.TreeList, "TreeList");
            this.TreeList.DragDropMarkColor = System.Drawing.Color.Black;
            this.TreeList.ExpandOnDoubleClick = false;
            this.TreeList.ForeColor = System.Drawing.SystemColors.ActiveBorder;
            this.TreeList.FullRowSelect = false;
            this.TreeList.LineColor = System.Drawing.SystemColors.ControlDark;
            this.TreeList.Model = null;
            this.TreeList.Name = "TreeList";
            this.TreeList.NodeControls.Add(this.NodeIconControl);
            this.TreeList.NodeControls.Add(this.NodeTextControl);
            this.TreeList.SelectedNode = null;
            this.TreeList.UseAsyncInvoke = true;
            this.TreeList.NodeMouseDoubleClick += new System.EventHandler<Aga.Controls.Tree.TreeNodeAdvMouseEventArgs>(this.TreeList_NodeMouseDoubleClick);
            this.TreeList.SelectionChanged += new System.EventHandler(this.TreeList_SelectionChanged);
            this.TreeList.NodeMouseClick += new System.EventHandler<Aga.Controls.Tree.TreeNodeAdvMouseEventArgs>(this.TreeList_NodeMouseClick);
            this.TreeList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TreeList_KeyDown);
            this.TreeList.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.TreeList_HelpRequested);
            // NodeIconControl
            this.NodeIconControl.DataPropertyName = "NodeIcon";
            this.NodeIconControl.LeftMargin = 1;
            this.NodeIconControl.ParentColumn = null;
            // NodeTextControl
            this.NodeTextControl.DataPropertyName = "DisplayText";
            this.NodeTextControl.EditEnabled = false;
            this.NodeTextControl.IncrementalSearchEnabled = true;
            this.NodeTextControl.LeftMargin = 3;
            this.NodeTextControl.ParentColumn = null;
            // AdministratorForm
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.AdministratorPanel);
            this.Controls.Add(this.AdministratorToolbarManager);
            this.Controls.Add(this.MainMenu);
            this.Controls.Add(this.statusStrip1);
            this.MainMenuStrip = this.MainMenu;
            this.Name = "AdministratorForm";
            this.Load += new System.EventHandler(this.AdministratorForm_Load);
            this.Shown += new System.EventHandler(this.AdministratorForm_Shown);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.AdministratorForm_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AdministratorForm_FormClosing);
            this.Resize += new System.EventHandler(this.AdministratorForm_Resize);
            this.AdministratorToolbarManager.ResumeLayout(false);
            this.AdministratorToolbarManager.PerformLayout();
            this.AdministratorPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.MenuStrip MainMenu;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private Aga.Controls.Tree.NodeControls.NodeIcon NodeIconControl;
        private Aga.Controls.Tree.NodeControls.NodeTextBox NodeTextControl;
        private System.Windows.Forms.ToolStrip AdministratorToolbarManager;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolStripButton3;
        private System.Windows.Forms.Panel AdministratorPanel;
        private VideoOS.Administrator.Framework.StatusPanes.StatusPaneControl StatusPane;
        private System.Windows.Forms.Splitter AdministratorFormSplitter;
        private Aga.Controls.Tree.TreeViewAdv TreeList;
    }
}
