namespace VideoOS.Administrator.Framework.PropertyDialogs
{
    partial class PropertyDialogForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PropertyDialogForm));
            Aga.Controls.ColorScheme colorScheme1 = new Aga.Controls.ColorScheme();
            this.HeaderPanel = new System.Windows.Forms.Panel();
            this.HeaderLeftIcon = new System.Windows.Forms.PictureBox();
            this.HeaderRightIcon = new System.Windows.Forms.PictureBox();
            this.DialogCancelButton = new System.Windows.Forms.Button();
            this.DialogOKButton = new System.Windows.Forms.Button();
            this.TabButtonPanel = new System.Windows.Forms.Panel();
            this.ContentPanel = new System.Windows.Forms.Panel();
            this.PropertyDialogSplitter = new System.Windows.Forms.Splitter();
            this.TabContentPanel = new System.Windows.Forms.Panel();
            this.TreeList = new Aga.Controls.Tree.TreeViewAdv();
            this.TabCheckBox = new Aga.Controls.Tree.NodeControls.NodeCheckBox();
            this.TabIcon = new Aga.Controls.Tree.NodeControls.NodeIcon();
            this.TabName = new Aga.Controls.Tree.NodeControls.NodeTextBox();
            this.TabExpandingIcon = new Aga.Controls.Tree.NodeControls.ExpandingIcon();
            this.HeaderPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.HeaderLeftIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.HeaderRightIcon)).BeginInit();
            this.ContentPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // HeaderPanel
            // 
            resources.ApplyResources(this.HeaderPanel, "HeaderPanel");
            this.HeaderPanel.BackColor = System.Drawing.Color.White;
            this.HeaderPanel.Controls.Add(this.HeaderLeftIcon);
            this.HeaderPanel.Controls.Add(this.HeaderRightIcon);
            this.HeaderPanel.Name = "HeaderPanel";
            this.HeaderPanel.Resize += new System.EventHandler(this.HeaderPanel_Resize);
            // 
            // HeaderLeftIcon
            // 
            this.HeaderLeftIcon.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.HeaderLeftIcon, "HeaderLeftIcon");
            this.HeaderLeftIcon.Name = "HeaderLeftIcon";
            this.HeaderLeftIcon.TabStop = false;
            // 
            // HeaderRightIcon
            // 
            resources.ApplyResources(this.HeaderRightIcon, "HeaderRightIcon");
            this.HeaderRightIcon.Name = "HeaderRightIcon";
            this.HeaderRightIcon.TabStop = false;
            // 
            // DialogCancelButton
            // 
            resources.ApplyResources(this.DialogCancelButton, "DialogCancelButton");
            this.DialogCancelButton.Name = "DialogCancelButton";
            this.DialogCancelButton.UseVisualStyleBackColor = true;
            this.DialogCancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // DialogOKButton
            // 
            resources.ApplyResources(this.DialogOKButton, "DialogOKButton");
            this.DialogOKButton.Name = "DialogOKButton";
            this.DialogOKButton.UseVisualStyleBackColor = true;
            this.DialogOKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // TabButtonPanel
            // 
            resources.ApplyResources(this.TabButtonPanel, "TabButtonPanel");
            this.TabButtonPanel.BackColor = System.Drawing.SystemColors.Control;
            this.TabButtonPanel.Name = "TabButtonPanel";
            // 
            // ContentPanel
            // 
            resources.ApplyResources(this.ContentPanel, "ContentPanel");
            this.ContentPanel.Controls.Add(this.PropertyDialogSplitter);
            this.ContentPanel.Controls.Add(this.TabContentPanel);
            this.ContentPanel.Controls.Add(this.TreeList);
            this.ContentPanel.Name = "ContentPanel";
            // 
            // PropertyDialogSplitter
            // 
            resources.ApplyResources(this.PropertyDialogSplitter, "PropertyDialogSplitter");
            this.PropertyDialogSplitter.Name = "PropertyDialogSplitter";
            this.PropertyDialogSplitter.TabStop = false;
            this.PropertyDialogSplitter.SplitterMoving += new System.Windows.Forms.SplitterEventHandler(this.PropertyDialogSplitter_SplitterMoving);
            // 
            // TabContentPanel
            // 
            resources.ApplyResources(this.TabContentPanel, "TabContentPanel");
            this.TabContentPanel.Name = "TabContentPanel";
            // 
            // TreeList
            // 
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
            this.TreeList.FullRowSelect = true;
            this.TreeList.LineColor = System.Drawing.SystemColors.ControlDark;
            this.TreeList.Model = null;
            this.TreeList.Name = "TreeList";
            this.TreeList.NodeControls.Add(this.TabCheckBox);
            this.TreeList.NodeControls.Add(this.TabIcon);
            this.TreeList.NodeControls.Add(this.TabName);
            this.TreeList.NodeControls.Add(this.TabExpandingIcon);
            this.TreeList.SelectedNode = null;
            this.TreeList.UseAsyncInvoke = false;
            this.TreeList.SelectionChanged += new System.EventHandler(this.TreeList_SelectionChanged);
            this.TreeList.StartReadingChildren += new System.EventHandler(this.TreeList_StartReadingChildren);
            this.TreeList.StopReadingChildren += new System.EventHandler(this.TreeList_StopReadingChildren);
            // 
            // TabCheckBox
            // 
            this.TabCheckBox.DataPropertyName = "CheckState";
            this.TabCheckBox.LeftMargin = 0;
            this.TabCheckBox.ParentColumn = null;
            // 
            // TabIcon
            // 
            this.TabIcon.DataPropertyName = "NodeIcon";
            this.TabIcon.LeftMargin = 1;
            this.TabIcon.ParentColumn = null;
            // 
            // TabName
            // 
            this.TabName.DataPropertyName = "DisplayText";
            this.TabName.EditEnabled = false;
            this.TabName.IncrementalSearchEnabled = true;
            this.TabName.LeftMargin = 3;
            this.TabName.ParentColumn = null;
            // 
            // TabExpandingIcon
            // 
            this.TabExpandingIcon.LeftMargin = 0;
            this.TabExpandingIcon.ParentColumn = null;
            // 
            // PropertyDialogForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.ContentPanel);
            this.Controls.Add(this.TabButtonPanel);
            this.Controls.Add(this.DialogOKButton);
            this.Controls.Add(this.DialogCancelButton);
            this.Controls.Add(this.HeaderPanel);
            this.MinimizeBox = false;
            this.Name = "PropertyDialogForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.PropertyDialogForm_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.PropertyDialogForm_Paint);
            this.VisibleChanged += new System.EventHandler(this.PropertyDialogForm_VisibleChanged);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PropertyDialogForm_FormClosing);
            this.Resize += new System.EventHandler(this.PropertyDialogForm_Resize);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.PropertyDialogForm_HelpRequested);
            this.HeaderPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.HeaderLeftIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.HeaderRightIcon)).EndInit();
            this.ContentPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel HeaderPanel;
        private System.Windows.Forms.PictureBox HeaderLeftIcon;
        private System.Windows.Forms.PictureBox HeaderRightIcon;
        private System.Windows.Forms.Button DialogCancelButton;
        private System.Windows.Forms.Button DialogOKButton;
        private System.Windows.Forms.Panel TabButtonPanel;
        private Aga.Controls.Tree.NodeControls.NodeTextBox TabName;
        private Aga.Controls.Tree.NodeControls.NodeIcon TabIcon;
        private Aga.Controls.Tree.NodeControls.ExpandingIcon TabExpandingIcon;
        private System.Windows.Forms.Panel ContentPanel;
        private Aga.Controls.Tree.TreeViewAdv TreeList;
        private System.Windows.Forms.Splitter PropertyDialogSplitter;
        private System.Windows.Forms.Panel TabContentPanel;
        private Aga.Controls.Tree.NodeControls.NodeCheckBox TabCheckBox;
    }
}
