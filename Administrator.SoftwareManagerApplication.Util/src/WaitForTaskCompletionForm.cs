/*
 * Shows a borderless modal marquee dialog while tasks of a Manager, a Test or both are running,
 * and closes it when they stop. Each WaitFor overload stores what to watch and optional task IDs,
 * then checks once. If something is running, it shows the dialog, and the form's Load starts a
 * background thread. That thread polls every 100 ms and posts Close to the UI thread when nothing
 * runs or AbortWait asks it to stop. A Thread can be started only once, so each form instance
 * serves at most one shown wait.
 */
using System;
using System.Drawing;
using System.Threading;
using System.ComponentModel;
using System.Windows.Forms;

using VideoOS.SoftwareManager.Core.Manager;

namespace Administrator.SoftwareManagerApplication.Util
{
    public class WaitForTaskCompletionForm : System.Windows.Forms.Form
    {
        private Thread _monitorThread;
        /// <summary>
        /// Volatile so the polling thread sees the stop request that AbortWait writes from another
        /// thread.
        /// </summary>
        private volatile bool _stopMonitorThread;
        /// <summary>
        /// Null or empty means all tasks are watched; otherwise only tasks with these IDs count.
        /// </summary>
        private Guid[] _monitorIDs;
        private VideoOS.SoftwareManager.Core.Manager.Manager _smManager;
        private VideoOS.SoftwareManager.Core.Manager.Test _smTest;

#region Windows Forms Designer Code

        private System.ComponentModel.IContainer components = null;
        private Panel panel1;
        private ProgressBar waitingProgressBar;
        private Label label1;

        #region Dispose

            protected override void Dispose( bool disposing )
            {
                if( disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose( disposing );
            }

        #endregion

        #region Windows Forms Designer generated code

            private void InitializeComponent()
            {
                this.panel1 = new System.Windows.Forms.Panel();
                this.label1 = new System.Windows.Forms.Label();
                this.waitingProgressBar = new System.Windows.Forms.ProgressBar();
                this.panel1.SuspendLayout();
                this.SuspendLayout();
                // 
                // panel1
                // 
                this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                this.panel1.Controls.Add(this.label1);
                this.panel1.Controls.Add(this.waitingProgressBar);
                this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
                this.panel1.Location = new System.Drawing.Point(0, 0);
                this.panel1.Name = "panel1";
                this.panel1.Size = new System.Drawing.Size(347, 60);
                this.panel1.TabIndex = 2;
                this.panel1.UseWaitCursor = true;
                // 
                // label1
                // 
                this.label1.AutoSize = true;
                this.label1.Location = new System.Drawing.Point(3, 7);
                this.label1.Name = "label1";
                this.label1.Size = new System.Drawing.Size(172, 13);
                this.label1.TabIndex = 3;
                this.label1.Text = "Waiting for all running tasks to stop";
                this.label1.UseWaitCursor = true;
                // 
                // waitingProgressBar
                // 
                this.waitingProgressBar.Location = new System.Drawing.Point(6, 23);
                this.waitingProgressBar.Name = "waitingProgressBar";
                this.waitingProgressBar.Size = new System.Drawing.Size(327, 23);
                this.waitingProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
                this.waitingProgressBar.TabIndex = 2;
                this.waitingProgressBar.UseWaitCursor = true;
                // 
                // WaitForTaskCompletionForm
                // 
                this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                this.ClientSize = new System.Drawing.Size(347, 60);
                this.Controls.Add(this.panel1);
                this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
                this.MinimizeBox = false;
                this.Name = "WaitForTaskCompletionForm";
                this.ShowInTaskbar = false;
                this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
                this.Text = "Form1";
                this.UseWaitCursor = true;
                this.panel1.ResumeLayout(false);
                this.panel1.PerformLayout();
                this.ResumeLayout(false);
            }

        #endregion

#endregion

        public WaitForTaskCompletionForm()
            : base()
        {
            InitializeComponent();

            // The thread is created here but started only from the Load handler added in
            // StartMonitorAndWait.
            _monitorThread = new Thread(MonitorThreadLoop);
            _stopMonitorThread = false;
            _smManager = null;
            _smTest = null;
        }

        public void WaitForManagerTasks(VideoOS.SoftwareManager.Core.Manager.Manager smManager)
        {
            // Once the monitor thread has started, further calls do nothing and show no dialog.
            if (_monitorThread.ThreadState == ThreadState.Unstarted)
            {
                _smManager = smManager;
                _monitorIDs = null;
                StartMonitorAndWait();
            }
        }

        public void WaitForManagerTasks(VideoOS.SoftwareManager.Core.Manager.Manager smManager, Guid[] ids)
        {
            if (_monitorThread.ThreadState == ThreadState.Unstarted)
            {
                _smManager = smManager;
                _monitorIDs = ids;
                StartMonitorAndWait();
            }
        }

        public void WaitForTestTasks(VideoOS.SoftwareManager.Core.Manager.Test smTest)
        {
            if (_monitorThread.ThreadState == ThreadState.Unstarted)
            {
                _smTest = smTest;
                _monitorIDs = null;
                StartMonitorAndWait();
            }
        }

        public void WaitForTestTasks(VideoOS.SoftwareManager.Core.Manager.Test smTest, Guid[] ids)
        {
            if (_monitorThread.ThreadState == ThreadState.Unstarted)
            {
                _smTest = smTest;
                _monitorIDs = ids;
                StartMonitorAndWait();
            }
        }

        public void WaitForManagerAndTestTasks(VideoOS.SoftwareManager.Core.Manager.Manager smManager, VideoOS.SoftwareManager.Core.Manager.Test smTest)
        {
            if (_monitorThread.ThreadState == ThreadState.Unstarted)
            {
                _smManager = smManager;
                _smTest = smTest;
                _monitorIDs = null;
                StartMonitorAndWait();
            }
        }

        public void WaitForManagerAndTestTasks(VideoOS.SoftwareManager.Core.Manager.Manager smManager, VideoOS.SoftwareManager.Core.Manager.Test smTest, Guid[] ids)
        {
            if (_monitorThread.ThreadState == ThreadState.Unstarted)
            {
                _smManager = smManager;
                _smTest = smTest;
                _monitorIDs = ids;
                StartMonitorAndWait();
            }
        }

        /// <summary>
        /// Join returns only after the loop ends, and the loop then queues Close. Close is queued
        /// rather than run directly, so joining from the UI thread cannot deadlock on it.
        /// </summary>
        public void AbortWait()
        {
            if (_monitorThread.ThreadState != ThreadState.Unstarted)
            {
                _stopMonitorThread = true;
                _monitorThread.Join();
            }
        }

        private void StartMonitorAndWait()
        {
            // If nothing is running at this first check, no dialog appears and the thread stays
            // unstarted, so the instance can still be used for a later wait.
            if (IsTasksRunning())
            {
                // The monitor thread starts once the form has its handle, which its BeginInvoke
                // needs when the tasks end before the dialog is up.
                this.Load += delegate { _monitorThread.Start(); };
                // Blocks the caller until the monitor thread's queued Close ends the modal loop.
                this.ShowDialog();
            }
        }

        private bool IsTasksRunning()
        {
            bool managerResult = false;
            bool testResult = false;

            // With IDs, each watched object is asked only about those tasks. Without them, it is
            // asked about all of its tasks.
            if (_monitorIDs != null && _monitorIDs.Length > 0)
            {
                if (_smManager != null && _smManager.IsTasksRunning(_monitorIDs))
                {
                    managerResult = true;
                }

                if (_smTest != null && _smTest.IsTasksRunning(_monitorIDs))
                {
                    testResult = true;
                }
            }
            else
            {
                if (_smManager != null && _smManager.IsTasksRunning())
                {
                    managerResult = true;
                }

                if (_smTest != null && _smTest.IsTasksRunning())
                {
                    testResult = true;
                }
            }

            // A null Manager or Test counts as not running, so the result is true only if a
            // non-null one reports running tasks.
            return managerResult || testResult;
        }

        /// <summary>
        /// Has the signature of Form.Close, so Close can be handed to BeginInvoke.
        /// </summary>
        private delegate void CloseDelegate();

        private void MonitorThreadLoop()
        {
            // The stop flag is checked only once per pass, so an abort can wait up to one 100 ms
            // sleep plus one status check.
            while (_stopMonitorThread == false)
            {
                if (IsTasksRunning() == false)
                {
                    _stopMonitorThread = true;
                    break;
                }

                Thread.Sleep(100);
            }

            // Runs on both exit paths. The form must be closed on its UI thread, so Close is
            // posted with BeginInvoke instead of being called here.
            this.BeginInvoke(new CloseDelegate(this.Close));
        }
    }
}
