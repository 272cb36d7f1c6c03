using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using VideoOS.SoftwareManager.Core.Host;
using VideoOS.SoftwareManager.Core.Manager;
using VideoOS.SoftwareManager.Core.Observer;
using VideoOS.SoftwareManager.Core.Task;

namespace VideoOS.Administrator.Wizard.SoftwareManagement
{
    /// <summary>
    /// Runs the chosen operations on the servers through the Software Manager: the uploads, the
    /// install, the uninstall and the delete, in that order on each server, the servers in parallel
    /// or one after another. Each server's row shows the task it is at, its step, its progress and
    /// its state; the observers report from the worker threads. Next is enabled when every task has
    /// completed.
    /// </summary>
    public class UploadPage : UserControl
    {
        private Label infoLabel;
        private DataGridView hostsGrid;
        private DataGridViewTextBoxColumn hostColumn;
        private DataGridViewTextBoxColumn taskColumn;
        private DataGridViewTextBoxColumn stepColumn;
        private DataGridViewTextBoxColumn progressColumn;
        private DataGridViewTextBoxColumn resultColumn;

        // The wizard
        private VideoOS.UI.WizardControl.Wizard _wizard = null;

        private List<RepositoryPackage> _uploadPackages;
        private RepositoryPackage _installPackage;
        private RepositoryPackage _uninstallPackage;
        private bool _deletePackage;
        private bool _parallel;

        // The operations run once, the first time the page is shown
        private bool _isStarted;
        // Set by Cleanup: the observers no longer touch the page
        private volatile bool _isCleanedUp;

        private int _expectedTaskCount;
        private int _completedTaskCount;
        private readonly Dictionary<Guid, List<Task>> _completedTasks = new Dictionary<Guid, List<Task>>();
        private readonly Dictionary<Task, TaskResult> _taskResultCorrections = new Dictionary<Task, TaskResult>();
        // Servers whose remaining tasks were stopped because one of their tasks failed
        private readonly List<Guid> _stoppedHostIDs = new List<Guid>();

        private delegate void UpdateGridCellDelegate(Guid hostID, int progress, string task, string step, string state, ObserverType observerType, bool stopped);
        private delegate void SetNextButtonStateDelegate();

        public UploadPage()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UploadPage));
            this.infoLabel = new System.Windows.Forms.Label();
            this.hostsGrid = new System.Windows.Forms.DataGridView();
            this.hostColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.taskColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.stepColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.progressColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.resultColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.hostsGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // infoLabel
            // 
            resources.ApplyResources(this.infoLabel, "infoLabel");
            this.infoLabel.Name = "infoLabel";
            // 
            // hostsGrid
            // 
            this.hostsGrid.AllowUserToAddRows = false;
            this.hostsGrid.AllowUserToDeleteRows = false;
            this.hostsGrid.BackgroundColor = System.Drawing.SystemColors.Window;
            this.hostsGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.hostColumn,
            this.taskColumn,
            this.stepColumn,
            this.progressColumn,
            this.resultColumn});
            resources.ApplyResources(this.hostsGrid, "hostsGrid");
            this.hostsGrid.Name = "hostsGrid";
            this.hostsGrid.ReadOnly = true;
            this.hostsGrid.RowHeadersVisible = false;
            this.hostsGrid.DefaultCellStyle.SelectionBackColor = System.Drawing.SystemColors.Window;
            this.hostsGrid.DefaultCellStyle.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            this.hostsGrid.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.hostsGrid_CellPainting);
            // 
            // hostColumn
            // 
            resources.ApplyResources(this.hostColumn, "hostColumn");
            this.hostColumn.Name = "hostColumn";
            // 
            // taskColumn
            // 
            resources.ApplyResources(this.taskColumn, "taskColumn");
            this.taskColumn.Name = "taskColumn";
            // 
            // stepColumn
            // 
            resources.ApplyResources(this.stepColumn, "stepColumn");
            this.stepColumn.Name = "stepColumn";
            // 
            // progressColumn
            // 
            resources.ApplyResources(this.progressColumn, "progressColumn");
            this.progressColumn.Name = "progressColumn";
            // 
            // resultColumn
            // 
            resources.ApplyResources(this.resultColumn, "resultColumn");
            this.resultColumn.Name = "resultColumn";
            // 
            // UploadPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.hostsGrid);
            this.Controls.Add(this.infoLabel);
            this.Name = "UploadPage";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.hostsGrid)).EndInit();
            this.ResumeLayout(false);
        }

        #region Public properties

        /// <summary>
        /// The servers the operations run on.
        /// </summary>
        public Guid[] HostIDs { get; set; }

        /// <summary>
        /// The reference to the Software Manager Backend
        /// </summary>
        public Manager SMManager { get; set; }

        /// <summary>
        /// The completed tasks of each server, in the order they completed; the tasks stopped
        /// after a failed one follow it.
        /// </summary>
        public Dictionary<Guid, List<Task>> CompletedTasks
        {
            get { return _completedTasks; }
        }

        /// <summary>
        /// The results to show instead of the tasks' own: a task that was stopped because an
        /// earlier task of its server failed was not terminated by the user, it failed with it.
        /// </summary>
        public Dictionary<Task, TaskResult> TaskResultCorrections
        {
            get { return _taskResultCorrections; }
        }

        #endregion

        /// <summary>
        /// Takes the choices of the setup page.
        /// </summary>
        public void SetOptions(List<RepositoryPackage> uploadPackages, RepositoryPackage installPackage, RepositoryPackage uninstallPackage, bool deletePackage, bool parallel)
        {
            _uploadPackages = uploadPackages;
            _installPackage = installPackage;
            _uninstallPackage = uninstallPackage;
            _deletePackage = deletePackage;
            _parallel = parallel;
        }

        /// <summary>
        /// Starts the operations the first time the page is shown; Next stays disabled until they
        /// have completed.
        /// </summary>
        public void LoadFromConfig(VideoOS.UI.WizardControl.Wizard wizard)
        {
            _wizard = wizard;
            SetNextButtonState();

            //Do not run the operations again when clicking on back and next
            if (_isStarted)
                return;
            _isStarted = true;

            List<Host> hosts = new List<Host>();
            foreach (Guid hostID in HostIDs)
            {
                Host host = SMManager.GetHost(hostID);
                if (host == null)
                    continue;
                hosts.Add(host);
                // The summary lists the servers in this order.
                _completedTasks.Add(hostID, new List<Task>());
                int index = hostsGrid.Rows.Add(host.Info.HostName, "", "", 0, "");
                hostsGrid.Rows[index].Tag = hostID;
            }

            // The "don't" entries of the setup page carry no package.
            bool install = _installPackage != null && _installPackage.Package != null;
            bool uninstall = _uninstallPackage != null && _uninstallPackage.Package != null;
            int operationCount = _uploadPackages.Count + (install ? 1 : 0) + (uninstall ? 1 : 0) + (uninstall && _deletePackage ? 1 : 0);
            // Counted before the first task starts: a task may complete before the next operation is queued.
            _expectedTaskCount = operationCount * hosts.Count;
            SetNextButtonState();

            // The Manager runs the tasks of one server in the order they are queued here.
            foreach (RepositoryPackage package in _uploadPackages)
                SMManager.Upload(Observe(hosts, host => new AsyncUploadObserver(this, host)), package.Package, _parallel);
            if (install)
                SMManager.Install(Observe(hosts, host => new AsyncInstallObserver(this, host)), _installPackage.Package, _parallel);
            if (uninstall)
            {
                SMManager.Uninstall(Observe(hosts, host => new AsyncUninstallObserver(this, host)), _uninstallPackage.Package, _parallel);
                if (_deletePackage)
                    SMManager.DeletePackage(Observe(hosts, host => new AsyncDeletePackageObserver(this, host)), _uninstallPackage.Package, _parallel);
            }
        }

        private static ObservableHost[] Observe(List<Host> hosts, Func<Host, Observer> createObserver)
        {
            return hosts.ConvertAll(host => new ObservableHost(host.ID, createObserver(host))).ToArray();
        }

        /// <summary>
        /// Stops updating the page; called when the wizard has closed.
        /// </summary>
        public void Cleanup()
        {
            _isCleanedUp = true;
        }

        /// <summary>
        /// Shows the state of a server's task in its row. May be called from any thread.
        /// </summary>
        /// <param name="hostID">The server.</param>
        /// <param name="progress">The progress of the task, 0 to 100.</param>
        /// <param name="task">The task, such as "Upload Demo 1.0".</param>
        /// <param name="step">The step the task is at.</param>
        /// <param name="state">The state or result of the task.</param>
        /// <param name="observerType">The kind of operation.</param>
        /// <param name="stopped">True when the server's work has stopped: terminating, stopped or failed.</param>
        public void UpdateGridCell(Guid hostID, int progress, string task, string step, string state, ObserverType observerType, bool stopped)
        {
            if (_isCleanedUp)
                return;
            if (InvokeRequired)
            {
                BeginInvoke(new UpdateGridCellDelegate(UpdateGridCell), new object[] { hostID, progress, task, step, state, observerType, stopped });
                return;
            }

            foreach (DataGridViewRow row in hostsGrid.Rows)
            {
                if (hostID.Equals(row.Tag))
                {
                    row.Cells[taskColumn.Index].Value = task;
                    row.Cells[stepColumn.Index].Value = step;
                    row.Cells[progressColumn.Index].Value = progress;
                    row.Cells[resultColumn.Index].Value = state;
                    row.DefaultCellStyle.ForeColor = stopped ? Color.Red : SystemColors.ControlText;
                    row.DefaultCellStyle.SelectionForeColor = row.DefaultCellStyle.ForeColor;
                }
            }
        }

        /// <summary>
        /// Stops the tasks of a server that are still queued, after one of its tasks failed.
        /// </summary>
        public void StopRemainingTasks(Guid hostID)
        {
            lock (_completedTasks)
            {
                _stoppedHostIDs.Add(hostID);
            }
            SMManager.StopHostTasks(new Guid[] { hostID }, StopLevels.Cancel);
        }

        /// <summary>
        /// Records a completed task of a server; Next is enabled when the last one has completed.
        /// </summary>
        public void AddCompletedTask(Guid hostID, Task task)
        {
            lock (_completedTasks)
            {
                List<Task> tasks = _completedTasks[hostID];
                if (task.Result == TaskResult.TerminatedByUser && _stoppedHostIDs.Contains(hostID))
                {
                    // Stopped while the failed task was reporting: listed after it.
                    _taskResultCorrections[task] = TaskResult.Error;
                    tasks.Add(task);
                }
                else
                {
                    int firstStopped = tasks.FindIndex(t => _taskResultCorrections.ContainsKey(t));
                    tasks.Insert(firstStopped < 0 ? tasks.Count : firstStopped, task);
                }
                _completedTaskCount++;
            }
            SetNextButtonState();
        }

        private void SetNextButtonState()
        {
            if (_isCleanedUp || _wizard == null)
                return;
            if (InvokeRequired)
            {
                BeginInvoke(new SetNextButtonStateDelegate(SetNextButtonState));
                return;
            }
            // Only while this page is shown: the page may have been left with Back.
            if (_wizard.Page != null && _wizard.Page.Contains(this))
            {
                lock (_completedTasks)
                {
                    _wizard.NextEnabled = _completedTaskCount >= _expectedTaskCount;
                }
            }
        }

        /// <summary>
        /// Draws the progress column as a bar.
        /// </summary>
        private void hostsGrid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex != progressColumn.Index || !(e.Value is int))
                return;
            e.PaintBackground(e.CellBounds, false);
            Rectangle bar = new Rectangle(e.CellBounds.X + 3, e.CellBounds.Y + 4, e.CellBounds.Width - 7, e.CellBounds.Height - 9);
            e.Graphics.FillRectangle(SystemBrushes.Highlight, bar.X, bar.Y, bar.Width * (int)e.Value / 100, bar.Height);
            e.Graphics.DrawRectangle(SystemPens.ControlDark, bar);
            e.Handled = true;
        }
    }
}
