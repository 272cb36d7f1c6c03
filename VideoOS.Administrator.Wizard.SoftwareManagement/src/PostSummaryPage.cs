using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Administrator.SoftwareManagerApplication.Util;
using VideoOS.Administrator.Wizard.SoftwareManagement.OEM.Localized;
using VideoOS.SoftwareManager.Core.Manager;
using VideoOS.SoftwareManager.Core.Task;

namespace VideoOS.Administrator.Wizard.SoftwareManagement
{
    /// <summary>
    /// The results of the run: per server and task, the result with its details, as a tree that
    /// can be exported to a text file, and the overall result.
    /// </summary>
    public class PostSummaryPage : UserControl
    {
        private Label resultLabel;
        private TreeView resultTreeView;
        private Panel bottomPanel;
        private Button exportButton;

        private Dictionary<Guid, List<Task>> _completedTasks;
        private Dictionary<Task, TaskResult> _taskResultCorrections;

        public PostSummaryPage()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PostSummaryPage));
            this.resultLabel = new System.Windows.Forms.Label();
            this.resultTreeView = new System.Windows.Forms.TreeView();
            this.bottomPanel = new System.Windows.Forms.Panel();
            this.exportButton = new System.Windows.Forms.Button();
            this.bottomPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // resultLabel
            // 
            resources.ApplyResources(this.resultLabel, "resultLabel");
            this.resultLabel.Name = "resultLabel";
            // 
            // resultTreeView
            // 
            resources.ApplyResources(this.resultTreeView, "resultTreeView");
            this.resultTreeView.Name = "resultTreeView";
            // 
            // bottomPanel
            // 
            this.bottomPanel.Controls.Add(this.exportButton);
            resources.ApplyResources(this.bottomPanel, "bottomPanel");
            this.bottomPanel.Name = "bottomPanel";
            // 
            // exportButton
            // 
            resources.ApplyResources(this.exportButton, "exportButton");
            this.exportButton.Name = "exportButton";
            this.exportButton.UseVisualStyleBackColor = true;
            this.exportButton.Click += new System.EventHandler(this.exportButton_Click);
            // 
            // PostSummaryPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.resultTreeView);
            this.Controls.Add(this.resultLabel);
            this.Controls.Add(this.bottomPanel);
            this.Name = "PostSummaryPage";
            resources.ApplyResources(this, "$this");
            this.bottomPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The reference to the Software Manager Backend, for the servers' names.
        /// </summary>
        public Manager SMManager { get; set; }

        /// <summary>
        /// Takes the results of the upload page.
        /// </summary>
        /// <param name="completedTasks">The completed tasks of each server.</param>
        /// <param name="taskResultCorrections">The results to show instead of some tasks' own.</param>
        public void SetOptions(Dictionary<Guid, List<Task>> completedTasks, Dictionary<Task, TaskResult> taskResultCorrections)
        {
            _completedTasks = completedTasks;
            _taskResultCorrections = taskResultCorrections;
        }

        /// <summary>
        /// Fills the tree, one node per server with its tasks, and shows the overall result.
        /// </summary>
        public void LoadFromConfig(VideoOS.UI.WizardControl.Wizard wizard)
        {
            TaskTreeUtils treeUtil = new TaskTreeUtils();
            resultTreeView.Nodes.Clear();
            TaskResult result;
            lock (_completedTasks)
            {
                result = treeUtil.PopulateTree(resultTreeView, SMManager, _completedTasks);
                CorrectResults(treeUtil, resultTreeView.Nodes);
            }
            resultLabel.Text = string.Format(LocalizedStrings.WizardResult, treeUtil.ParseResult(result));
        }

        /// <summary>
        /// Gives the nodes of corrected tasks their corrected result.
        /// </summary>
        private void CorrectResults(TaskTreeUtils treeUtil, TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                TreeNodeMetaData tag = node.Tag as TreeNodeMetaData;
                TaskResult correction;
                if (tag != null && tag.Task != null && _taskResultCorrections.TryGetValue(tag.Task, out correction))
                    treeUtil.UpdateNodeResult(node, correction);
                CorrectResults(treeUtil, node.Nodes);
            }
        }

        /// <summary>
        /// User clicked Export Button
        /// </summary>
        private void exportButton_Click(object sender, EventArgs e)
        {
            ThreadedSaveFileDialog saveFileDialog = new ThreadedSaveFileDialog();
            saveFileDialog.Filter = "Text file (*.txt)|*.txt";
            saveFileDialog.Title = LocalizedStrings.ExportSaveDialogCaption;
            saveFileDialog.DefaultExt = "txt";
            saveFileDialog.OverwritePrompt = true;
            saveFileDialog.SaveFileDialogFinished += new ThreadedSaveFileDialogFinishedEventHandler(saveFileDialog_SaveFileDialogFinished);
            saveFileDialog.Show(this);
        }

        /// <summary>
        /// Exports the result tree to the chosen text file, on the UI thread.
        /// </summary>
        private void saveFileDialog_SaveFileDialogFinished(object sender, DialogResult result, string filename)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new ThreadedSaveFileDialogFinishedEventHandler(saveFileDialog_SaveFileDialogFinished), new object[] { sender, result, filename });
                return;
            }
            ((ThreadedSaveFileDialog)sender).SaveFileDialogFinished -= new ThreadedSaveFileDialogFinishedEventHandler(saveFileDialog_SaveFileDialogFinished);
            if (result == DialogResult.OK)
                new TaskTreeUtils().ExportTree(resultTreeView, filename);
        }
    }
}
