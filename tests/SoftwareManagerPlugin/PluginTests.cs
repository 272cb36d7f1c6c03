using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using SourceGrid;
using Tests.Core;
using VideoOS.Administrator.Framework;
using VideoOS.Administrator.Framework.Forms;
using VideoOS.Administrator.Framework.QuestionDialogs;
using VideoOS.Administrator.Framework.StatusPanes;
using VideoOS.Administrator.SoftwareManagerPlugin;
using VideoOS.Administrator.SoftwareManagerPlugin.Dialog;
using VideoOS.Administrator.SoftwareManagerPlugin.StatusPanes;
using VideoOS.Administrator.SoftwareManagerPlugin.StatusPanes.Servers;
using VideoOS.SoftwareManager.Core.Host;
using Xunit;

namespace Tests.SoftwareManagerPlugin
{
    /// <summary>
    /// The jobs of plugin 003, from its menus, toolbar, tree and panes, against stand-in servers.
    /// </summary>
    [Collection("Framework")]
    public class PluginTests : PluginTestBase, IClassFixture<PluginTestBase.Fixture>
    {
        /// <summary>
        /// Status cell text once a server has been pinged and its packages listed; ServersPane and
        /// several tests wait for it.
        /// </summary>
        private const string Status = "Installed packages: Success";

        /// <summary>
        /// Scans data rows from 1 to RowsCount - 1 for an exact, case-sensitive host name match;
        /// FirstOrDefault yields 0 when none matches, and since row 0 is never searched, 0 means
        /// the host is not listed. For example, with two servers RowsCount is 3, so only rows 1 and
        /// 2 are checked.
        /// </summary>
        private static int Row(ServersStatusPaneControl pane, string host)
        {
            Grid grid = pane.ServerGrid.grid;
            return Enumerable.Range(1, grid.RowsCount - 1).FirstOrDefault(r => grid[r, (int)ServerGridColumn.HostName].ToString() == host);
        }

        /// <summary>
        /// Gives null for a host with no row, so a Pump condition comparing it to a status keeps
        /// waiting instead of throwing.
        /// </summary>
        private static string Cell(ServersStatusPaneControl pane, string host, ServerGridColumn column)
        {
            int row = Row(pane, host);
            return row == 0 ? null : pane.ServerGrid.grid[row, (int)column].ToString();
        }

        /// <summary>
        /// Shows the servers pane with the servers added, once each has been pinged and listed.
        /// </summary>
        private static ServersStatusPaneControl ServersPane(params string[] reachable)
        {
            foreach (string host in reachable)
                Plugin.SMConfigurationManager.AddServer(Reachable(host), @"C:\SMRepository");
            ServersStatusPaneControl pane = Show<ServersStatusPaneControl>("Servers");
            // Waits, up to Pump's 60 seconds, until every host reads Status; a host with no row
            // yet gives null and keeps the wait going.
            Pump(() => reachable.All(h => Cell(pane, h, ServerGridColumn.Status) == Status));
            return pane;
        }

        /// <summary>
        /// The servers pane that the framework shows, with a host's row right-clicked as its grid does.
        /// </summary>
        private static object RightClicked(ServersStatusPaneControl pane, string host)
        {
            // The framework's private active pane object differs from the control that Show
            // returns; the context handlers that tests call live on this object.
            object servers = typeof(StatusPaneManager).GetField("ActiveStatusPane", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(FrameworkManagers.StatusPaneManager);
            // Puts the private mouse position on the host's row, column 3, as a right-click on the
            // grid does, so RemoveServer, ChangeServerInformation and RemoteDesktop act on that
            // host.
            servers.GetType().GetField("_mousePosition", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(servers, new Position(Row(pane, host), 3));
            return servers;
        }

        [Fact]
        public void StartAsksForTheDefaultCredentials_OkKeepsThemAndCancelShutsDown()
        {
            // Armed before FireStartingMainform, which shows DefaultCredentials modally; the user
            // text DOM\smith is split into domain DOM and user smith, as the assertion below
            // checks.
            Fill<DefaultCredentials>("okButton", "userTextBox", @"DOM\smith", "passwordTextBox", "secret");
            Server.FireStartingMainform();
            // The plugin's string tables are in place, the property dialogs' one too.
            Assert.Null(Plugin.PropertyDialogStrings.GetString("None", Plugin.Culture));
            Credentials credentials = Plugin.SMConfigurationManager.DefaultCredentials;
            Assert.Equal(new[] { "smith", "secret", "DOM" }, new[] { credentials.User, credentials.Password, credentials.Domain });
            // The expected element ends right after Domain, so the saved credentials carry no
            // password attribute.
            Assert.Contains(@"<DefaultCredentials Username=""smith"" Domain=""DOM"" />", File.ReadAllText(ConfigurationFile));

            Fill<DefaultCredentials>("cancelButton");
            // Cancel on the same dialog asks the framework to shut down without saving;
            // ShutdownSaves then undoes that shutdown so the next tests run.
            Assert.False(ShutdownSaves(() => Server.FireStartingMainform()));
        }

        [Fact]
        public void TreeHoldsTheWelcomeLibraryAndServersPanes_CollapseTreeCollapsesIt()
        {
            FrameworkManagers.TreeManager.BuildTree();
            // Single fails if the plugin's node is missing or was added twice by providers left
            // over in the framework's tree.
            var root = FrameworkManagers.TreeManager.RootNode.ChildNodes.Values.Single(n => n.TreeNodeDescription.Id == "SoftwareManager");
            Assert.Equal("Software Manager", root.TreeNodeDescription.DisplayText);
            FrameworkManagers.TreeManager.SelectNode(root);
            // Children are ordered by Priority, so Library must come before Servers.
            Assert.Equal(new[] { "Library", "Servers" }, root.ChildNodes.Values.OrderBy(n => n.TreeNodeDescription.Priority).Select(n => n.TreeNodeDescription.DisplayText));

            SoftwareManagerStatusPaneControl welcome = (SoftwareManagerStatusPaneControl)Find(FrameworkManagers.StatusPaneManager.StatusPaneControl, c => c is SoftwareManagerStatusPaneControl);
            Assert.Equal("Remote software management", welcome.PageHeader.Text);
            Assert.Contains("- Maintain version control of software packages.", welcome.richTextBoxIntro.Text);
            // A click in the text hides the caret where that can be done (Windows).
            Call(welcome, "richTextBoxIntro_Click", welcome.richTextBoxIntro, EventArgs.Empty);

            List<string> collapsed = new List<string>();
            // Records each expand or collapse as the node id followed by the bool, e.g.
            // "SoftwareManagerFalse" when the plugin's root collapses.
            FrameworkManagers.TreeManager.SetExpandedNode += (node, expanded) => collapsed.Add(node.TreeNodeDescription.Id + expanded);
            ToolBar("ToolBar_CollapseTree");
            Assert.Contains("SoftwareManagerFalse", collapsed);
        }

        [Fact]
        public void LibraryPaneSetsTheRepositoryAndListsUploadsDeletesAndRefreshesItsPackages()
        {
            string library = Path.Combine(Servers.Folder, "PLUGIN-LIBRARY"), packages = Servers.Find("tests/Core/Repository");
            if (Directory.Exists(library))
                Directory.Delete(library, true);
            // Copies only CoreBroken's Package.xml; the same action brings the package back after
            // the delete below.
            Action addBroken = () =>
            {
                Directory.CreateDirectory(Path.Combine(library, "CoreBroken"));
                File.Copy(Path.Combine(packages, "CoreBroken", "Package.xml"), Path.Combine(library, "CoreBroken", "Package.xml"));
            };
            addBroken();
            LibraryStatusPaneControl pane = Show<LibraryStatusPaneControl>("Library");
            Grid grid = pane.PackageGrid.grid;
            // Joins column 1 of every data row in grid order, e.g. "Core Broken 1.0, Core Demo
            // 1.0".
            Func<string> listed = () => string.Join(", ", Enumerable.Range(1, grid.RowsCount - 1).Select(r => grid[r, 1].ToString()));

            pane.PathTextBox.Text = library;
            pane.SetButton.PerformClick();
            Pump(() => listed() == "Core Broken 1.0");
            Assert.Contains("<Path>" + library + "</Path>", File.ReadAllText(ConfigurationFile));

            // Upload copies the folder of the descriptor chosen in the file dialog.
            WhenShown<Form>(f => f.GetType().Name == "DialogForm", f =>
            {
                // The file dialog's name box is taken as the first ComboBox of exactly that type
                // whose text is empty; entering the descriptor's full path there and pressing Open
                // picks it.
                f.Controls.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.Text == "").Text = Path.Combine(packages, "CoreDemo", "Package.xml");
                f.Controls.OfType<Button>().Single(b => b.Text == "Open").PerformClick();
            });
            // Upload shows the file dialog modally, so the handler above is armed first.
            pane.UploadButton.PerformClick();
            Pump(() => listed() == "Core Broken 1.0, Core Demo 1.0");
            // uninstall.sh exists only if the whole CoreDemo folder was copied, not just its
            // descriptor.
            Assert.True(File.Exists(Path.Combine(library, "CoreDemo", "uninstall.sh")));

            // Ticks column 0 of row 1, which is Core Broken as listed first, so Delete removes
            // that package and its folder.
            grid[1, 0].Value = true;
            pane.DeleteButton.PerformClick();
            Pump(() => listed() == "Core Demo 1.0");
            Assert.False(Directory.Exists(Path.Combine(library, "CoreBroken")));

            addBroken();
            // Refresh re-reads the repository folder, so the package restored on disk is listed
            // again.
            pane.RefreshButton.PerformClick();
            Pump(() => listed() == "Core Broken 1.0, Core Demo 1.0");
        }

        [Fact]
        public void AddServerAddsItWithTheDefaultCredentialsAndRefusesADuplicate()
        {
            ServersStatusPaneControl pane = Show<ServersStatusPaneControl>("Servers");
            // Armed before the menu click, which opens AddServerManually modally.
            Fill<AddServerManually>("okButton", "addressTextBox", Reachable("PLUGIN-ADD"));
            Menu("Servers", "Add server...");
            Pump(() => Cell(pane, "PLUGIN-ADD", ServerGridColumn.Status) == Status);
            // Single also shows that the base constructor's cleanup left no hosts from earlier
            // tests.
            Host host = Plugin.SMManager.Hosts.Single();
            Assert.Equal(@"C:\SMRepository", host.LocalRepository);
            // No credentials were typed in the dialog, so the host is marked as using the default
            // ones.
            Assert.True(((ExtendedHostInfo)host.Info).DefaultCredentials);
            Assert.Contains(@"<Host Name=""PLUGIN-ADD"" LocalRepository=""C:\SMRepository""", File.ReadAllText(ConfigurationFile));

            List<string> answers = new List<string>();
            // Answer is armed before OK because OK shows the duplicate error modally; Cancel then
            // closes the add dialog. The lower-case "plugin-add" is still refused, so the
            // duplicate check ignores case.
            WhenShown<AddServerManually>(f =>
            {
                Answer("OK", answers);
                Set(f, "okButton", "addressTextBox", "plugin-add");
                Set(f, "cancelButton");
            });
            ToolBar("ToolBar_ServerInd");
            // Exactly one question dialog appeared, recorded as caption and message joined by
            // Answer.
            Assert.Equal(new[] { "Error: Host is already added, duplicates are not allowed" }, answers);
            Assert.Single(Plugin.SMManager.Hosts);
        }

        [Fact]
        public void AddXPServerAddsTheServersOfTheManagementServerOnce()
        {
            Directory.CreateDirectory(Path.Combine(Servers.Folder, "PLUGIN-MGMT"));
            File.WriteAllText(Path.Combine(Servers.Folder, "PLUGIN-MGMT", "ManagedServers.txt"), "PLUGIN-XP1\nPLUGIN-XP2\n");
            List<string> answers = new List<string>();
            WhenShown<AddXPServer>(f =>
            {
                Answer("OK", answers);
                Set(f, "okButton", "addressTextBox", "PLUGIN-NO-MGMT");
                Set(f, "okButton", "addressTextBox", "PLUGIN-MGMT", "repositoryTextBox", @"D:\Repository");
            });
            Menu("Servers", "AddXPServer");
            Assert.Equal(new[] { "PLUGIN-XP1", "PLUGIN-XP2" }, Plugin.SMManager.Hosts.Select(h => h.Info.HostName).OrderBy(n => n));
            // Every server added this way gets the repository typed in the dialog.
            Assert.All(Plugin.SMManager.Hosts, h => Assert.Equal(@"D:\Repository", h.LocalRepository));

            // Adding from the same management server again adds nothing: a warning reports the
            // duplicates and the count stays at 2.
            WhenShown<AddXPServer>(f =>
            {
                Answer("OK", answers);
                Set(f, "okButton", "addressTextBox", "PLUGIN-MGMT");
            });
            ToolBar("ToolBar_ServerXP");
            Assert.Equal(2, Plugin.SMManager.Hosts.Length);
            // One list holds both rounds' answers: the connection error first, then the duplicate
            // warning.
            Assert.Equal(new[] { "Error: Could not establish connection to host", "Warning: One or more hosts have already been added. Duplicates will not be added!" }, answers);
        }

        [Fact]
        public void ServersPanePingsAndListsThePackagesOfEachServer_SelectAllClearAllAndUpdate()
        {
            Plugin.SMConfigurationManager.AddServer(Reachable("PLUGIN-UP", "Demo Product"), @"C:\SMRepository");
            if (Directory.Exists(Path.Combine(Servers.Folder, "PLUGIN-DOWN")))
                Directory.Delete(Path.Combine(Servers.Folder, "PLUGIN-DOWN"), true);
            Plugin.SMConfigurationManager.AddServer("PLUGIN-DOWN", @"C:\SMRepository");
            ServersStatusPaneControl pane = Show<ServersStatusPaneControl>("Servers");
            Pump(() => Cell(pane, "PLUGIN-UP", ServerGridColumn.Status) == Status && Cell(pane, "PLUGIN-DOWN", ServerGridColumn.Status) == "Ping: Error");
            Assert.Contains("Demo Product", Cell(pane, "PLUGIN-UP", ServerGridColumn.InstalledPackages));
            Assert.Equal("Default credentials", Cell(pane, "PLUGIN-UP", ServerGridColumn.Authentication));

            // Reads the check mark cells of rows 1 and 2, one per server.
            Func<object[]> ticks = () => Enumerable.Range(1, 2).Select(r => pane.ServerGrid.grid[r, (int)ServerGridColumn.CheckMark].Value).ToArray();
            pane.selectAllButton.PerformClick();
            Assert.Equal(new object[] { true, true }, ticks());
            // The buttons' enabled state may change after the click returns, so it is waited for
            // rather than asserted.
            Pump(() => pane.testServersButton.Enabled && pane.rebootButton.Enabled);
            pane.ClearAllButton.PerformClick();
            Assert.Equal(new object[] { false, false }, ticks());
            Pump(() => !pane.testServersButton.Enabled && !pane.rebootButton.Enabled);

            // Update pings every server again: the one that came up is listed now.
            Reachable("PLUGIN-DOWN");
            ToolBar("ToolBar_Refresh");
            Pump(() => Cell(pane, "PLUGIN-DOWN", ServerGridColumn.Status) == Status);
        }

        [Fact]
        public void TestChecksTheTickedServersAndShowsTheResults()
        {
            ServersStatusPaneControl pane = ServersPane("PLUGIN-TEST");
            pane.selectAllButton.PerformClick();
            Pump(() => pane.testServersButton.Enabled);
            // The results form is modal on the UI thread: read and closed while it is shown.
            string result = null;
            // Close ends the modal loop, so the click below returns after the result is read.
            WhenShown<TestResultForm>(f => { result = Find(f, c => c.Name == "_resultLabel").Text; f.Close(); });
            pane.testServersButton.PerformClick();

            Pump(() => result != null);
            Assert.Equal("Result: Success", result);
            // Once the results form closes, the grid status shows the test outcome.
            Pump(() => Cell(pane, "PLUGIN-TEST", ServerGridColumn.Status) == "Test: Success");
        }

        [Fact]
        public void RebootRebootsTheTickedServers()
        {
            ServersStatusPaneControl pane = ServersPane("PLUGIN-REBOOT");
            pane.selectAllButton.PerformClick();
            Pump(() => pane.rebootButton.Enabled);
            pane.rebootButton.PerformClick();
            Pump(() => Cell(pane, "PLUGIN-REBOOT", ServerGridColumn.Status) == "ReBoot: Success");
            Assert.True(File.Exists(Servers.In("PLUGIN-REBOOT", "reboot.txt")));
        }

        [Fact]
        public void RemoveAsksAndRemovesTheServerOnYes()
        {
            ServersStatusPaneControl pane = ServersPane("PLUGIN-REMOVE");
            object servers = RightClicked(pane, "PLUGIN-REMOVE");
            List<string> answers = new List<string>();
            // Answer handles one dialog per call, so it is armed again before each RemoveServer
            // call; No leaves the host in place.
            Answer("No", answers);
            // The handler is called as an event handler with a null sender, acting on the row set
            // by RightClicked.
            Call(servers, "RemoveServer", null, EventArgs.Empty);
            Assert.Single(Plugin.SMManager.Hosts);

            Answer("Yes", answers);
            Call(servers, "RemoveServer", null, EventArgs.Empty);
            Assert.Empty(Plugin.SMManager.Hosts);
            // Row 0 means the host's row is gone from the grid.
            Assert.Equal(0, Row(pane, "PLUGIN-REMOVE"));
            Assert.DoesNotContain("PLUGIN-REMOVE", File.ReadAllText(ConfigurationFile));
            // Both confirmations, the one answered No and the one answered Yes, carry the same
            // caption and text.
            Assert.All(answers, a => Assert.Equal("Remove PLUGIN-REMOVE: Are you sure you want to remove PLUGIN-REMOVE", a));
        }

        [Fact]
        public void ServerInfoChangesTheRepositoryAndCredentialsOfAllServers()
        {
            ServersStatusPaneControl pane = ServersPane("PLUGIN-INFO1", "PLUGIN-INFO2");
            // With the two apply boxes ticked and default credentials off, the repository and
            // credentials typed here go to every server, not only the right-clicked one, as the
            // checks on both hosts show.
            WhenShown<ChangeServerInformation>(f =>
            {
                ((CheckBox)Find(f, c => c.Name == "useDefaultCredentialsCheckBox")).Checked = false;
                ((CheckBox)Find(f, c => c.Name == "applyLibraryCheckBox")).Checked = true;
                ((CheckBox)Find(f, c => c.Name == "applyCredentialsCheckBox")).Checked = true;
                Set(f, "okButton", "repositoryTextBox", @"E:\Packages", "userTextBox", @"DOM\admin", "passwordTextBox", "pw");
            });
            Call(RightClicked(pane, "PLUGIN-INFO1"), "ChangeServerInformation", null, EventArgs.Empty);

            Assert.All(Plugin.SMManager.Hosts, h =>
            {
                Assert.Equal(new[] { @"E:\Packages", "admin", "pw", "DOM" }, new[] { h.LocalRepository, h.Info.User, h.Info.Password, h.Info.Domain });
                Assert.False(((ExtendedHostInfo)h.Info).DefaultCredentials);
            });
            // Both Host elements must be saved with the new repository, the DOM\admin user name
            // and DefaultCredentials false; the regex counts them.
            Assert.Equal(2, Regex.Matches(File.ReadAllText(ConfigurationFile), @"LocalRepository=""E:\\Packages"" [^>]*UserName=""DOM\\admin"" DefaultCredentials=""false""").Count);
            // The second host's Authentication cell can update after the call returns, so it is
            // waited for.
            Pump(() => Cell(pane, "PLUGIN-INFO2", ServerGridColumn.Authentication) == @"DOM\admin");
        }

        [Fact]
        public void RemoteDesktopStartsMstscWithTheServer()
        {
            ServersStatusPaneControl pane = ServersPane("PLUGIN-RDP");
            // The mstsc stub put first on PATH by the base constructor writes its arguments to
            // this log; the old log is deleted first so the read below comes from this call.
            string log = Path.Combine(Environment.CurrentDirectory, "mstsc.log");
            File.Delete(log);
            Call(RightClicked(pane, "PLUGIN-RDP"), "RemoteDesktop", null, EventArgs.Empty);
            // Expected arguments are the host name and /admin, ended by a newline.
            Pump(() => File.Exists(log) && File.ReadAllText(log) == "PLUGIN-RDP /admin\n");
        }

        [Fact]
        public void OptionsChangesTheDefaultCredentialsOfTheServersThatUseThem()
        {
            // The host is added with no credentials of its own, so it takes the changed default
            // credentials.
            Plugin.SMConfigurationManager.AddServer("PLUGIN-OPTIONS", @"C:\SMRepository");
            Fill<DefaultCredentials>("okButton", "userTextBox", @"OTHER\jones", "passwordTextBox", "pw2");
            Menu("Options", "Change default credentials...");
            HostInfo info = Plugin.SMManager.Hosts.Single().Info;
            Assert.Equal(new[] { "jones", "pw2", "OTHER" }, new[] { info.User, info.Password, info.Domain });
            Assert.Contains(@"<DefaultCredentials Username=""jones"" Domain=""OTHER"" />", File.ReadAllText(ConfigurationFile));
        }

        [Fact]
        public void HelpAboutShowsTheAboutBox()
        {
            bool shown = false;
            // The about box is modal; closing it lets Menu return so shown can be asserted.
            WhenShown<AboutBox>(f => { shown = true; f.Close(); });
            Menu("Help", "About Software Manager...");
            Assert.True(shown);
        }

        [Fact]
        public void ExitDiscardsAllAndShutsDown()
        {
            // The exit entry asks the framework to shut down without saving.
            Assert.False(ShutdownSaves(() => Menu("File", "Exit and discard all...")));
        }

        [Fact]
        public void HostsAndRepositoryPersistInSoftwareManagerXmlAcrossRuns()
        {
            // Deleted so that Initialize writes a fresh file with an empty Hosts element.
            if (File.Exists(ConfigurationFile))
                File.Delete(ConfigurationFile);
            new Plugin();
            Plugin.SMConfigurationManager.Initialize();
            Assert.Contains("<Hosts />", File.ReadAllText(ConfigurationFile));
            Plugin.SMConfigurationManager.AddServer("PLUGIN-KEEP", @"D:\Repository");
            Plugin.SMConfigurationManager.ChangeRepository(Servers.Folder);

            // A new Plugin and Initialize, as a new run would do, load from the saved file; the
            // host and repository checked below come from what was saved.
            new Plugin();
            Plugin.SMConfigurationManager.Initialize();
            Host host = Plugin.SMManager.Hosts.Single();
            Assert.Equal(new[] { "PLUGIN-KEEP", @"D:\Repository" }, new[] { host.Info.HostName, host.LocalRepository });
            // The repository chosen by ChangeRepository is read back as a file share repository's
            // Location.
            Assert.Equal(Servers.Folder, ((VideoOS.SoftwareManager.Core.Repository.FileShareRepository)Plugin.SMConfigurationManager.Repository[Plugin.SMConfigurationManager.RepositoryID]).Location);

            // A host given another name is saved under it (no error dialog shows).
            List<string> errors = new List<string>();
            // Any question dialog shown meanwhile is recorded and closed, and disposing the
            // returned timer at the end of the using block stops the watch.
            using (WhenShown<QuestionDialogForm>(f => true, f => { errors.Add(f.Text); f.Close(); }))
            {
                // Renames the host to PLUGIN-KEPT, keeping its repository, before saving.
                Plugin.SMConfigurationManager.ChangeHostInformation(host.ID, "PLUGIN-KEPT", @"D:\Repository", "", "", true);
                Plugin.SMConfigurationManager.Save();
            }
            Assert.Empty(errors);
            Assert.Contains(@"<Host Name=""PLUGIN-KEPT""", File.ReadAllText(ConfigurationFile));
        }
    }
}
