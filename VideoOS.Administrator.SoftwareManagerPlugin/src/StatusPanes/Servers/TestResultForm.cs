/*
 * Shows the results of completed test tasks as a tree, with an overall result line, and lets the
 * user export that tree to a text file. The constructor stores the task dictionary, and the Load
 * handler fills the tree from it and formats the summary label. Export opens a
 * ThreadedSaveFileDialog and reacts only when its finished event fires, moving itself onto the
 * form's thread before touching the tree. The same TaskTreeUtils helper both fills and exports the
 * tree.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Administrator.SoftwareManagerApplication.Util;

using VideoOS.Administrator.SoftwareManagerPlugin.OEM.Localized;
using VideoOS.SoftwareManager.Core.Task;

namespace VideoOS.Administrator.SoftwareManagerPlugin.StatusPanes.Servers
{
    public class TestResultForm : Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Button okButton;
        private Panel panel1;
        private TreeView _treeView;
        private Label _resultLabel;
        private Button exportButton;

        /// <summary>
        /// Task lists keyed by Guid, supplied by the caller; it is read only in the Load handler,
        /// so it must be set before the form is shown.
        /// </summary>
        Dictionary<Guid, List<Task>> _completedTestTasks;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TestResultForm));
            this.okButton = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this._treeView = new System.Windows.Forms.TreeView();
            this._resultLabel = new System.Windows.Forms.Label();
            this.exportButton = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this._treeView);
            this.panel1.Name = "panel1";
            // 
            // _treeView
            // 
            resources.ApplyResources(this._treeView, "_treeView");
            this._treeView.Name = "_treeView";
            // 
            // _resultLabel
            // 
            resources.ApplyResources(this._resultLabel, "_resultLabel");
            this._resultLabel.Name = "_resultLabel";
            // 
            // exportButton
            // 
            resources.ApplyResources(this.exportButton, "exportButton");
            this.exportButton.Name = "exportButton";
            this.exportButton.UseVisualStyleBackColor = true;
            this.exportButton.Click += new System.EventHandler(this.exportButton_Click);
            // 
            // TestResultForm
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.exportButton);
            this.Controls.Add(this._resultLabel);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.okButton);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TestResultForm";
            this.Load += new System.EventHandler(this.TestResultForm_Load);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// The dictionary is stored before InitializeComponent; nothing is read from it until the
        /// Load event fires.
        /// </summary>
        public TestResultForm(Dictionary<Guid, List<Task>> completedTestTasks)
        {
            _completedTestTasks = completedTestTasks;
            InitializeComponent();
        }

        private void TestResultForm_Load(object sender, EventArgs e)
        {
            TaskTreeUtils treeUtil = new TaskTreeUtils();
            // PopulateTree fills _treeView and returns the overall TaskResult, which ParseResult
            // turns into the text placed into the localized Result format string.
            TaskResult result = treeUtil.PopulateTree(_treeView, Plugin.SMManager, _completedTestTasks);
            _resultLabel.Text = string.Format(LocalizedStrings.Result, treeUtil.ParseResult(result));
        }

        /// <summary>
        /// User clicked Ok button
        /// </summary>
        /// <param name="sender"></param>
        private void okButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// User clicked Export Button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void exportButton_Click(object sender, EventArgs e)
        {
            ThreadedSaveFileDialog saveFileDialog = new ThreadedSaveFileDialog();
            saveFileDialog.Filter = "Text file (*.txt)|*.txt";
            saveFileDialog.Title = LocalizedStrings.ExportSaveDialogCaption;
            saveFileDialog.DefaultExt = "txt";
            saveFileDialog.OverwritePrompt = true;
            // The dialog reports completion through this event instead of a return value, so the
            // export work happens in the handler below.
            saveFileDialog.SaveFileDialogFinished += new ThreadedSaveFileDialogFinishedEventHandler(saveFileDialog_SaveFileDialogFinished);
            saveFileDialog.Show(this);
        }

        /// <summary>
        /// Check if dialog result was OK and export the result tree to the chosen text file
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="result"></param>
        void saveFileDialog_SaveFileDialogFinished(object sender, DialogResult result, string filename)
        {
            ThreadedSaveFileDialog saveFileDialog = (ThreadedSaveFileDialog)sender;
            // When the event arrives on a thread other than the form's, the handler re-posts
            // itself with BeginInvoke and returns, so the tree is only read on the UI thread.
            if (this.InvokeRequired)
            {
                ThreadedSaveFileDialogFinishedEventHandler dialogDelegate = new ThreadedSaveFileDialogFinishedEventHandler(saveFileDialog_SaveFileDialogFinished);
                this.BeginInvoke(dialogDelegate, new object[] { sender, result, filename });
                return;
            }

            // Unsubscribing happens only on the UI-thread pass, after any re-post, so the body
            // after the InvokeRequired check runs once per dialog.
            saveFileDialog.SaveFileDialogFinished -= new ThreadedSaveFileDialogFinishedEventHandler(saveFileDialog_SaveFileDialogFinished);

            // Cancel or any other result leaves the file system untouched; only OK writes the tree
            // to the chosen file.
            if (result == DialogResult.OK)
            {
                TaskTreeUtils treeUtil = new TaskTreeUtils();
                treeUtil.ExportTree(_treeView, filename);
            }
        }
    }
}
