/*
 * Lists each configured server host as a row in a status grid and runs ping, installed-package,
 * test and reboot tasks for the checked rows. Per-host state is kept in dictionaries keyed by host
 * ID, except check marks, which are keyed by immutable host ID. UpdateGrid rebuilds every row from
 * those dictionaries, so the public Update methods only change a dictionary and then rebuild.
 * Loading pings hosts, and a host's first successful ping starts a package query for it. A test
 * run records its host IDs under _testLock, and a worker thread polls until their tasks end and
 * then shows the results. A second worker refreshes button states every 200 ms until ClosePane
 * stops both workers and joins them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Administrator.SoftwareManagerApplication.Util;
using SourceGrid;
using SourceGrid.Cells.Controllers;
using VideoOS.Administrator.PluginInterfaces;
using VideoOS.Administrator.SoftwareManagerPlugin.StatusPanes.Servers;
using VideoOS.Administrator.Wizard.SoftwareManagement;
using VideoOS.Common.Controls.GridView;
using VideoOS.SoftwareManager.Core.Manager;
using VideoOS.SoftwareManager.Core.Observer;
using VideoOS.SoftwareManager.Core.Task;
using Host = VideoOS.SoftwareManager.Core.Host;

namespace VideoOS.Administrator.SoftwareManagerPlugin.StatusPanes
{
    public class ServersStatusPane : IStatusPane10
    {
        /// <summary>
        /// Kept from PreparePane and passed to the management wizard in manageButton_Click.
        /// </summary>
        private IContextIdentifier _currentContext;

        private ServersStatusPaneControl _pane;
        /// <summary>
        /// Runs TaskCounterThreadLoop; ClosePane joins it before the panel is disposed.
        /// </summary>
        private Thread _taskCounterThread;
        /// <summary>
        /// Volatile because both worker loops and the queued result-dialog callback read it while
        /// ClosePane sets it on the UI thread.
        /// </summary>
        private volatile bool _stopThreads;
        /// <summary>
        /// Finished test tasks per host, handed to TestResultForm. A new dictionary is made for
        /// each test or reboot click, and AddCompletedTestTask fills it under _testLock.
        /// </summary>
        private Dictionary<Guid, List<Task>> _completedTestTasks;
        /// <summary>
        /// True only between PreparePane and the LoadConfigData call that follows it, so the first
        /// load does not force a re-ping of every host.
        /// </summary>
        private bool _prepareRan;
        private Thread _testThread;
        /// <summary>
        /// Installed package names per host ID, replaced only by a successful package query.
        /// </summary>
        private Dictionary<Guid, List<string>> _packageInformation = new Dictionary<Guid, List<string>>();
        /// <summary>
        /// Package query flag per host ID: true means query on the next InstalledPackages call,
        /// false means done, and a missing key means never queued.
        /// </summary>
        private Dictionary<Guid, bool> _updatePackageInformation = new Dictionary<Guid, bool>();
        /// <summary>
        /// Ping flag per host ID: true means ping on the next PingHosts call, false means already
        /// answered. PingHosts also pings a host whose key is missing.
        /// </summary>
        private Dictionary<Guid, bool> _updatePingInformation = new Dictionary<Guid, bool>();
        /// <summary>
        /// Last task result per host ID; UpdateGrid turns it into the status image.
        /// </summary>
        private Dictionary<Guid, VideoOS.SoftwareManager.Core.Task.TaskResult> _taskResult = new Dictionary<Guid, VideoOS.SoftwareManager.Core.Task.TaskResult>();
        /// <summary>
        /// Check-box state per immutable host ID, written back into the rebuilt rows so check marks
        /// survive UpdateGrid.
        /// </summary>
        private Dictionary<Guid, bool> _checkedInformation = new Dictionary<Guid, bool>();
        private Dictionary<Guid, string> _statusInformation = new Dictionary<Guid, string>();
        /// <summary>
        /// Hosts of the current test run whose results have not been recorded yet; read and changed
        /// only while holding _testLock.
        /// </summary>
        private List<Guid> _lastTestIDs = new List<Guid>();
        /// <summary>
        /// Guards _lastTestIDs and _completedTestTasks between the UI thread, the test result
        /// thread and AddCompletedTestTask.
        /// </summary>
        private object _testLock = new object();
        /// <summary>
        /// Cell under the last right-click; the context-menu handlers use its row to find the host.
        /// </summary>
        private Position _mousePosition;

        string IStatusPane10.Id
        {
            get { return "Servers"; }
        }

        void IStatusPane10.PreparePane(IContextIdentifier Context, out Control Panel)
        {
            _pane = new ServersStatusPaneControl();
            // The observers' updates go to the UI thread through the grid's handle; LoadConfigData
            // starts the first tasks before the framework docks the pane, so the handle is made now.
            _pane.CreateControl();
            // Stored for the wizard launched by the manage button.
            _currentContext = Context;

            _pane.HeaderText.Text = Plugin.StatusPaneStrings.GetString("ServersHeader", Plugin.Culture);
            _pane.manageButton.Text = Plugin.StatusPaneStrings.GetString("ButtonManageServers", Plugin.Culture);
            _pane.selectAllButton.Text = Plugin.StatusPaneStrings.GetString("ButtonSelectAll", Plugin.Culture);
            _pane.ClearAllButton.Text = Plugin.StatusPaneStrings.GetString("ButtonClearAll", Plugin.Culture);
            _pane.testServersButton.Text = Plugin.StatusPaneStrings.GetString("ButtonTest", Plugin.Culture);
            _pane.rebootButton.Text = Plugin.StatusPaneStrings.GetString("ButtonReboot", Plugin.Culture);

            // Column layout, in ServerGridColumn order: 0 host ID, 1 test checkbox, 2 result
            // image, 3 host name, 4 local repository, 5 packages, 6 authentication, 7 status, 8
            // immutable host ID. The null entries give the hidden ID columns no header.
            object[] header =
                {
                    null,
                    new FixedSizeGridHeader("", 20, false),
                    new FixedSizeGridHeader("", 20, false),
                    new FixedSizeGridHeader(Plugin.StatusPaneStrings.GetString("ServersGridAddress", Plugin.Culture), 200, true),
                    new FixedSizeGridHeader(Plugin.StatusPaneStrings.GetString("ServersGridLocalRepository", Plugin.Culture), 200, true),
                    new FixedSizeGridHeader(Plugin.StatusPaneStrings.GetString("ServersGridInstalledPackages", Plugin.Culture), 400, true),
                    new FixedSizeGridHeader(Plugin.StatusPaneStrings.GetString("ServersGridAuthentication", Plugin.Culture), 200, true),
                    new FixedSizeGridHeader(Plugin.StatusPaneStrings.GetString("ServersGridStatus", Plugin.Culture), 200, true),
                    null
                };

            // The second argument is passed with the header array; the row cells built in
            // UpdateGrid follow the same column order.
            _pane.ServerGrid.SetHeaders(header, true);
            // selection changed
            _pane.ServerGrid.OnValueChanged += OnValueChanged;
            _pane.selectAllButton.Click += selectAll_Click;
            _pane.ClearAllButton.Click += ClearAllButton_Click;
            _pane.testServersButton.Click += testServersButton_Click;
            _pane.manageButton.Click += manageButton_Click;
            _pane.rebootButton.Click += rebootButton_Click;
            // Right-clicks on the grid open the per-server context menu.
            _pane.ServerGrid.grid.MouseDown += grid_MouseDown;
            _pane.ServerGrid.AutoScroll = true;

            // The thread is created here and started only after the pane and flags are set up.
            _taskCounterThread = new Thread(TaskCounterThreadLoop);
            // A previous ClosePane on this object leaves the flag true, and the new loop would
            // exit at once without this reset.
            _stopThreads = false;
            Panel = _pane;
            _taskCounterThread.Start();
            // Read by the LoadConfigData call that follows, so the first load pings only hosts not
            // yet seen.
            _prepareRan = true;
        }

        /// <summary>
        /// Rebuilds the rows, flags hosts for pinging and pings them if the managers allow it. The
        /// framework calls it after PreparePane, and ConfigDataChanged also calls it.
        /// </summary>
        void IStatusPane10.LoadConfigData(IContextIdentifier Context, Control Panel)
        {
            UpdateGrid();
            // ServerAdded is the left operand, so it always runs and flags new hosts. If no host
            // is new and this is not the first load, every known host is flagged for a re-ping.
            // Example: hosts A and B were pinged before and the config changes with no new host,
            // so both go back to true.
            if (!ServerAdded() && !_prepareRan)
            {
                List<Guid> keys = new List<Guid>(_updatePingInformation.Keys);
                foreach (Guid key in keys)
                {
                    _updatePingInformation[key] = true;
                }
            }
            // Pings when the main manager runs no tasks, or when no package query has ever been
            // queued. The second case covers the first load even while other tasks are running.
            if ((!Plugin.SMManager.IsTasksRunning()) || _updatePackageInformation.Count == 0)
            {
                PingHosts();
            }
            _prepareRan = false;
        }

        /// <summary>
        /// Clears the grid and adds one row per configured host, filling each row only from the
        /// per-host dictionaries. It is called after every state change instead of editing single
        /// cells.
        /// </summary>
        private void UpdateGrid()
        {
            _pane.ServerGrid.Clear(false);
            foreach (Host.Host host in Plugin.SMConfigurationManager.Hosts)
            {
                Host.ServerHost serverHost = (Host.ServerHost)host;
                ExtendedHostInfo extendedHostInfo = serverHost.Info as ExtendedHostInfo;

                bool testStatus;
                // A host with no stored check state shows unchecked.
                if (!_checkedInformation.TryGetValue(extendedHostInfo.ImmutableHostId, out testStatus))
                {
                    testStatus = false;
                }


                List<string> packages;
                // A host whose packages are unknown shows an empty multiline cell.
                if (!_packageInformation.TryGetValue(host.ID, out packages))
                    packages = new List<string>();

                string authenticationText;
                // With default credentials the cell shows a localized label. Otherwise it shows
                // the user, prefixed by a non-blank domain; for example, domain "DOM" and user
                // "op" give "DOM\op".
                if (extendedHostInfo.DefaultCredentials)
                {
                    authenticationText = Plugin.LocalizedStrings.GetString("DefaultCredentials");
                }
                else
                {
                    authenticationText = extendedHostInfo.User;
                    if (!string.IsNullOrWhiteSpace(extendedHostInfo.Domain))
                    {
                        authenticationText = string.Format("{0}\\{1}", extendedHostInfo.Domain, extendedHostInfo.User);
                    }
                }

                Image indicationImage;
                TaskResult taskStatus;
                // A host with no stored result, such as one not yet pinged, shows the failed
                // image.
                if (!_taskResult.TryGetValue(host.ID, out taskStatus))
                {
                    indicationImage = Plugin.BitmapResources.FailedImage;
                }
                else
                {
                    // Success and Running have their own images; every other result shows the
                    // failed image.
                    switch (taskStatus)
                    {
                        case TaskResult.Success:
                            indicationImage = Plugin.BitmapResources.SuccededImage;
                            break;
                        case TaskResult.Running:
                            indicationImage = Plugin.BitmapResources.TaskRunningImage;
                            break;
                        default:
                            indicationImage = Plugin.BitmapResources.FailedImage;
                            break;
                    }
                }

                string progressStatus;
                // No status text yet shows an empty cell.
                if (!_statusInformation.TryGetValue(host.ID, out progressStatus))
                {
                    progressStatus = "";
                }

                // Cell order must match ServerGridColumn, because every handler reads cells back
                // by (int)ServerGridColumn index. The check-box cell holds a bool, which the
                // handlers compare by its "True" string.
                object[] row = {
                                  new GridCell(host.ID.ToString(), true),
                                  new GridCell(testStatus, false, false),
                                  new GridCellLink(indicationImage, "", false),
                                  new GridCell(host.Info.HostName, true),
                                  new GridCell(host.LocalRepository, true),
                                  new GridCellMultiline(packages),
                                  new GridCell(authenticationText, true),
                                  new GridCell(progressStatus, true),
                                  new GridCell(extendedHostInfo.ImmutableHostId.ToString(), true)
                              };

                _pane.ServerGrid.AddRow(row);
            }
            // Row 0 is the header, so data rows start at 1. The result image is given the default
            // mouse cursor.
            for (int i = 1; i < _pane.ServerGrid.grid.RowsCount; i++)
            {
                // Rows are rebuilt on every update, so the controller has to be added again each
                // time.
                _pane.ServerGrid.grid[i, (int)ServerGridColumn.StatusImage].AddController(MouseCursor.Default);
            }
        }

        /// <summary>
        /// Adds a true ping flag for each grid row whose host ID has no entry in
        /// _updatePingInformation, and returns whether any was added. It reads the grid, so
        /// UpdateGrid must run first. Example: the grid holds A and B and only A has an entry, so B
        /// gets true and the method returns true.
        /// </summary>
        private bool ServerAdded()
        {
            bool serverAdded = false;
            for (int i = 1; i < _pane.ServerGrid.grid.RowsCount; i++)
            {
                Guid currentServerID = new Guid(_pane.ServerGrid.grid[i, (int)ServerGridColumn.Guid].Value.ToString());
                if (!_updatePingInformation.ContainsKey(currentServerID))
                {
                    _updatePingInformation.Add(currentServerID, true);
                    serverAdded = true;
                }
            }
            return serverAdded;
        }

        void IStatusPane10.SaveConfigData(IContextIdentifier Context, Control Panel, CancelEventArgs Cancel)
        {
        }

        /// <summary>
        /// Only right-clicks on a data cell open the menu: Row &gt; 0 skips the header and Column
        /// &gt; 0 skips the hidden ID column.
        /// </summary>
        private void grid_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                Position mousePosition = _pane.ServerGrid.grid.PositionAtPoint(new Point(e.X, e.Y));
                if (mousePosition.Row > 0 && mousePosition.Column > 0)
                {
                    // Saved before the menu is shown, because the three handlers read the row from
                    // this field rather than from the click.
                    _mousePosition = mousePosition;
                    ContextMenuStrip contextMenu = new ContextMenuStrip();
                    contextMenu.Items.Add(Plugin.StatusPaneStrings.GetString("ContextMenuRemove", Plugin.Culture), Plugin.BitmapResources.RemoveServerImage, RemoveServer);
                    contextMenu.Items.Add(Plugin.StatusPaneStrings.GetString("ContextMenuServerInfo", Plugin.Culture), Plugin.BitmapResources.EditServerImage, ChangeServerInformation);
                    contextMenu.Items.Add(Plugin.StatusPaneStrings.GetString("ContextMenuRemoteDesktop", Plugin.Culture), Plugin.BitmapResources.RemoteDesktopImage, RemoteDesktop);
                    Point point = _pane.ServerGrid.grid.PointToScreen(new Point(e.X, e.Y));
                    contextMenu.Show(point);
                }
            }
        }

        /// <summary>
        /// Asks for confirmation using the row's host name, then removes the host from every state
        /// dictionary, from the test list and from the configuration.
        /// </summary>
        private void RemoveServer(object Sender, EventArgs args)
        {
            string label = Plugin.LocalizedStrings.GetString("MsgBoxRemoveServerText", Plugin.Culture);
            string caption = Plugin.LocalizedStrings.GetString("MsgBoxRemoveServerCaption", Plugin.Culture);
            string result = Plugin.QuestionDialogServer.ShowQuestionDialog("YesNo", string.Format(label, _pane.ServerGrid.grid[_mousePosition.Row, (int)ServerGridColumn.HostName]), string.Format(caption, _pane.ServerGrid.grid[_mousePosition.Row, (int)ServerGridColumn.HostName]));
            // The dialog server returns the chosen button as a string, so only the exact "Yes"
            // goes ahead.
            if (result.Equals("Yes"))
            {
                Guid hostID = new Guid(_pane.ServerGrid.grid[_mousePosition.Row, (int)ServerGridColumn.Guid].ToString());

                // Tasks for the host are stopped in both the main manager and the test manager
                // before its state is dropped.
                Plugin.SMManager.StopHostTasks(new[] { hostID }, StopLevels.STOPALLRUNS);
                Plugin.SMManagerTest.StopHostTasks(new[] { hostID });

                _packageInformation.Remove(hostID);
                _taskResult.Remove(hostID);
                // Check state is keyed by the immutable ID, so it is read from its own hidden
                // column rather than using hostID.
                _checkedInformation.Remove(new Guid(_pane.ServerGrid.grid[_mousePosition.Row, (int)ServerGridColumn.ImmutableHostId].ToString()));
                _statusInformation.Remove(hostID);

                _updatePackageInformation.Remove(hostID);
                _updatePingInformation.Remove(hostID);
                
                // The test result thread reads _lastTestIDs under _testLock, so the removal takes
                // the same lock.
                bool taken = false;
                try
                {
                    Monitor.Enter(_testLock, ref taken);
                    _lastTestIDs.Remove(hostID);
                }
                finally
                {
                    if (taken)
                        Monitor.Exit(_testLock);
                }

                // The host leaves the configuration first, so the rebuild that follows no longer
                // makes a row for it.
                Plugin.SMConfigurationManager.RemoveServer(hostID);
                UpdateGrid();
            }
        }

        private void RemoteDesktop(object Sender, EventArgs args)
        {
            Process process = new Process();
            process.StartInfo.FileName = "mstsc.exe";
            // Starts the Remote Desktop client with the /admin and /V options, using the host name.
            process.StartInfo.Arguments = "/admin /V " + _pane.ServerGrid.grid[_mousePosition.Row, (int)ServerGridColumn.HostName];
            process.Start();
        }

        /// <summary>
        /// Looks up the clicked row's host in the configuration and, if it is found, opens a modal
        /// dialog prefilled with its current address, repository and credentials. The dialog is
        /// disposed when it closes.
        /// </summary>
        private void ChangeServerInformation(object Sender, EventArgs args)
        {
            Host.Host host;
            Guid hostID = new Guid(_pane.ServerGrid.grid[_mousePosition.Row, (int)ServerGridColumn.Guid].Value.ToString());
            if (Plugin.SMConfigurationManager.Hosts.TryGetValue(hostID, out host))
            {
                ExtendedHostInfo tempExtendedHostInfo = host.Info as ExtendedHostInfo;
                using (Dialog.ChangeServerInformation changeServerInformation = new Dialog.ChangeServerInformation(hostID, tempExtendedHostInfo.HostName, host.LocalRepository, tempExtendedHostInfo.User, tempExtendedHostInfo.Password, tempExtendedHostInfo.Domain, tempExtendedHostInfo.DefaultCredentials))
                {
                    changeServerInformation.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Records one finished test task for a host, ignoring a task already in that host's list.
        /// It also removes the host from _lastTestIDs so TestResultThreadFunction stops waiting for
        /// it. It writes into the dictionary created by the last test click.
        /// </summary>
        public void AddCompletedTestTask(Guid hostID, Task task)
        {
            List<Task> taskList;
            bool taken = false;
            try
            {
                Monitor.Enter(_testLock, ref taken);
                if (_completedTestTasks.TryGetValue(hostID, out taskList))
                {
                    if (!taskList.Contains(task))
                        taskList.Add(task);
                }
                else
                {
                    taskList = new List<Task>();
                    taskList.Add(task);
                    _completedTestTasks.Add(hostID, taskList);
                }
                _lastTestIDs.Remove(hostID);
            }
            finally
            {
                if (taken)
                    Monitor.Exit(_testLock);
            }
        }

        /// <summary>
        /// Every 200 ms checks, under _testLock, whether any test task still runs for the hosts
        /// left in _lastTestIDs, and leaves the loop when none does. When the pane is not closing,
        /// it then queues the result dialog and refreshes the buttons.
        /// </summary>
        private void TestResultThreadFunction()
        {
            while (!_stopThreads)
            {
                bool gotLock = false;

                try
                {
                    Monitor.Enter(_testLock, ref gotLock);

                    if (!Plugin.SMManagerTest.IsTasksRunning(_lastTestIDs.ToArray()))
                    {
                        // Breaking inside the try still runs the finally block, so the lock is
                        // released.
                        break;
                    }
                }
                finally
                {
                    if (gotLock)
                        Monitor.Exit(_testLock);
                }
                // Sleeps outside the lock so AddCompletedTestTask is not held up between polls.
                Thread.Sleep(200);
            }
            if (!_stopThreads)
            {
                if (_pane != null)
                {
                    // The form is shown on the pane's UI thread, owned by the pane's form. This worker
                    // does not wait for it, so ClosePane's Join cannot block on it, and a pane closed
                    // before the call runs shows nothing. (A second UI thread hangs in Mono's X11 when
                    // the tree scrolls.)
                    _pane.BeginInvoke(new MethodInvoker(() =>
                    {
                        // ClosePane may have run between the queueing and this callback; the check
                        // keeps the dialog from opening for a closing pane.
                        if (_stopThreads)
                            return;
                        TestResultForm testResultForm = new TestResultForm(_completedTestTasks);
                        testResultForm.ShowDialog(_pane.FindForm());
                    }));
                }
                // May run on this worker; the method moves itself to the UI thread.
                SetEnableDisableButtonStates();
            }
        }

        /// <summary>
        /// Stores a changed check box under the row's immutable host ID so the next rebuild keeps
        /// it. Every value change also re-evaluates the button states.
        /// </summary>
        private void OnValueChanged(SourceGrid.CellContext sender, EventArgs e)
        {
            if (sender.Position.Column == (int)ServerGridColumn.CheckMark && sender.Position.Row > 0) // test checkbox column and not header
            {
                Guid ID = new Guid(_pane.ServerGrid.grid[sender.Position.Row, (int)ServerGridColumn.ImmutableHostId].ToString());

                if (_checkedInformation.ContainsKey(ID))
                {
                    // The check-box cell's value is a bool, set in UpdateGrid or by the select and
                    // clear buttons.
                    _checkedInformation[ID] = (bool)_pane.ServerGrid.grid[sender.Position.Row, (int)ServerGridColumn.CheckMark].Value;
                }
                else
                {
                    _checkedInformation.Add(ID, (bool)_pane.ServerGrid.grid[sender.Position.Row, (int)ServerGridColumn.CheckMark].Value);
                }
            }
            SetEnableDisableButtonStates();
        }

        /// <summary>
        /// Returns the path with exactly one trailing backslash added when it has none; for
        /// example, "C:\repo" becomes "C:\repo\" and "C:\repo\" is returned unchanged.
        /// </summary>
        private string GetCorrectedPath(string path)
        {
            if (path.EndsWith("\\"))
            {
                return path;
            }
            return path.PadRight(path.Length + 1, '\\');
        }

        /// <summary>
        /// Shuts down in a fixed order: it unhooks the value handler, signals both loops to stop,
        /// stops and waits for unfinished tests, joins the threads and only then disposes the
        /// panel.
        /// </summary>
        void IStatusPane10.ClosePane(IContextIdentifier Context, Control Panel)
        {
            ServersStatusPaneControl pane = (ServersStatusPaneControl)Panel;
            pane.ServerGrid.OnValueChanged -= OnValueChanged;
            // Set before the joins so TaskCounterThreadLoop and TestResultThreadFunction leave
            // their loops.
            _stopThreads = true;
            Guid[] testHostIDs;
            bool taken = false;
            try
            {
                Monitor.Enter(_testLock, ref taken);
                // Copied under the lock because AddCompletedTestTask may change the list while it
                // is being read.
                testHostIDs = _lastTestIDs.ToArray();
            }
            finally
            {
                if (taken)
                    Monitor.Exit(_testLock);
            }

            if (testHostIDs.Length > 0 && Plugin.SMManagerTest.IsTasksRunning(testHostIDs))
            {
                Plugin.SMManagerTest.StopHostTasks(testHostIDs);

                WaitForTaskCompletionForm waitForTask = new WaitForTaskCompletionForm();
                // Shows a wait form until the stopped test tasks have ended.
                waitForTask.WaitForTestTasks(Plugin.SMManagerTest, testHostIDs);
            }
            // Both workers use _pane, so they are joined before the panel is disposed and _pane is
            // cleared.
            _taskCounterThread.Join();
            // _testThread exists only after a test click, and an unstarted thread cannot be
            // joined.
            if (_testThread != null && _testThread.ThreadState != System.Threading.ThreadState.Unstarted)
                _testThread.Join();
            Panel.Dispose();
            // Cleared so later Update calls and button refreshes find no pane and do nothing.
            _pane = null;
        }
        /// <summary>
        /// By now _prepareRan is false, so a reload with no new host re-pings every host.
        /// </summary>
        void IStatusPane10.ConfigDataChanged(IContextIdentifier Context, Control Panel)
        {
            ((IStatusPane10)this).LoadConfigData(Context, Panel);
        }

        /// <summary>
        /// Checks every row and records each row's state under its immutable ID, the same key
        /// UpdateGrid reads back.
        /// </summary>
        private void selectAll_Click(object sender, EventArgs e)
        {
            for (int i = 1; i < _pane.ServerGrid.grid.RowsCount; i++)
            {
                _pane.ServerGrid.grid[i, (int)ServerGridColumn.CheckMark].Value = true;
                Guid ID = new Guid(_pane.ServerGrid.grid[i, (int)ServerGridColumn.ImmutableHostId].ToString());
                if (_checkedInformation.ContainsKey(ID))
                {
                    _checkedInformation[ID] = true;
                }
                else
                {
                    _checkedInformation.Add(ID, true);
                }
            }
            SetEnableDisableButtonStates();
        }

        /// <summary>
        /// Mirror of selectAll_Click that stores false for every row.
        /// </summary>
        private void ClearAllButton_Click(object sender, EventArgs e)
        {
            for (int i = 1; i < _pane.ServerGrid.grid.RowsCount; i++)
            {
                _pane.ServerGrid.grid[i, (int)ServerGridColumn.CheckMark].Value = false;
                Guid ID = new Guid(_pane.ServerGrid.grid[i, (int)ServerGridColumn.ImmutableHostId].ToString());
                if (_checkedInformation.ContainsKey(ID))
                {
                    _checkedInformation[ID] = false;
                }
                else
                {
                    _checkedInformation.Add(ID, false);
                }
            }
            SetEnableDisableButtonStates();
        }

        /// <summary>
        /// Builds one ping observer for each row whose ping flag is true or missing, then pings
        /// them all in one call. Example: flags A=false and B=true with C missing pings B and C.
        /// </summary>
        private void PingHosts()
        {
            List<ObservableHost> observableHosts = new List<ObservableHost>();
            Guid currentServerID;
            for (int i = 1; i < _pane.ServerGrid.grid.RowsCount; i++)
            {
                currentServerID = new Guid(_pane.ServerGrid.grid[i, (int)ServerGridColumn.Guid].Value.ToString());
                if (!_updatePingInformation.ContainsKey(currentServerID) || _updatePingInformation[currentServerID])
                {
                    // The host object comes from the manager by ID, not from the configuration
                    // list that UpdateGrid uses.
                    Host.Host host = Plugin.SMManager.GetHost(currentServerID);
                    observableHosts.Add(new ObservableHost(currentServerID, new AsyncPingObserver(this, host)));
                }
            }

            // Nothing is sent when no row needs a ping.
            if (observableHosts.Count() > 0) Plugin.SMManager.Ping(observableHosts.ToArray(), true);
        }

        /// <summary>
        /// Queries installed packages for the rows whose package flag is true. Unlike PingHosts, a
        /// host with no flag is skipped.
        /// </summary>
        private void InstalledPackages()
        {
            Guid currentServerID;
            List<ObservableHost> observableHosts = new List<ObservableHost>();
            for (int i = 1; i < _pane.ServerGrid.grid.RowsCount; i++)
            {
                currentServerID = new Guid(_pane.ServerGrid.grid[i, (int)ServerGridColumn.Guid].Value.ToString());
                if (_updatePackageInformation.ContainsKey(currentServerID) && _updatePackageInformation[currentServerID])
                {
                    Host.Host host = Plugin.SMManager.GetHost(currentServerID);
                    observableHosts.Add(new ObservableHost(currentServerID, new AsyncGetInstalledPackagesObserver(this, host, true)));
                }
            }

            if (observableHosts.Count() > 0) Plugin.SMManager.GetInstalledPackages(observableHosts.ToArray(), true);
        }

        /// <summary>
        /// Starts a test of every checked host and a thread that waits for the results; nothing
        /// starts when no row is checked.
        /// </summary>
        private void testServersButton_Click(object sender, EventArgs e)
        {
            Guid currentServerID;
            List<Guid> testIDs = new List<Guid>();
            List<ObservableHost> observableHosts = new List<ObservableHost>();
            for (int i = 1; i < _pane.ServerGrid.grid.RowsCount; i++)
            {
                // Check state is read from the cell text, which is "True" only for a checked bool
                // cell.
                if (_pane.ServerGrid.grid[i, (int)ServerGridColumn.CheckMark].Value.ToString() == "True")
                {
                    currentServerID = new Guid(_pane.ServerGrid.grid[i, (int)ServerGridColumn.Guid].Value.ToString());
                    Host.Host host = Plugin.SMManager.GetHost(currentServerID);
                    observableHosts.Add(new ObservableHost(currentServerID, new AsyncTestObserver(this, host, true)));
                    testIDs.Add(currentServerID);
                }
            }

            if (observableHosts.Count() > 0)
            {
                bool taken = false;
                try
                {
                    // The lock covers the reset, the ID list and the start of the tests, so an
                    // AddCompletedTestTask call waits until the new dictionary and list are in
                    // place.
                    Monitor.Enter(_testLock, ref taken);
                    _completedTestTasks = new Dictionary<Guid, List<Task>>();
                    // The local list itself becomes the shared list, so it must not be changed
                    // outside _testLock after this point.
                    _lastTestIDs = testIDs;
                    Plugin.SMManagerTest.TestHosts(observableHosts.ToArray());
                    _testThread = new Thread(TestResultThreadFunction);
                    _testThread.Start();
                }
                finally
                {
                    if (taken)
                        Monitor.Exit(_testLock);
                }
            }

            SetEnableDisableButtonStates();
        }

        /// <summary>
        /// Reboots every checked host through the main manager. Unlike a test, it starts no result
        /// thread and leaves _lastTestIDs unchanged.
        /// </summary>
        private void rebootButton_Click(object sender, EventArgs e)
        {
            Guid currentServerID;
            List<ObservableHost> observableHosts = new List<ObservableHost>();
            for (int i = 1; i < _pane.ServerGrid.grid.RowsCount; i++)
            {
                if (_pane.ServerGrid.grid[i, (int)ServerGridColumn.CheckMark].Value.ToString() == "True")
                {
                    currentServerID = new Guid(_pane.ServerGrid.grid[i, (int)ServerGridColumn.Guid].Value.ToString());
                    Host.Host host = Plugin.SMManager.GetHost(currentServerID);
                    observableHosts.Add(new ObservableHost(currentServerID, new AsyncRebootObserver(this, host)));
                }
            }

            if (observableHosts.Count() > 0)
            {
                _completedTestTasks = new Dictionary<Guid, List<Task>>();
                Plugin.SMManager.Reboot(observableHosts.ToArray(), true);
            }

            SetEnableDisableButtonStates();
        }

        /// <summary>
        /// Stores a host's status text and result and rebuilds the grid; does nothing once the pane
        /// is closed.
        /// </summary>
        public void UpdateGridCell(int Column, Guid hostID, string status, TaskResult taskResult)
        {
            if (_pane != null)
            {
                // Called from a worker thread, it queues itself to the grid's UI thread and
                // returns at once; the queued call then finds InvokeRequired false.
                if (_pane.ServerGrid.grid.InvokeRequired)
                {
                    _pane.ServerGrid.grid.BeginInvoke(new UpdateGridCellDelegate(UpdateGridCell), Column, hostID, status, taskResult);
                    return;
                }
                if (_statusInformation.ContainsKey(hostID))
                {
                    _statusInformation[hostID] = status;
                }
                else
                {
                    _statusInformation.Add(hostID, status);
                }
                if (_taskResult.ContainsKey(hostID))
                {
                    _taskResult[hostID] = taskResult;
                }
                else
                {
                    _taskResult.Add(hostID, taskResult);
                }

                UpdateGrid();
            }
        }

        /// <summary>
        /// Like UpdateGridCell, and it also clears the host's ping flag. On a host's first
        /// successful ping it queues and starts a package query. Example: host H answers for the
        /// first time, so H has no package flag; the flag becomes true and InstalledPackages
        /// queries H. Later successful pings find the key and query nothing.
        /// </summary>
        public void UpdatePingGridCell(int Column, Guid hostID, string status, TaskResult taskResult)
        {
            if (_pane != null)
            {
                if (_pane.ServerGrid.grid.InvokeRequired)
                {
                    _pane.ServerGrid.grid.BeginInvoke(new UpdatePingGridCellDelegate(UpdatePingGridCell), Column, hostID, status, taskResult);
                    return;
                }

                if (_statusInformation.ContainsKey(hostID))
                {
                    _statusInformation[hostID] = status;
                }
                else
                {
                    _statusInformation.Add(hostID, status);
                }
                if (_taskResult.ContainsKey(hostID))
                {
                    _taskResult[hostID] = taskResult;
                }
                else
                {
                    _taskResult.Add(hostID, taskResult);
                }
                if (_updatePingInformation.ContainsKey(hostID))
                {
                    _updatePingInformation[hostID] = false;
                }
                else
                {
                    _updatePingInformation.Add(hostID, false);
                }

                if (taskResult == TaskResult.Success && !_updatePackageInformation.ContainsKey(hostID))
                {
                    _updatePackageInformation.Add(hostID, true);
                    // InstalledPackages also queries any other host whose package flag is still
                    // true.
                    InstalledPackages();
                }

                UpdateGrid();
            }
        }

        /// <summary>
        /// Stores a package query's status and result, keeps the package list only when the query
        /// succeeded, and marks the query done once it is no longer running.
        /// </summary>
        public void UpdateMultiGridCell(int Column, Guid hostID, IList<string> text, string status, TaskResult taskResult)
        {
            if (_pane != null)
            {
                if (_pane.ServerGrid.grid.InvokeRequired)
                {
                    _pane.ServerGrid.grid.BeginInvoke(new UpdateMultiGridCellDelegate(UpdateMultiGridCell), Column, hostID, text, status, taskResult);
                    return;
                }

                if (_statusInformation.ContainsKey(hostID))
                {
                    _statusInformation[hostID] = status;
                }
                else
                {
                    _statusInformation.Add(hostID, status);
                }
                if (_taskResult.ContainsKey(hostID))
                {
                    _taskResult[hostID] = taskResult;
                }
                else
                {
                    _taskResult.Add(hostID, taskResult);
                }

                if (taskResult == TaskResult.Success)
                {
                    // The stored list is a new list built from the caller's items, so later
                    // changes to the caller's IList do not reach it.
                    List<string> temp = new List<string>();
                    foreach (string t in text)
                    {
                        temp.Add(t);
                    }

                    if (_packageInformation.ContainsKey(hostID))
                    {
                        _packageInformation[hostID] = temp;
                    }
                    else
                    {
                        _packageInformation.Add(hostID, temp);
                    }
                }

                // A failed query also clears the flag, so it is not repeated until
                // manageButton_Click sets the flag again.
                if (taskResult != TaskResult.Running)
                {
                    if (_updatePackageInformation.ContainsKey(hostID))
                    {
                        _updatePackageInformation[hostID] = false;
                    }
                    else
                    {
                        _updatePackageInformation.Add(hostID, false);
                    }
                }
                UpdateGrid();
            }
        }

        /// <summary>
        /// Refuses to run without a repository. Otherwise it queues a package refresh for each
        /// checked host, runs the management wizard on them and then re-queries their packages.
        /// </summary>
        private void manageButton_Click(object sender, EventArgs e)
        {
            // An empty repository ID means none is configured, and the method shows an error and
            // returns.
            if (Plugin.SMConfigurationManager.RepositoryID.Equals(Guid.Empty))
            {
                string label = Plugin.LocalizedStrings.GetString("MsgBoxErrorNoRepository", Plugin.Culture);
                string caption = Plugin.LocalizedStrings.GetString("MsgBoxErrorCaption", Plugin.Culture);
                Plugin.QuestionDialogServer.ShowQuestionDialog("Error", label, caption);
                return;
            }


            SoftwareManagement manage = new SoftwareManagement();
            List<Guid> selectedServers = new List<Guid>();
            for (int i = 1; i < _pane.ServerGrid.grid.RowsCount; i++)
            {
                if (_pane.ServerGrid.grid[i, (int)ServerGridColumn.CheckMark].Value.ToString() == "True")
                {
                    Guid currentServerID = new Guid(_pane.ServerGrid.grid[i, (int)ServerGridColumn.Guid].Value.ToString());
                    selectedServers.Add(currentServerID);
                    if (_updatePackageInformation.ContainsKey(currentServerID))
                    {
                        _updatePackageInformation[currentServerID] = true;
                    }
                    else
                    {
                        _updatePackageInformation.Add(currentServerID, true);
                    }
                }
            }
            manage.SMManager = Plugin.SMManager;
            manage.HostIDs = selectedServers.ToArray();
            ((IWizardType10)manage).RunWizard(sender as Control, _currentContext);

            // Runs after RunWizard returns and queries every host flagged above.
            InstalledPackages();
        }

        /// <summary>
        /// Enables test, manage and reboot only when at least one row is checked and neither
        /// manager runs a task. It is called from the UI thread and from both workers.
        /// </summary>
        private void SetEnableDisableButtonStates()
        {
            if (_pane != null)
            {
                // Called off the UI thread, it queues itself there and returns without waiting.
                if (_pane.InvokeRequired)
                {
                    _pane.BeginInvoke(new SetEnableDisableButtonStatesDelegate(SetEnableDisableButtonStates));
                    return;
                }

                bool anyServerChecked = false;
                for (int i = 1; i < _pane.ServerGrid.grid.RowsCount; i++)
                {
                    if (_pane.ServerGrid.grid[i, (int)ServerGridColumn.CheckMark].Value.ToString() == "True")
                    {
                        anyServerChecked = true;
                        break;
                    }
                }

                bool disableButtons = Plugin.SMManager.IsTasksRunning() || Plugin.SMManagerTest.IsTasksRunning() || !anyServerChecked;

                _pane.testServersButton.Enabled = !disableButtons;
                _pane.manageButton.Enabled = !disableButtons;
                _pane.rebootButton.Enabled = !disableButtons;
            }
        }

        /// <summary>
        /// Regularly check if any tasks are still running and update gui according to that,
        /// used for disable buttons if task is open instead off pooling each server task status.
        /// </summary>
        private void TaskCounterThreadLoop()
        {
            // The try wraps the whole loop, so any exception ends the thread silently instead of
            // reaching the thread pool or the process.
            try
            {
                while (!_stopThreads)
                {
                    SetEnableDisableButtonStates();
                    Thread.Sleep(200);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The delegate types match their methods' signatures so BeginInvoke can queue those
        /// methods on the UI thread.
        /// </summary>
        private delegate void SetEnableDisableButtonStatesDelegate();

        private delegate void UpdateGridCellDelegate(int Column, Guid hostID, string status, TaskResult taskResult);

        private delegate void UpdatePingGridCellDelegate(int Column, Guid hostID, string status, TaskResult taskResult);

        private delegate void UpdateMultiGridCellDelegate(int Column, Guid hostID, IList<string> text, string status, TaskResult taskResult);
    }
}
