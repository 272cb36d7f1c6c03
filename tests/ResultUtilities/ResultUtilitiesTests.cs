/*
 * Tests the software manager's result utilities. It runs a host Test on two servers and hands the
 * per-host completed tasks to TaskTreeUtils.PopulateTree. PopulateTree builds a TreeView whose
 * node Tags hold TreeNodeMetaData with each result and task, and it returns the overall result.
 * ExportTree writes that tree as a text report with summary counts, and UpdateNodeResult rolls
 * results up on a node. One test runs WaitForTaskCompletionForm while a task is held running.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Administrator.SoftwareManagerApplication.Util;
using VideoOS.Administrator.Framework.Plugins;
using VideoOS.Administrator.PluginInterfaces;
using VideoOS.SoftwareManager.Core.Host;
using VideoOS.SoftwareManager.Core.Manager;
using VideoOS.SoftwareManager.Core.Task;
using Tests.Core;
using Xunit;
using Task = VideoOS.SoftwareManager.Core.Task.Task;
using TaskStatus = VideoOS.SoftwareManager.Core.Task.TaskStatus;

namespace Tests.ResultUtilities
{
    /// <summary>
    /// Plugin 001 as the servers pane uses it: the results tree and report of a Test of stand-in
    /// servers, and the wait form shown when the program closes while tasks run.
    /// </summary>
    public class ResultUtilitiesTests
    {
        /// <summary>
        /// Runs once, before any test, so the plugin is initialized a single time per process.
        /// </summary>
        static ResultUtilitiesTests()
        {
            // The framework's plugin server hands the plugin its culture, here none.
            ((IPlugin)new Plugin()).InitializePlugin(new PluginManager());
        }

        /// <summary>
        /// Tests a reachable and an unreachable server and builds the results tree from the
        /// completed test suites, as the servers pane hands them to its result form.
        /// </summary>
        private static TreeView TestTwoServers(out TaskResult result)
        {
            Manager manager = new Manager();
            Host up = Servers.Reachable(manager, "RESULT-UP");
            Host down = Servers.Unreachable(manager, "RESULT-DOWN");
            Recorder upRecorder = new Recorder(), downRecorder = new Recorder();
            new Test(manager).TestHosts(upRecorder.On(up).Concat(downRecorder.On(down)).ToArray());

            // The dictionary is keyed by host ID, with one list of completed tasks per host, as
            // PopulateTree takes them.
            Dictionary<Guid, List<Task>> completed = new Dictionary<Guid, List<Task>>();
            completed.Add(up.ID, new List<Task> { upRecorder.Wait() });
            completed.Add(down.ID, new List<Task> { downRecorder.Wait() });
            TreeView tree = new TreeView();
            // The returned overall result is Error here because one of the two hosts failed.
            result = new TaskTreeUtils().PopulateTree(tree, manager, completed);
            return tree;
        }

        private static TaskResult ResultOf(TreeNode node)
        {
            // Nodes without metadata would fail this cast, so it is only used on host and task
            // nodes.
            return ((TreeNodeMetaData)node.Tag).Result;
        }

        [Fact]
        public void TheResultsTreeShowsEachHostWithItsChecksTheirDetailsAndTheRolledUpResult()
        {
            TaskResult result;
            TreeView tree = TestTwoServers(out result);

            Assert.Equal(TaskResult.Error, result);
            Assert.Equal(new[] { "RESULT-UP", "RESULT-DOWN" }, tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
            TreeNode up = tree.Nodes[0], down = tree.Nodes[1];
            Assert.Equal(TaskResult.Success, ResultOf(up));
            Assert.Equal(TaskResult.Error, ResultOf(down));
            // Image index 4 is the Error icon, as the table in the last-but-one test also shows.
            Assert.Equal(4, down.ImageIndex);

            TreeNode suite = up.Nodes.Cast<TreeNode>().Single();
            Assert.Equal("Host Test", suite.Text);
            string[] checks = { "Ping", "Get Host Info", "Get OS Version", ".Net Check", "Net Use", "File Exists", "Net Use" };
            // Index 0 under the suite is a node without a Tag. The checks therefore start at index
            // 1, and suite.Nodes[5] and suite.Nodes[7] are the two Net Use checks.
            Assert.Equal(checks, suite.Nodes.Cast<TreeNode>().Where(n => n.Tag != null).Select(n => n.Text));
            TreeNode connect = suite.Nodes[5];
            Assert.Equal(TaskResult.Success, ResultOf(connect));
            Assert.Contains(@"Host: RESULT-UP Path: \\RESULT-UP\C$ admin", connect.Nodes.Cast<TreeNode>().Select(n => n.Text));
            Assert.Contains("Result: Success", connect.Nodes.Cast<TreeNode>().Select(n => n.Text));
            Assert.Contains(@"Host: RESULT-UP \\RESULT-UP\C$", suite.Nodes[7].Nodes.Cast<TreeNode>().Select(n => n.Text));

            // The unreachable server stops at its first check, which shows its error in red.
            TreeNode ping = down.Nodes[0].Nodes[1];
            Assert.Equal(TaskResult.Error, ResultOf(ping));
            Assert.Equal(Color.Red, ping.Nodes[0].ForeColor);
            // After Ping fails, the next check, at index 2, never starts.
            Assert.Equal(TaskStatus.NotStarted, ((TreeNodeMetaData)down.Nodes[0].Nodes[2].Tag).Task.Status);
        }

        [Fact]
        public void ExportWritesTheReportWithItsSummaryCounts()
        {
            TaskResult result;
            TreeView tree = TestTwoServers(out result);
            string file = Path.Combine(Servers.Folder, "result-export.txt");
            File.WriteAllText(file, "old report");

            new TaskTreeUtils().ExportTree(tree, file);

            string[] lines = File.ReadAllLines(file);
            Assert.StartsWith("Export status auto generated from ", lines[0]);
            // The warning, unknown and stopped lines are absent here, where no host has those
            // results.
            Assert.Equal(new[] { "Export Summary", "Hosts total: 2", "Hosts success: 1", "Hosts failed: 1", "" }, lines.Skip(2).Take(5));
            Assert.Contains("**** Hostname: RESULT-UP, Result: Success ****", lines);
            Assert.Contains("**** Hostname: RESULT-DOWN, Result: Error ****", lines);
            Assert.Contains("Task: Host Test (Error)", lines);
            // Tasks under a host are indented three spaces, and detail lines six.
            Assert.Contains("   Task: Ping (Error)", lines);
            Assert.Contains(@"      - Host: RESULT-UP Path: \\RESULT-UP\C$ admin", lines);
        }

        [Fact]
        public void ClosingWhileTasksRunShowsTheWaitFormUntilTheyEnd()
        {
            Manager manager = new Manager();
            Host host = Servers.Reachable(manager, "RESULT-WAIT");
            Test test = new Test(manager);
            ManualResetEvent release = new ManualResetEvent(false);
            Recorder recorder = new Recorder();
            // While the task is Running, the update callback blocks its thread until released, for
            // at most 30 seconds. This keeps IsTasksRunning true while the form is shown.
            recorder.OnUpdate = task => { if (task.Status == TaskStatus.Running) release.WaitOne(30000); };
            test.TestHosts(recorder.On(host));

            WaitForTaskCompletionForm form = new WaitForTaskCompletionForm();
            bool shownWhileRunning = false;
            form.Shown += (s, e) =>
            {
                // Records whether tasks were still running when the form appeared, then releases
                // the held task so it can finish.
                shownWhileRunning = test.IsTasksRunning();
                release.Set();
            };
            // Returns only after the tasks end, with the form hidden again.
            form.WaitForManagerAndTestTasks(manager, test);

            Assert.True(shownWhileRunning);
            Assert.False(test.IsTasksRunning());
            Assert.False(form.Visible);
            Assert.Equal(TaskResult.Success, recorder.Wait().Result);
        }

        [Fact]
        public void AHostsResultIsTheHighestOfItsTasksAndPicksItsIcon()
        {
            TaskTreeUtils utils = new TaskTreeUtils();
            TreeNode node = new TreeNode { Tag = new TreeNodeMetaData() };

            // Each step is: result applied, expected rolled-up result, icon index. The order
            // Unknown < Success < NotUpdated < Warning < TerminatedByUser < Error follows from
            // which result replaces which. A lower result never replaces a higher one: Success
            // after Warning stays Warning. The icons are Success 0, NotUpdated 1, Unknown and
            // TerminatedByUser 2, Warning 3, Error 4.
            var steps = new[]
            {
                Tuple.Create(TaskResult.Unknown, TaskResult.Unknown, 2),
                Tuple.Create(TaskResult.Success, TaskResult.Success, 0),
                Tuple.Create(TaskResult.NotUpdated, TaskResult.NotUpdated, 1),
                Tuple.Create(TaskResult.Warning, TaskResult.Warning, 3),
                Tuple.Create(TaskResult.Success, TaskResult.Warning, 3),
                Tuple.Create(TaskResult.TerminatedByUser, TaskResult.TerminatedByUser, 2),
                Tuple.Create(TaskResult.Error, TaskResult.Error, 4),
                Tuple.Create(TaskResult.Warning, TaskResult.Error, 4),
            };
            foreach (var step in steps)
            {
                utils.UpdateNodeResult(node, step.Item1);
                Assert.Equal(step.Item2, ResultOf(node));
                Assert.Equal(step.Item3, node.ImageIndex);
            }
        }

        [Fact]
        public void TheSummaryCountsEveryHostUnderItsResult()
        {
            TaskTreeUtils utils = new TaskTreeUtils();
            TreeView tree = new TreeView();
            foreach (TaskResult result in new[] { TaskResult.Success, TaskResult.Success, TaskResult.Warning, TaskResult.Error,
                TaskResult.Unknown, TaskResult.TerminatedByUser, TaskResult.NotUpdated })
            {
                TreeNode host = new TreeNode("HOST") { Tag = new TreeNodeMetaData() };
                utils.UpdateNodeResult(host, result);
                tree.Nodes.Add(host);
            }
            // A node without metadata still counts toward the total of 8. The five result lines
            // add up to 7.
            tree.Nodes.Add(new TreeNode("not a host"));
            string file = Path.Combine(Servers.Folder, "result-counts.txt");
            Directory.CreateDirectory(Servers.Folder);

            utils.ExportTree(tree, file);

            Assert.Equal(new[] { "Hosts total: 8", "Hosts success: 2", "Hosts failed: 1", "Hosts warning: 1", "Hosts unknown: 2", "Hosts stopped: 1", "" },
                File.ReadAllLines(file).Skip(3).Take(7));
        }
    }
}
