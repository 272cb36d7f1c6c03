using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using VideoOS.Administrator.Framework;
using VideoOS.Administrator.Framework.QuestionDialogs;
using VideoOS.Administrator.PluginInterfaces;
using VideoOS.Administrator.Wizard.SoftwareManagement;
using VideoOS.SoftwareManager.Core.Host;
using VideoOS.SoftwareManager.Core.Manager;
using VideoOS.SoftwareManager.Core.Repository;
using VideoOS.SoftwareManager.Core.Task;
using Tests.Core;
using Tests.Framework;
using Xunit;

namespace Tests.Wizard
{
    /// <summary>
    /// The Manage wizard (007) as the servers pane runs it (SoftwareManagement.RunWizard with the
    /// checked servers and the Manager), clicked through its pages against two stand-in servers
    /// that have the product Wizard Old installed.
    /// </summary>
    [Collection("Framework")]
    public class WizardTests : FrameworkTestBase
    {
        /// <summary>
        /// Prefix of each server's uninstall registry entries; the product key, here WizardOld, is
        /// appended.
        /// </summary>
        private const string UninstallKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\";

        /// <summary>
        /// The servers pane's Yes/No question (003's YesNoQuestionDialog), which the wizard asks
        /// when it is cancelled.
        /// </summary>
        private class YesNoDialog : IQuestionDialog10
        {
            public string Id => "YesNo"; public string Group => "System"; public string GroupDescription => ""; public int GroupDescriptionPriority => 0;
            public string Type => ""; public string Description => ""; public string QueryAction => ""; public string DefaultAction { get; set; }
            public string FocusedAction => "Yes"; public string IconId => "Exclamation"; public string Caption => "{1}"; public string BoxCaption => "{1}"; public string Message => "{0}";
            /// <summary>
            /// FocusedAction's "Yes" must match one of these option ids.
            /// </summary>
            public IQuestionDialogOption10[] Options => new[] { Option("Yes"), Option("No") };
            private static IQuestionDialogOption10 Option(string id) => new FrameworkQuestionDialogOption { Id = id, DisplayText = id };
        }

        /// <summary>
        /// xUnit builds a new instance for every test. The static PluginServer check and the Any
        /// check keep the plugins from being initialized twice and the dialog from being registered
        /// twice.
        /// </summary>
        public WizardTests()
        {
            // The plugins as the program starts them, on the framework's plugin server: 001 (results
            // tree, wait form) and the wizard.
            if (VideoOS.Administrator.Wizard.SoftwareManagement.Plugin.PluginServer == null)
            {
                // The culture is set before the plugins are initialized on this plugin server.
                FrameworkManagers.PluginManager.Culture = CultureInfo.GetCultureInfo("en-US");
                ((IPlugin)new Administrator.SoftwareManagerApplication.Util.Plugin()).InitializePlugin(FrameworkManagers.PluginManager);
                ((IPlugin)new VideoOS.Administrator.Wizard.SoftwareManagement.Plugin()).InitializePlugin(FrameworkManagers.PluginManager);
            }
            if (!FrameworkManagers.QuestionDialogManager.QuestionDialogs.Any(d => d.Id == "YesNo"))
                FrameworkManagers.QuestionDialogManager.RegisterQuestionDialog(new YesNoDialog());
        }

        /// <summary>
        /// These are replaced by each MakeServers call. Each test uses its own prefix, so the host
        /// names differ, for example WIZ-RUN1 and WIZ-RUN2.
        /// </summary>
        private static Manager _manager;
        private static Host[] _hosts;

        /// <summary>
        /// Two servers with Wizard Old installed and uploaded; the repositories of the test packages.
        /// </summary>
        private static void MakeServers(string prefix)
        {
            _manager = new Manager();
            _hosts = new[] { Servers.Reachable(_manager, prefix + "1"), Servers.Reachable(_manager, prefix + "2") };
            foreach (Host host in _hosts)
            {
                string name = host.Info.HostName;
                // The delete task is expected to remove this folder; the tests check for it
                // afterwards.
                Directory.CreateDirectory(Servers.In(name, "C$/SMRepository/WizardOld"));
                Servers.Registry(name, UninstallKey + "WizardOld", "DisplayName", "Wizard Old");
                // Uninstalling Wizard Old runs the test repository's uninstall.sh through /bin/sh.
                Servers.Registry(name, UninstallKey + "WizardOld", "UninstallString", "/bin/sh " + Path.Combine(Servers.Find("tests/Wizard/Repository"), "WizardOld", "uninstall.sh"));
            }
            // The two repositories together provide Core Demo 1.0 and Wizard Old 0.9.
            _manager.AddRepository(RepositoryFactory.FileShareRepository(Servers.Find("tests/Core/Repository")));
            _manager.AddRepository(RepositoryFactory.FileShareRepository(Servers.Find("tests/Wizard/Repository")));
        }

        /// <summary>
        /// The control must have the given Name and be Visible. A control of another type makes the
        /// cast throw.
        /// </summary>
        private static T Shown<T>(Form form, string name) where T : Control
        {
            return (T)Find(form, c => c.Name == name && c.Visible);
        }

        /// <summary>
        /// The text includes the mnemonic ampersand, for example "&amp;Next &gt;".
        /// </summary>
        private static Button Button(Form form, string text)
        {
            return (Button)Find(form, c => c is Button && c.Text == text);
        }

        private static void Select(ComboBox comboBox, string text)
        {
            // If no item's text matches, FindIndex gives -1, which clears the selection.
            comboBox.SelectedIndex = comboBox.Items.Cast<object>().ToList().FindIndex(item => item.ToString() == text);
        }

        /// <summary>
        /// Runs the wizard: upload and install Core Demo with TARGETDIR set, uninstall Wizard Old and
        /// delete it; onUploadPage runs on the upload page until it returns true.
        /// </summary>
        private static void RunWizard(bool parallel, Func<WizardMainForm, bool> onUploadPage)
        {
            // Tick can fire again while a step is still running, for example while Cancel's
            // question dialog runs its own message loop. busy makes those ticks return at once.
            bool busy = false;
            Exception failure = null;
            DateTime deadline = DateTime.Now.AddMinutes(2);
            // There are six steps, taken in order: welcome, package choice, licence, parameters,
            // summary, and the caller's onUploadPage. A step that returns false is tried again on
            // a later tick.
            Queue<Func<WizardMainForm, bool>> steps = new Queue<Func<WizardMainForm, bool>>();
            steps.Enqueue(form => Button(form, "&Next >").Enabled);
            steps.Enqueue(form =>
            {
                CheckedListBox uploads = Shown<CheckedListBox>(form, "uploadPackagesCheckedListBox");
                // This waits until the package list is enabled and holds at least three items.
                if (!uploads.Enabled || uploads.Items.Count < 3)
                    return false;
                uploads.SetItemChecked(uploads.Items.Cast<object>().ToList().FindIndex(item => item.ToString() == "Core Demo 1.0"), true);
                Select(Shown<ComboBox>(form, "installPackagesComboBox"), "Core Demo 1.0");
                Select(Shown<ComboBox>(form, "uninstallPackagesComboBox"), "Wizard Old 0.9");
                Shown<CheckBox>(form, "deleteUninstallPackageCheckBox").Checked = true;
                Shown<RadioButton>(form, "operationModeSequentialRadioButton").Checked = !parallel;
                return true;
            });
            steps.Enqueue(form =>
            {
                // The licence must be accepted before Next.
                Assert.False(Button(form, "&Next >").Enabled);
                Shown<CheckBox>(form, "acceptCheckBox").Checked = true;
                return true;
            });
            steps.Enqueue(form =>
            {
                // The TARGETDIR row is found by its name in column 1, and the value goes into
                // column 2. Single throws unless exactly one row matches.
                Shown<DataGridView>(form, "parametersGrid").Rows.Cast<DataGridViewRow>().Single(r => "TARGETDIR".Equals(r.Cells[1].Value)).Cells[2].Value = @"C:\Wizard Demo";
                return true;
            });
            // The summary page is ready once it lists the uninstall.
            steps.Enqueue(form => Shown<TextBox>(form, "summaryTextBox").Text.Contains("Uninstall: Wizard Old 0.9"));
            steps.Enqueue(onUploadPage);

            // This WinForms timer ticks through this thread's message loop, which keeps running
            // while RunWizard below has the wizard open. Steps therefore run on the wizard's own
            // thread.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                WizardMainForm form = Application.OpenForms.OfType<WizardMainForm>().FirstOrDefault(f => f.Visible);
                if (form == null || steps.Count == 0 || busy)
                    return;
                busy = true;
                // A step that returns true is dequeued, and Next is clicked unless that step was
                // onUploadPage. The deadline only counts while a step keeps failing. The error's
                // step number is 6 minus the steps left, so with four left it reports step 2.
                try
                {
                    // Each page's step clicks Next once it is done.
                    if (steps.Peek()(form) && steps.Dequeue() != onUploadPage)
                        Button(form, "&Next >").PerformClick();
                    else if (DateTime.Now > deadline)
                        throw new TimeoutException("The wizard did not get past step " + (6 - steps.Count));
                }
                catch (Exception ex)
                {
                    // Clearing the steps stops later ticks, and closing the form lets RunWizard
                    // return so the failure is rethrown on the test thread.
                    failure = ex;
                    steps.Clear();
                    form.Close();
                }
                busy = false;
            };
            timer.Start();
            // The wizard is given the hosts' IDs and the Manager, and is run with null arguments.
            SoftwareManagement wizard = new SoftwareManagement { HostIDs = _hosts.Select(h => h.ID).ToArray(), SMManager = _manager };
            ((IWizardType10)wizard).RunWizard(null, null);
            timer.Dispose();
            if (failure != null)
                throw failure;
            // A wizard that closed before its last page leaves steps here, and this assertion
            // fails.
            Assert.Empty(steps);
        }

        private static string[] Row(Form form, string host)
        {
            // This finds the hostsGrid row whose column 0 holds the host name. Cells come back as
            // strings, with null as "". The expected rows read host, task, step, percent, result.
            DataGridViewRow row = Shown<DataGridView>(form, "hostsGrid").Rows.Cast<DataGridViewRow>().Single(r => host.Equals(r.Cells[0].Value));
            return row.Cells.Cast<DataGridViewCell>().Select(c => Convert.ToString(c.Value)).ToArray();
        }

        /// <summary>
        /// Once the run has ended (Next enabled), checks the rows, goes on to the post-summary page
        /// and finishes there: returns each server's tasks with their results in the summary.
        /// </summary>
        private static Func<WizardMainForm, bool> FinishWhenDone(Action<WizardMainForm> checkRows, string result, Dictionary<string, string[]> summary)
        {
            // Next stays disabled while the tasks run, so returning false makes the timer try
            // again.
            return form =>
            {
                if (!Button(form, "&Next >").Enabled)
                    return false;
                checkRows(form);
                Button(form, "&Next >").PerformClick();
                // The result page shows its label and the tree right after the click. Each host
                // node's children are that server's tasks.
                Assert.Equal(result, Shown<Label>(form, "resultLabel").Text);
                foreach (TreeNode host in Shown<TreeView>(form, "resultTreeView").Nodes)
                    summary[host.Text] = host.Nodes.Cast<TreeNode>().Select(n => n.Text + ": " + ((Administrator.SoftwareManagerApplication.Util.TreeNodeMetaData)n.Tag).Result).ToArray();
                Button(form, "&Finish").PerformClick();
                return true;
            };
        }

        private static string Registry(Host host)
        {
            return File.ReadAllText(Servers.In(host.Info.HostName, "registry.txt"));
        }

        [Fact]
        public void RunUploadsInstallsWithTheParameterUninstallsAndDeletesOnEachServer()
        {
            MakeServers("WIZ-RUN");
            Dictionary<string, string[]> summary = new Dictionary<string, string[]>();
            // Runs in parallel. At the end each host's row shows the last task, Delete package, at
            // 100 and Success.
            RunWizard(true, FinishWhenDone(form =>
            {
                foreach (Host host in _hosts)
                    Assert.Equal(new[] { host.Info.HostName, "Delete package", "File Delete", "100", "Success" }, Row(form, host.Info.HostName));
            }, "Result: Success", summary));

            string[] tasks = { "Package Uploader: Success", "Package Installer: Success", "Package UnInstaller: Success", "Delete Package: Success" };
            Assert.Equal(new[] { "WIZ-RUN1", "WIZ-RUN2" }, summary.Keys);
            Assert.All(summary.Values, hostTasks => Assert.Equal(tasks, hostTasks));
            foreach (Host host in _hosts)
            {
                // The installer recorded the TARGETDIR value that was set on the parameters page.
                Assert.Contains("Arguments\tTARGETDIR=C:\\Wizard Demo", Registry(host));
                Assert.False(Directory.Exists(Servers.In(host.Info.HostName, "C$/SMRepository/WizardOld")));
            }
            // What the servers pane lists after the wizard: the installed packages.
            Recorder recorder = new Recorder();
            // Recorder.Wait returns the finished task for the second host. Only Core Demo is left,
            // since Wizard Old was uninstalled.
            _manager.GetInstalledPackages(recorder.On(_hosts[1]), true);
            Assert.Equal(new[] { "Core Demo" }, ((GetInstalledPackagesTask)recorder.Wait()).Packages.Select(p => p.Name));
        }

        [Fact]
        public void AFailingInstallerStopsThatServersRemainingTasksAndShowsError()
        {
            MakeServers("WIZ-FAIL");
            // The second server's installer fails: it can't write the server's registry.
            File.Delete(Servers.In("WIZ-FAIL2", "registry.txt"));
            // A directory in place of registry.txt makes the second server's installer fail to
            // write it.
            Directory.CreateDirectory(Servers.In("WIZ-FAIL2", "registry.txt"));
            Dictionary<string, string[]> summary = new Dictionary<string, string[]>();
            RunWizard(true, FinishWhenDone(form =>
            {
                // The failing server stops at the Read Installer Exit Code step, while the other
                // server's row still ends in Success.
                Assert.Equal(new[] { "WIZ-FAIL2", "Install Core Demo 1.0", "Read Installer Exit Code", "100", "Error" }, Row(form, "WIZ-FAIL2"));
                Assert.Equal("Success", Row(form, "WIZ-FAIL1")[4]);
            }, "Result: Error", summary));

            // Once the installer fails, that server's later tasks report Error as well. The delete
            // never ran, so its WizardOld folder remains.
            Assert.Equal(new[] { "Package Uploader: Success", "Package Installer: Error", "Package UnInstaller: Error", "Delete Package: Error" }, summary["WIZ-FAIL2"]);
            Assert.All(summary["WIZ-FAIL1"], task => Assert.EndsWith(": Success", task));
            Assert.True(Directory.Exists(Servers.In("WIZ-FAIL2", "C$/SMRepository/WizardOld")));
            Assert.False(Directory.Exists(Servers.In("WIZ-FAIL1", "C$/SMRepository/WizardOld")));
        }

        [Fact]
        public void CancelDuringARunStopsTheTasksAndWaitsForThem()
        {
            MakeServers("WIZ-CANCEL");
            bool asked = false;
            // Runs sequentially. Cancel is clicked on the upload page, and the question is
            // answered Yes.
            RunWizard(false, form =>
            {
                // The handler is registered before the click, because the dialog opens inside
                // PerformClick.
                WhenShown<QuestionDialogForm>(dialog => { asked = true; Answer(dialog, "Yes", false); });
                Button(form, "Cancel").PerformClick();
                return true;
            });

            Assert.True(asked);
            // Once RunWizard returns after the cancel, no task is still running.
            Assert.False(_manager.IsTasksRunning());
            // One after another: the second server's install and delete were still queued.
            Assert.DoesNotContain("Core Demo", Registry(_hosts[1]));
            Assert.True(Directory.Exists(Servers.In("WIZ-CANCEL2", "C$/SMRepository/WizardOld")));
        }
    }
}
