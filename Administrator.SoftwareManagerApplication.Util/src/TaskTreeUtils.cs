using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using VideoOS.SoftwareManager.Core.Host;
using VideoOS.SoftwareManager.Core.Manager;
using VideoOS.SoftwareManager.Core.Package;
using VideoOS.SoftwareManager.Core.Task;
using Administrator.SoftwareManagerApplication.Util.OEM.Localized;

namespace Administrator.SoftwareManagerApplication.Util
{
    /// <summary>
    /// Builds a results tree from per-host task lists, rolls each node's result up to its parent by
    /// keeping the highest TaskResult value, and can write the tree out as an indented text report.
    /// The rollup only works if the TaskResult values are ordered by severity, because results are
    /// compared as integers.
    /// </summary>
    public class TaskTreeUtils
    {
        private const int DEFAULT_INDENTATION = 3;


        private TaskResult _globalResult;

        /// <summary>
        /// Populates a tree with the task results from the given HostTaskDictionary.
        /// </summary>
        /// <param name="treeView">The tree to populate with the results</param>
        /// <param name="smManager">The software manager (used to fetch host names)</param>
        /// <param name="hostTaskDictionary">The host task dictionary containing the final task results for each host</param>
        public TaskResult PopulateTree(TreeView treeView, Manager smManager, System.Collections.Generic.Dictionary<Guid, System.Collections.Generic.List<Task>> hostTaskDictionary)
        {
            // Images are added in a fixed order, and UpdateNodeResult picks icons by these
            // positions. Reordering or inserting an image here shifts every status icon.
            ImageList images = new ImageList();

            images.Images.Add(Plugin.BitmapResources.IconSuccess);      //image index 0 = success
            images.Images.Add(Plugin.BitmapResources.ImageBasicUser);       //image index 1 = not updated
            images.Images.Add(Plugin.BitmapResources.IconUnknown);      //image index 2 = unknown
            images.Images.Add(Plugin.BitmapResources.IconWarning);   //image index 3 = warning
            images.Images.Add(Plugin.BitmapResources.IconError);        //image index 4 = fail

            // Reset before every population so the returned result covers only this dictionary.
            // Without the reset, a result from an earlier call would carry over.
            _globalResult = TaskResult.Success;

            // Populate the tree view with the tasks for each host
            treeView.ImageList = images;
            foreach (Guid hostKey in hostTaskDictionary.Keys)
            {
                Host host = smManager.GetHost(hostKey);

                // Hosts that the manager no longer knows are skipped entirely. Their tasks then
                // appear neither in the tree nor in the returned result.
                if (host != null)
                {
                    TreeNode hostNode = new TreeNode(host.Info.HostName);
                    // The host node needs a TreeNodeMetaData tag, otherwise UpdateNodeResult would
                    // not record the rolled-up result, and ExportTree and ExportHostNode would
                    // skip this host.
                    hostNode.Tag = new TreeNodeMetaData();

                    foreach (Task task in hostTaskDictionary[hostKey])
                    {
                        if (task is TaskSuite)
                        {
                            TreeNode suiteNode = CreateTaskSuiteNode(task as TaskSuite);                            

                            hostNode.Nodes.Add(suiteNode);
                            // Nodes are expanded automatically only when there is a single host,
                            // so that a multi-host tree opens collapsed.
                            if (hostTaskDictionary.Count == 1)
                            {
                                hostNode.Expand();
                                suiteNode.Expand();
                            }
                        }
                        else
                        {
                            TreeNode taskNode = CreateTaskNode(task);

                            hostNode.Nodes.Add(taskNode);
                        }

                        //Update the host result (e.g. if one task failed, then the result for the host should be fail)
                        UpdateNodeResult(hostNode, task.Result);
                    }

                    treeView.Nodes.Add(hostNode);
                }
            }

            return _globalResult;
        }

        /// <summary>
        /// Exports the tree node to a textfile.
        /// </summary>
        /// <param name="treeView">The tree</param>
        /// <param name="fileName">The result file name</param>
        public void ExportTree(TreeView treeView, String fileName)
        {
            try
            {
                // Passing false overwrites an existing file instead of appending to it.
                using (StreamWriter sw = new StreamWriter(fileName, false))
                {
                    int hostCount = treeView.Nodes.Count;
                    int hostSuccessCount = 0;
                    int hostUnknownCount = 0;
                    int hostFailCount = 0;
                    int hostWarningCount = 0;
                    int hostNotUpdatedCount = 0;

                    foreach (TreeNode node in treeView.Nodes)
                    {
                        // Only tagged nodes, which are the host nodes built by PopulateTree, are
                        // counted by result. hostCount still counts every root node, so the
                        // per-result counts may not add up to the total.
                        if ((node.Tag != null) && (node.Tag is TreeNodeMetaData))
                        {
                            TreeNodeMetaData tag = node.Tag as TreeNodeMetaData;

                            switch (tag.Result)
                            {
                                case TaskResult.Success:
                                    hostSuccessCount++;
                                    break;
                                case TaskResult.Unknown:
                                case TaskResult.TerminatedByUser:
                                    hostUnknownCount++;
                                    break;
                                case TaskResult.Warning:
                                    hostWarningCount++;
                                    break;
                                case TaskResult.Error:
                                    hostFailCount++;
                                    break;
                                case TaskResult.NotUpdated:
                                // Any result not listed above, including NotUpdated, is counted
                                // here and written as the stopped hosts.
                                default:
                                    hostNotUpdatedCount++;
                                    break;
                            }
                        }
                    }

                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine(string.Format(LocalizedStrings.ExportAutoGenerated, DateTime.Now.ToString()));
                    sb.AppendLine();
                    sb.AppendLine(LocalizedStrings.ExportSummary);
                    sb.AppendLine(string.Format(LocalizedStrings.ExportHostsTotal, hostCount));

                    // Summary lines are written only for non-zero counts. For example, 3 hosts
                    // with 2 successes and 1 failure produce the total, success and failed lines,
                    // but no warning line.
                    if (hostSuccessCount > 0)
                        sb.AppendLine(string.Format(LocalizedStrings.ExportHostsSuccess, hostSuccessCount));

                    if (hostFailCount > 0)
                        sb.AppendLine(string.Format(LocalizedStrings.ExportHostsFailed, hostFailCount));

                    if (hostWarningCount > 0)
                        sb.AppendLine(string.Format(LocalizedStrings.ExportHostsWarning, hostWarningCount));

                    if (hostUnknownCount > 0)
                        sb.AppendLine(string.Format(LocalizedStrings.ExportHostsUnknown, hostUnknownCount));

                    if (hostNotUpdatedCount > 0)
                        sb.AppendLine(string.Format(LocalizedStrings.ExportHostsStopped, hostNotUpdatedCount));
                    
                    sb.AppendLine();

                    foreach (TreeNode node in treeView.Nodes)
                    {
                        sb.Append(ExportHostNode(node));
                    }

                    sw.Write(sb.ToString());
                }
            }
            catch (Exception)
            {
                String msg = Plugin.LocalizedStrings.GetString("ExportError", Plugin.Culture);
                String caption = Plugin.LocalizedStrings.GetString("ExportErrorCaption", Plugin.Culture);

                Plugin.QuestionDialogServer.ShowQuestionDialog("Error", new string[] { msg, caption });
            }
        }

        /// <summary>
        /// Creates a new tree node form the given task suite node (including all child tasks).
        /// </summary>
        /// <param name="suite">The task suite</param>
        /// <returns>A new tree node containing the task suite details</returns>
        private TreeNode CreateTaskSuiteNode(TaskSuite suite)
        {
            TreeNode suiteNode = new TreeNode(ParseTaskType(suite.GetType()));
            // The suite gets its own metadata so its result can roll up independently. In the
            // export it is then written as a "Task:" header rather than as a detail line.
            suiteNode.Tag = new TreeNodeMetaData(suite);

            //Update the task suite result
            UpdateNodeResult(suiteNode, suite.Result);

            //Add task suite details
            AddDetailNode(suiteNode, string.Format(LocalizedStrings.TaskType, suite.GetType().Name.ToString()), Color.Black);

            //Add child nodes
            foreach (Task task in suite.Tasks)
            {
                // Child tasks are added as nodes, but their results do not feed into the suite
                // node. Only suite.Result sets the suite's icon.
                suiteNode.Nodes.Add(CreateTaskNode(task));
            }

            return suiteNode;
        }

        /// <summary>
        /// Creates a new tree node form the given task node.
        /// </summary>
        /// <param name="task">The task</param>
        /// <returns>A new tree node containing the task details</returns>
        private TreeNode CreateTaskNode(Task task)
        {
            TreeNode taskNode = new TreeNode(ParseTaskType(task.GetType()));
            taskNode.Tag = new TreeNodeMetaData(task);

            //Update the task result
            UpdateNodeResult(taskNode, task.Result);

            //Details		
            if (task.LastError != null && !task.ShowErrorWithWarningColor)
                AddDetailNode(taskNode, string.Format(LocalizedStrings.LastError, task.LastError.Message.Trim()), Color.Red);

            // When both a warning and an error flagged for warning colour exist, only the warning
            // message is shown.
            if ((task.LastError != null && task.ShowErrorWithWarningColor) || task.LastWarning != null)
                AddDetailNode(taskNode, string.Format(LocalizedStrings.LastWarning, task.LastWarning != null ? task.LastWarning.Message.Trim() : task.LastError.Message.Trim()), Color.YellowGreen);

            AddDetailNode(taskNode, string.Format(LocalizedStrings.TaskType, task.GetType().Name.ToString()), Color.Black);
            AddDetailNode(taskNode, string.Format(LocalizedStrings.State, ParseStatus(task.Status)), Color.Black);

            AddDetailNode(taskNode, string.Format(LocalizedStrings.Result, ParseResult(task.Result)), Color.Black);

            // Exact type matches are used, so subclasses get no detail nodes unless they are
            // listed. This is why SvcWMIPackageInstallerTask needs its own branch.
            if (task.GetType().Equals(typeof(Win32FileCopyTask)))
                CreateWin32FileCopyTaskData(task as Win32FileCopyTask, taskNode);
            else if (task.GetType().Equals(typeof(Win32MakeDirTask)))
                CreateWin32MakeDirTaskData(task as Win32MakeDirTask, taskNode);
            else if (task.GetType().Equals(typeof(Win32FileDeleteTask)))
                CreateWin32FileDeleteTaskData(task as Win32FileDeleteTask, taskNode);
            else if (task.GetType().Equals(typeof(Win32FileExistsTask)))
                CreateWin32FileExistsTaskData(task as Win32FileExistsTask, taskNode);
            else if (task.GetType().Equals(typeof(Win32NetUseTask)))
                CreateWin32NetUseTaskData(task as Win32NetUseTask, taskNode);
            else if (task.GetType().Equals(typeof(WMIGetHostInfoTask)))
                CreateWMIGetHostInfoTaskData(task as WMIGetHostInfoTask, taskNode);
            else if (task.GetType().Equals(typeof(WMIGetInstalledPackagesTask)))
                CreateWMIGetInstalledPackagesTaskData(task as WMIGetInstalledPackagesTask, taskNode);
            else if (task.GetType().Equals(typeof(WMIGetOSVersionTask)))
                CreateWMIGetOSVersionTaskData(task as WMIGetOSVersionTask, taskNode);
            else if (task.GetType().Equals(typeof(WMIGetProductInfoTask)))
                CreateWMIGetProductInfoTaskData(task as WMIGetProductInfoTask, taskNode);
            else if (task.GetType().Equals(typeof(WMIPackageInstallerTask)))
                CreateWMIPackageInstallerTaskData(task as WMIPackageInstallerTask, taskNode);
            else if (task.GetType().Equals(typeof(SvcWMIPackageInstallerTask)))
                CreateWMIPackageInstallerTaskData(task as WMIPackageInstallerTask, taskNode);
            else if (task.GetType().Equals(typeof(WMIPackageUnInstallerTask)))
                CreateWMIPackageUnInstallerTaskData(task as WMIPackageUnInstallerTask, taskNode);
            else if (task.GetType().Equals(typeof(WMIPingTask)))
                CreateWMIPingTaskData(task as WMIPingTask, taskNode);
            else if (task.GetType().Equals(typeof(WMIProcessTask)))
                CreateWMIProcessTaskData(task as WMIProcessTask, taskNode);
            else if (task.GetType().Equals(typeof(WMIRebooterTask)))
                CreateWMIRebooterTaskData(task as WMIRebooterTask, taskNode);
            else if (task.GetType().Equals(typeof(WMIRestartServiceTask)))
                CreateWMIRestartServiceTaskData(task as WMIRestartServiceTask, taskNode);
            else if (task.GetType().Equals(typeof(WMIStartServiceTask)))
                CreateWMIStartServiceTaskData(task as WMIStartServiceTask, taskNode);
            else if (task.GetType().Equals(typeof(WMIStopServiceTask)))
                CreateWMIStopServiceTaskData(task as WMIStopServiceTask, taskNode);
            else if (task.GetType().Equals(typeof(WMIDotNetCheckTask)))
                CreateWMIDotNetCheckTaskData(task as WMIDotNetCheckTask, taskNode);
            else if (task.GetType().Equals(typeof(FileShareDeletePackageTask)))
                CreateFileShareDeletePackageTaskData(task as FileShareDeletePackageTask, taskNode);
            else if (task.GetType().Equals(typeof(FileShareGetPackagesTask)))
                CreateFileShareGetPackagesTaskData(task as FileShareGetPackagesTask, taskNode);
            else if (task.GetType().Equals(typeof(FileSharePackageUploaderTask)))
                CreateFileSharePackageUploaderTaskData(task as FileSharePackageUploaderTask, taskNode);

            return taskNode;
        }

        /// <summary>
        /// Creates task details for the FileSharePackageUploaderTask
        /// </summary>
        /// <param name="task">The task</param>
        /// <param name="taskNode">The tree node for task</param>
        private void CreateFileSharePackageUploaderTaskData(FileSharePackageUploaderTask task, TreeNode taskNode)
        {
            //nothing interesting to show at the moment...
        }

        /// <summary>
        /// Creates task details for the FileShareGetPackagesTask
        /// </summary>
        /// <param name="task">The task</param>
        /// <param name="taskNode">The tree node for task</param>
        private void CreateFileShareGetPackagesTaskData(FileShareGetPackagesTask task, TreeNode taskNode)
        {
            AddDetailNode(taskNode, string.Format(LocalizedStrings.Location, task.Location), Color.Black);
            foreach (Package package in task.Packages)
            {
                AddDetailNode(taskNode, string.Format(LocalizedStrings.Package, package.DisplayName, package.Version), Color.Black);
            }
        }

        /// <summary>
        /// Creates task details for the FileShareDeletePackageTask
        /// </summary>
        /// <param name="task">The task</param>
        /// <param name="taskNode">The tree node for task</param>
        private void CreateFileShareDeletePackageTaskData(FileShareDeletePackageTask task, TreeNode taskNode)
        {
            //nothing interesting to show at the moment...
        }


        /// <summary>
        /// Creates task details for the WMIStopServiceTask
        /// </summary>
        /// <param name="task">The task</param>
        /// <param name="taskNode">The tree node for task</param>
        private void CreateWMIStopServiceTaskData(WMIStopServiceTask task, TreeNode taskNode)
        {
            AddDetailNode(taskNode, string.Format(LocalizedStrings.ServiceName, task.ServiceName), Color.Black);

            foreach (string serviceName in task.StoppedServices)
            {
                AddDetailNode(taskNode, string.Format(LocalizedStrings.StoppedService, serviceName), Color.Black);
            }
        }

        /// <summary>
        /// Creates task details for the WMIDotNetCheckTask
        /// </summary>
        /// <param name="task">The task</param>
        /// <param name="taskNode">The tree node for task</param>
        private void CreateWMIDotNetCheckTaskData(WMIDotNetCheckTask task, TreeNode taskNode)
        {
            AddDetailNode(taskNode, string.Format(LocalizedStrings.DotNetCheck, task.LastVersionChecked), Color.Black);
        }

        /// <summary>
        /// Creates task details for the WMIStartServiceTask
        /// </summary>
        /// <param name="task">The task</param>
        /// <param name="taskNode">The tree node for task</param>
        private void CreateWMIStartServiceTaskData(WMIStartServiceTask task, TreeNode taskNode)
        {
            AddDetailNode(taskNode, string.Format(LocalizedStrings.ServiceName, task.ServiceName), Color.Black);

            foreach (string serviceName in task.StartedServices)
            {
                AddDetailNode(taskNode, string.Format(LocalizedStrings.StartedService, serviceName), Color.Black);
            }
        }

        /// <summary>
        /// Creates task details for the WMIRestartServiceTask
        /// </summary>
        /// <param name="task">The task</param>
        /// <param name="taskNode">The tree node for task</param>
        private void CreateWMIRestartServiceTaskData(WMIRestartServiceTask task, TreeNode taskNode)
        {
            AddDetailNode(taskNode, string.Format(LocalizedStrings.ServiceName, task.ServiceName), Color.Black);

            foreach (string serviceName in task.RestartedServices)
            {
                AddDetailNode(taskNode, string.Format(LocalizedStrings.RestartedService, serviceName), Color.Black);
            }

        }

        /// <summary>
        /// Creates task details for the WMIRebooterTask
        /// </summary>
        /// <param name="task">The task</param>
        /// <param name="taskNode">The tree node for task</param>
        private void CreateWMIRebooterTaskData(WMIRebooterTask task, TreeNode taskNode)
        {
            //nothing interesting to show at the moment...
        }

        /// <summary>
        /// Creates task details for the WMIProcessTask
        /// </summary>
        /// <param name="task">The task</param>
        /// <param name="taskNode">The tree node for task</param>
        private void CreateWMIProcessTaskData(WMIProcessTask task, TreeNode taskNode)
        {
            AddDetailNode(taskNode, string.Format(LocalizedStrings.ExitStatus, task.ExitStatus), Color.Black);
            AddDetailNode(taskNode, string.Format(LocalizedStrings.ComandLine, task.CommandLine), Color.Black);
        }

        /// <summary>
        /// Creates task details for the WMIPingTask
        /// </summary>
        /// <param name="task">The task</param>
        /// <param name="taskNode">The tree node for task</param>
        private void CreateWMIPingTaskData(WMIPingTask task, TreeNode taskNode)
        {
            AddDetailNode(taskNode, string.Format(LocalizedStrings.HostTime, task.HostTime), Color.Black);
        }

        /// <summary>
        /// Creates task details for the WMIPackageUnInstallerTask
        /// </summary>
        /// <param name="task">The task</param>
        /// <param name="taskNode">The tree node for task</param>
        private void CreateWMIPackageUnInstallerTaskData(WMIPackageUnInstallerTask task, TreeNode taskNode)
        {
            // Path.Combine throws if either part is null or holds invalid path characters.
            AddDetailNode(taskNode, string.Format(LocalizedStrings.LogFile, Path.Combine(task.RemoteLogDirectoryFullName, task.LogFileName)), Color.Black);
            AddDetailNode(taskNode, string.Format(LocalizedStrings.RebootRequired, task.RebootRequired), Color.Black);
        }

        /// <summary>
        /// Creates task details for the WMIPackageInstallerTask
        /// </summary>
        /// <param name="task">The task</param>
        /// <param name="taskNode">The tree node for task</param>
        private void CreateWMIPackageInstallerTaskData(WMIPackageInstallerTask task, TreeNode taskNode)
        {
            AddDetailNode(taskNode, string.Format(LocalizedStrings.LogFile, Path.Combine(task.RemoteLogDirectoryFullName, task.LogFileName)), Color.Black);
            AddDetailNode(taskNode, string.Format(LocalizedStrings.RebootRequired, task.RebootRequired), Color.Black);
        }

        /// <summary>
        /// Creates task details for the WMIGetProductInfoTask
        /// </summary>
        /// <param name="task">The task</param>
        /// <param name="taskNode">The tree node for task</param>
        private void CreateWMIGetProductInfoTaskData(WMIGetProductInfoTask task, TreeNode taskNode)
        {
            AddDetailNode(taskNode, string.Format(LocalizedStrings.ProductInstalled, Convert.ToString(task.ProductInstalled)), Color.Black);
            AddDetailNode(taskNode, string.Format(LocalizedStrings.UninstallString, Convert.ToString(task.UninstallString)), Color.Black);
        }

        /// <summary>
        /// Creates task details for the WMIGetOSVersionTask
        /// </summary>
        /// <param name="task">The task</param>
        /// <param name="taskNode">The tree node for task</param>
        private void CreateWMIGetOSVersionTaskData(WMIGetOSVersionTask task, TreeNode taskNode)
        {
            AddDetailNode(taskNode, string.Format(LocalizedStrings.OSName, task.OSName), Color.Black);
            AddDetailNode(taskNode, string.Format(LocalizedStrings.OSVersion, task.OSVersion), Color.Black);
            AddDetailNode(taskNode, string.Format(LocalizedStrings.OSBuild, task.OSBuildNumber), Color.Black);
            AddDetailNode(taskNode, string.Format(LocalizedStrings.OSSP, task.OSSPVersion), Color.Black);
        }

        /// <summary>
        /// Creates task details for the WMIGetInstalledPackagesTask
        /// </summary>
        /// <param name="task">The task</param>
        /// <param name="taskNode">The tree node for task</param>
        private void CreateWMIGetInstalledPackagesTaskData(WMIGetInstalledPackagesTask task, TreeNode taskNode)
        {
            foreach (string strValid in task.Valids)
            {
                AddDetailNode(taskNode, string.Format(LocalizedStrings.Valid, strValid), Color.Black);
            }

            AddDetailNode(taskNode, string.Format(LocalizedStrings.UseValids, Convert.ToString(task.UseValids)), Color.Black);

            foreach (InstalledPackage package in task.Packages)
            {
                AddDetailNode(taskNode, string.Format(LocalizedStrings.Package, package.Name, package.Version), Color.Black);
            }
        }

        /// <summary>
        /// Creates task details for the WMIGetHostInfoTask
        /// </summary>
        /// <param name="task">The task</param>
        /// <param name="taskNode">The tree node for task</param>
        private void CreateWMIGetHostInfoTaskData(WMIGetHostInfoTask task, TreeNode taskNode)
        {
            AddDetailNode(taskNode, string.Format(LocalizedStrings.HostName, task.Name), Color.Black);
        }

        /// <summary>
        /// Creates task details for the Win32FileExistsTask
        /// </summary>
        /// <param name="task">The task</param>
        /// <param name="taskNode">The tree node for task</param>
        private void CreateWin32FileExistsTaskData(Win32FileExistsTask task, TreeNode taskNode)
        {
            AddDetailNode(taskNode, string.Format(LocalizedStrings.FileName, task.FileName), Color.Black);
        }

        /// <summary>
        /// Creates task details for the Win32NetUseTask
        /// </summary>
        /// <param name="task">The task</param>
        /// <param name="taskNode">The tree node for task</param>
        private void CreateWin32NetUseTaskData(Win32NetUseTask task, TreeNode taskNode)
        {
            // The format text is chosen by the Delete flag: true shows the disconnect text (host,
            // share) and false shows the connect text (host, share, user).
            AddDetailNode(taskNode, string.Format(task.Delete ? LocalizedStrings.NetUseDisconnect : LocalizedStrings.NetUseConnect, task.Host.Info.HostName, task.Share, task.Host.Info.User), Color.Black);
            AddDetailNode(taskNode, string.Format(LocalizedStrings.ComandLine, task.CommandLine), Color.Black);
            AddDetailNode(taskNode, string.Format(LocalizedStrings.NetUseStdOut, task.StdOut), Color.Black);
            AddDetailNode(taskNode, string.Format(LocalizedStrings.NetUseStdErr, task.StdErr), Color.Black);

        }

        /// <summary>
        /// Creates task details for the Win32FileDeleteTask
        /// </summary>
        /// <param name="task">The task</param>
        /// <param name="taskNode">The tree node for task</param>
        private void CreateWin32FileDeleteTaskData(Win32FileDeleteTask task, TreeNode taskNode)
        {
            AddDetailNode(taskNode, string.Format(LocalizedStrings.Path, task.Path), Color.Black);
        }

        /// <summary>
        /// Creates task details for the Win32MakeDirTask
        /// </summary>
        /// <param name="task">The task</param>
        /// <param name="taskNode">The tree node for task</param>
        private void CreateWin32MakeDirTaskData(Win32MakeDirTask task, TreeNode taskNode)
        {
            AddDetailNode(taskNode, string.Format(LocalizedStrings.Path, task.Path), Color.Black);
        }

        /// <summary>
        /// Creates task details for the Win32FileCopyTask
        /// </summary>
        /// <param name="task">The task</param>
        /// <param name="taskNode">The tree node for task</param>
        private void CreateWin32FileCopyTaskData(Win32FileCopyTask task, TreeNode taskNode)
        {
            AddDetailNode(taskNode, string.Format(LocalizedStrings.FileSourceName, task.SourceFileName), Color.Black);
            AddDetailNode(taskNode, string.Format(LocalizedStrings.FileDestinationName, task.DestFileName), Color.Black);
            AddDetailNode(taskNode, string.Format(LocalizedStrings.FileSize, Convert.ToString(task.TotalFileSize)), Color.Black);
            AddDetailNode(taskNode, string.Format(LocalizedStrings.SizeCopied, Convert.ToString(task.TotalBytesTransferred)), Color.Black);
        }

        /// <summary>
        /// Adds a details child node to the given node.
        /// </summary>
        /// <param name="node">The node</param>
        /// <param name="details">The details text</param>
        /// <param name="color">The details text color</param>
        private void AddDetailNode(TreeNode node, string details, Color color)
        {
            TreeNode detailNode = new TreeNode(details);
            detailNode.ForeColor = color;
            // Index 99 is beyond the five images in the ImageList, so detail lines are meant to
            // show no status icon.
            detailNode.ImageIndex = 99;
            detailNode.SelectedImageIndex = 99;

            node.Nodes.Add(detailNode);
        }

        /// <summary>
        /// Updates the node's result with the given result (if result is has a higher value than the node result) and
        /// properly updates the node image.
        /// </summary>
        /// <param name="node">The node</param>
        /// <param name="result">The result</param>
        public void UpdateNodeResult(TreeNode node, TaskResult result)
        {
            //Set the tag value for the node to the given result (if higher than the current tag)
            if ((node.Tag != null) && (node.Tag is TreeNodeMetaData))
            {
                TreeNodeMetaData tag = node.Tag as TreeNodeMetaData;

                //Only increase the result (i.e. if the overall result is ok, but if one failure occured then the overall result should be fail)
                if ((int)result > (int)tag.Result)
                    tag.Result = result;

                // The image indexes used below have to match the order in which PopulateTree adds
                // images to the ImageList. Index 2 is also the fallback for Unknown,
                // TerminatedByUser and any result value not listed here.
                switch (tag.Result)
                {
                    case TaskResult.Success:
                        node.ImageIndex = 0;
                        node.SelectedImageIndex = 0;
                        break;
                    case TaskResult.NotUpdated:
                        node.ImageIndex = 1;
                        node.SelectedImageIndex = 1;
                        break;
                    case TaskResult.Warning:
                        node.ImageIndex = 3;
                        node.SelectedImageIndex = 3;
                        node.ForeColor = Color.YellowGreen;
                        break;
                    case TaskResult.Error:
                        node.ImageIndex = 4;
                        node.SelectedImageIndex = 4;
                        node.ForeColor = Color.Red;
                        break;
                    case TaskResult.Unknown:
                    case TaskResult.TerminatedByUser:
                    default:
                        node.ImageIndex = 2;
                        node.SelectedImageIndex = 2;
                        node.ForeColor = Color.Gray;
                        break;
                }
            }

            // The global result is raised on every call, including calls for nodes whose Tag is
            // not a TreeNodeMetaData. It therefore ends up as the highest result across all hosts,
            // suites and tasks added since PopulateTree reset it.
            if ((int)result > (int)_globalResult)
                _globalResult = result;
        }

        /// <summary>
        /// Parses a Task status into a more readable format.
        /// </summary>
        /// <param name="status">The task status</param>
        /// <returns>The readable format of the given status</returns>
        private string ParseStatus(TaskStatus status)
        {
            switch (status)
            {
                case TaskStatus.Completed:
                    return LocalizedStrings.TaskStatusCompleted;
                case TaskStatus.NotStarted:
                    return LocalizedStrings.TaskStatusNotStarted;
                case TaskStatus.Paused:
                    return LocalizedStrings.TaskStatusPaused;
                case TaskStatus.Running:
                    return LocalizedStrings.TaskStatusRunning;
                case TaskStatus.Started:
                    return LocalizedStrings.TaskStatusStarted;
                case TaskStatus.Termination:
                    return LocalizedStrings.TaskStatusTermination;
                default:
                    // Status values not listed here show as an empty string.
                    return "";
            }
        }

        /// <summary>
        /// Parses a Task result into a more readable format.
        /// </summary>
        /// <param name="result">The task result</param>
        /// <returns>The readable format of the given result</returns>
        public string ParseResult(TaskResult result)
        {
            switch (result)
            {
                case TaskResult.Error:
                    return LocalizedStrings.TaskResultError;
                case TaskResult.Success:
                    return LocalizedStrings.TaskResultSuccess;
                case TaskResult.TerminatedByUser:
                    return LocalizedStrings.TaskResultTerminatedByUser;
                case TaskResult.Unknown:
                    return LocalizedStrings.TaskResultUnknown;
                case TaskResult.Warning:
                    return LocalizedStrings.TaskResultWarning;
                // NotUpdated and any value not listed fall through to an empty string. A host with
                // that result is exported with an empty result text.
                default:
                    return "";
            }
        }

        /// <summary>
        /// Parses a Task Type into a more readable format.
        /// </summary>
        /// <param name="type">The task type</param>
        /// <returns>The readable format of the given task type</returns>
        private string ParseTaskType(Type type)
        {
            // Exact type comparison, so a subclass of a listed task shows the unknown-type text
            // unless it is added here.
            if (type.Equals(typeof(Win32FileCopyTask)))
                return LocalizedStrings.TaskTypeFileCopy;
            else if (type.Equals(typeof(Win32FileWriteTask)))
                return LocalizedStrings.TaskTypeFileWrite;
            else if (type.Equals(typeof(Win32FileReadExitCodeTask)))
                return LocalizedStrings.TaskTypeReadInstallerExitCode;
            else if (type.Equals(typeof(Win32MakeDirTask)))
                return LocalizedStrings.TaskTypeMakeDir;
            else if (type.Equals(typeof(Win32FileDeleteTask)))
                return LocalizedStrings.TaskTypeFileDelete;
            else if (type.Equals(typeof(Win32FileExistsTask)))
                return LocalizedStrings.TaskTypeFileExists;
            else if (type.Equals(typeof(Win32NetUseTask)))
                return LocalizedStrings.TaskTypeNetUse;
            else if (type.Equals(typeof(WMIGetHostInfoTask)))
                return LocalizedStrings.TaskTypeGetHostInfo;
            else if (type.Equals(typeof(WMIGetInstalledPackagesTask)))
                return LocalizedStrings.TaskTypeGetInstalledPackages;
            else if (type.Equals(typeof(WMIGetOSVersionTask)))
                return LocalizedStrings.TaskTypeGetOSVersion;
            else if (type.Equals(typeof(WMIGetProductInfoTask)))
                return LocalizedStrings.TaskTypeGetProductInfo;
            else if (type.Equals(typeof(WMIPackageInstallerTask)))
                return LocalizedStrings.TaskTypePackageInstaller;
            else if (type.Equals(typeof(SvcWMIPackageInstallerTask)))
                return LocalizedStrings.TaskTypePackageInstaller;
            else if (type.Equals(typeof(WMIPackageUnInstallerTask)))
                return LocalizedStrings.TaskTypePackageUnInstaller;
            else if (type.Equals(typeof(WMIPingTask)))
                return LocalizedStrings.TaskTypePing;
            else if (type.Equals(typeof(WMIProcessTask)))
                return LocalizedStrings.TaskTypeProcess;
            else if (type.Equals(typeof(WMIRebooterTask)))
                return LocalizedStrings.TaskTypeRebooter;
            else if (type.Equals(typeof(WMIRestartServiceTask)))
                return LocalizedStrings.TaskTypeRestartService;
            else if (type.Equals(typeof(WMIStartServiceTask)))
                return LocalizedStrings.TaskTypeStartService;
            else if (type.Equals(typeof(WMIStopServiceTask)))
                return LocalizedStrings.TaskTypeStopService;
            else if (type.Equals(typeof(WMICreateServiceTask)))
                return LocalizedStrings.TaskTypeCreateService;
            else if (type.Equals(typeof(WMIDeleteServiceTask)))
                return LocalizedStrings.TaskTypeDeleteService;
            else if (type.Equals(typeof(WMIWaitForServiceStatusTask)))
                return LocalizedStrings.TaskTypeWaitForServiceStatus;
            else if (type.Equals(typeof(WMIDotNetCheckTask)))
                return LocalizedStrings.TaskTypeDotNetCheck;
            else if (type.Equals(typeof(FileShareDeletePackageTask)))
                return LocalizedStrings.TaskTypeDeletePackage;
            else if (type.Equals(typeof(FileShareGetPackagesTask)))
                return LocalizedStrings.TaskTypeGetPackages;
            else if (type.Equals(typeof(FileSharePackageUploaderTask)))
                return LocalizedStrings.TaskTypePackageUploader;
            else if (type.Equals(typeof(WMIHostTestTask)))
                return LocalizedStrings.TaskTypeHostTest;
            else if (type.Equals(typeof(Win32FileCopyDiscoveryTask)))
                return LocalizedStrings.TaskTypeFileCopyDiscovery;
            else
                return LocalizedStrings.TaskTypeUnknown;
        }

        /// <summary>
        /// Exports the given host node (including all child task nodes).
        /// </summary>
        /// <param name="node">The host node</param>
        /// <returns>The exported string</returns>
        private string ExportHostNode(TreeNode node)
        {
            StringBuilder sb = new StringBuilder();
            // An untagged root node still adds two blank lines, but no header and no children.
            if ((node.Tag != null) && (node.Tag is TreeNodeMetaData))
            {
                TreeNodeMetaData tag = node.Tag as TreeNodeMetaData;

                // The border is 10 characters longer than the header because the header is wrapped
                // in "**** " and " ****". For example, a 30-character header gives 40-character
                // star lines.
                String hostHeader = string.Format("Hostname: {0}, Result: {1}", node.Text, ParseResult(tag.Result));

                sb.AppendLine("".PadRight(10 + hostHeader.Length, '*'));
                sb.AppendLine(string.Format("**** {0} ****", hostHeader));
                sb.AppendLine("".PadRight(10 + hostHeader.Length, '*'));

                foreach (TreeNode child in node.Nodes)
                {
                    sb.Append(ExportNode(child, 0));
                }
            }

            sb.AppendLine();
            sb.AppendLine();

            return sb.ToString();
        }

        /// <summary>
        /// Exports the given node (including all child task nodes with increasing indentation).
        /// </summary>
        /// <param name="node">The task node</param>
        /// <param name="indentation">The indentation</param>
        /// <returns>The exported string</returns>
        private string ExportNode(TreeNode node, int indentation)
        {
            StringBuilder sb = new StringBuilder();

            // Tagged nodes (tasks and suites) get a blank line and a "Task:" header, while
            // untagged detail nodes get a "- " line. Each level is indented DEFAULT_INDENTATION
            // more spaces: 0 for direct host children, then 3, then 6.
            if ((node.Tag != null) && (node.Tag is TreeNodeMetaData))
            {
                TreeNodeMetaData tag = node.Tag as TreeNodeMetaData;

                sb.AppendLine();
                String taskHeader = String.Format("Task: {0} ({1})", node.Text, ParseResult(tag.Result));
                // Padding on the left to Length plus indentation prepends exactly indentation
                // spaces.
                sb.AppendLine(taskHeader.PadLeft(taskHeader.Length + indentation));
            }
            else
            {
                String taskHeader = String.Format("- {0}", node.Text);
                sb.AppendLine(taskHeader.PadLeft(taskHeader.Length + indentation));
            }

            foreach (TreeNode child in node.Nodes)
            {
                sb.Append(ExportNode(child, indentation + DEFAULT_INDENTATION));
            }

            return sb.ToString();
        }
    }
}
