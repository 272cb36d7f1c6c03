/*
 * Drives the Administrator framework's managers and forms through FrameworkManagers, using a
 * provider, a status pane and a service defined here. Provider hands out tree nodes and property
 * dialog tabs from one list and context menu items from another. Pane records each call it gets
 * and can cancel its save. While a show call blocks on a form, the tests give WhenShown a callback
 * that answers a question dialog, closes it or presses a property dialog's cancel button. Each
 * test registers its own providers under ids or dialog ids of its own.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using VideoOS.Administrator.Framework;
using VideoOS.Administrator.Framework.PropertyDialogs;
using VideoOS.Administrator.Framework.QuestionDialogs;
using VideoOS.Administrator.PluginInterfaces;
using Xunit;

namespace Tests.Framework
{
    /// <summary>
    /// The collection is shared with the configuration tests, since both use the same
    /// FrameworkManagers.
    /// </summary>
    [Collection("Framework")]
    public class FrameworkFormsTests : FrameworkTestBase
    {
        /// <summary>
        /// One class fills three provider roles. Both tree-child listings add the same TestNode
        /// objects, so one list serves both the tree and the property dialog tabs.
        /// </summary>
        class Provider : ITreeChildNodeProvider10, IPropertyDialogTabProvider10, IContextMenuItemProvider10
        {
            public string Id { get; set; }
            /// <summary>
            /// The default dialog id is TestDialog, which is the id the cancel test shows.
            /// </summary>
            public string DialogId { get; set; } = "TestDialog";
            public string DisplayText { get { return "Test dialog"; } }
            public List<TestNode> Nodes = new List<TestNode>();
            public List<IContextMenuItem10> Items = new List<IContextMenuItem10>();
            void IBaseTreeChildNodeProvider10<ITreeNode10>.ListTreeNodeChildren(IContextIdentifier Context, IList<ITreeNode10> NodeList, out bool IsChildListComplete)
            {
                Nodes.ForEach(NodeList.Add);
                IsChildListComplete = true;
            }
            void IBaseTreeChildNodeProvider10<ITabTreeNode10>.ListTreeNodeChildren(IContextIdentifier Context, IList<ITabTreeNode10> NodeList, out bool IsChildListComplete)
            {
                Nodes.ForEach(NodeList.Add);
                IsChildListComplete = true;
            }
            public void OnShow() { }
            public void OnHide() { }
            public void SetupContextMenuEvent(IContextIdentifier MenuContext, IList<IContextMenuItem10> MenuItems)
            {
                Items.ForEach(MenuItems.Add);
            }
        }

        /// <summary>
        /// Calls records Prepare, Load, Save and Close in order, and CancelSave sets the save's
        /// Cancel, which makes leaving a changed pane fail.
        /// </summary>
        class Pane : IStatusPane10
        {
            public List<string> Calls = new List<string>();
            public bool CancelSave;
            public string Id { get; set; } = "TestPane";
            public void PreparePane(IContextIdentifier Context, out Control Panel) { Calls.Add("Prepare"); Panel = new Panel(); }
            public void SaveConfigData(IContextIdentifier Context, Control Panel, CancelEventArgs Cancel) { Calls.Add("Save"); Cancel.Cancel = CancelSave; }
            public void LoadConfigData(IContextIdentifier Context, Control Panel) { Calls.Add("Load"); }
            public void ClosePane(IContextIdentifier Context, Control Panel) { Calls.Add("Close"); }
            public void ConfigDataChanged(IContextIdentifier Context, Control Panel) { }
        }

        /// <summary>
        /// Every instance has the same Group and Priority, so services differ only by Id.
        /// </summary>
        class Service : IService10
        {
            public string Id { get; set; }
            public string Group { get { return "Test"; } }
            public string DisplayText { get { return Id; } }
            public int Priority { get { return 12000; } }
            public bool IsLinkedToConfiguration { get { return false; } }
            public void RestartService() { }
        }

        /// <summary>
        /// The registered question dialog with id Navigate; Single throws unless there is exactly
        /// one.
        /// </summary>
        static IQuestionDialog10 Navigate
        {
            get { return FrameworkManagers.QuestionDialogManager.QuestionDialogs.Single(d => d.Id == "Navigate"); }
        }

        [Fact]
        public void StartsWithNoPluginAndRefusesAnUnknownArgument()
        {
            // The plugin manager hands out the ConfigurationManager itself under the name
            // IConfiguration10.
            Assert.Same(FrameworkManagers.ConfigurationManager, FrameworkManagers.PluginManager.QueryInterface("IConfiguration10"));
            FrameworkManagers.CommandLineManager.HandleCommandLineArguments(new string[0]);
            Assert.False(FrameworkManagers.CommandLineManager.ParseError);
            // An empty argument list leaves ParseError false, while an unknown switch sets it.
            FrameworkManagers.CommandLineManager.HandleCommandLineArguments(new[] { "-unknown" });
            Assert.True(FrameworkManagers.CommandLineManager.ParseError);
        }

        [Fact]
        public void QuestionDialogShowsAndRemembersTheDefaultAnswer()
        {
            try
            {
                // The dialog is answered Save with true, and the steps below show that this makes
                // Save the remembered default.
                WhenShown<QuestionDialogForm>(f => Answer(f, "Save", true));
                Assert.Equal("Save", FrameworkManagers.QuestionDialogManager.ShowQuestionDialog("Navigate", null));
                // Remembered: answered without showing the dialog, and kept in the configuration.
                Assert.Equal("Save", FrameworkManagers.QuestionDialogManager.ShowQuestionDialog("Navigate", null));
                // Save writes the default to the configuration file, and after the in-memory
                // default is cleared, LoadDefaults reads it back.
                FrameworkManagers.ConfigurationManager.Save();
                Navigate.DefaultAction = null;
                FrameworkManagers.QuestionDialogManager.LoadDefaults();
                Assert.Equal("Save", Navigate.DefaultAction);
            }
            finally
            {
                // Clears the default both in memory and in the configuration, so later tests see
                // the question again.
                Navigate.DefaultAction = null;
                SetValue("ApplicationBehavior/Dialog/Navigate/Default", null);
            }
        }

        [Fact]
        public void TreeManagerBuildsTheTreeAndSelectsTheStartNode()
        {
            Provider root = new Provider { Id = "Root" };
            // The Servers node is marked as the start node, and Library is a second child of the
            // root.
            root.Nodes.Add(new TestNode("Servers", "Servers", 2) { DefaultStartNode = true });
            root.Nodes.Add(new TestNode("Library", "Library", 1));
            Provider servers = new Provider { Id = "Servers" };
            servers.Nodes.Add(new TestNode("Server", "Server1", 1));
            ITreeServer10 tree = FrameworkManagers.TreeManager;
            tree.RegisterTreeChildNodeProvider(root);
            tree.RegisterTreeChildNodeProvider(servers);

            // The provider registered with Id Servers supplies the children of the Servers node,
            // as the last assertion shows.
            FrameworkManagers.TreeManager.BuildTree();

            Assert.Equal(2, FrameworkManagers.TreeManager.RootNode.ChildNodes.Count);
            Assert.Same(root.Nodes[0], FrameworkManagers.TreeManager.SelectedNode.TreeNodeDescription);
            Assert.Same(servers.Nodes[0], FrameworkManagers.TreeManager.SelectedNode.ChildNodes.Values.Single().TreeNodeDescription);
        }

        [Fact]
        public void StatusPaneAsksBeforeLeavingAChangedPane()
        {
            Pane pane = new Pane();
            ((IStatusPaneServer10)FrameworkManagers.StatusPaneManager).RegisterStatusPane(pane);
            // Showing a pane for the first time prepares it and then loads it.
            Assert.True(FrameworkManagers.StatusPaneManager.ShowStatusPane("TestPane", new ContextIdentifier { Type = "A" }));
            Assert.Equal(new[] { "Prepare", "Load" }, pane.Calls);

            // The pane is dirty and the question is answered Save, but the pane cancels its save,
            // so the switch to context B fails.
            FrameworkManagers.StatusPaneManager.SetStatusPaneDirty(true);
            pane.CancelSave = true;
            WhenShown<QuestionDialogForm>(f => Answer(f, "Save", false));
            Assert.False(FrameworkManagers.StatusPaneManager.ShowStatusPane("TestPane", new ContextIdentifier { Type = "B" }));

            pane.CancelSave = false;
            WhenShown<QuestionDialogForm>(f => Answer(f, "Save", false));
            // This time the save goes through, and the pane is prepared and loaded again for
            // context B.
            Assert.True(FrameworkManagers.StatusPaneManager.ShowStatusPane("TestPane", new ContextIdentifier { Type = "B" }));
            Assert.Equal(new[] { "Prepare", "Load", "Save", "Save", "Prepare", "Load" }, pane.Calls);
            // Shows an id that no registered pane has, so that TestPane is no longer the shown
            // pane.
            FrameworkManagers.StatusPaneManager.ShowStatusPane("No status pane", null);
        }

        [Fact]
        public void ClosingTheQuestionKeepsTheChangedPane()
        {
            Pane pane = new Pane { Id = "KeptPane" };
            ((IStatusPaneServer10)FrameworkManagers.StatusPaneManager).RegisterStatusPane(pane);
            Assert.True(FrameworkManagers.StatusPaneManager.ShowStatusPane("KeptPane", new ContextIdentifier { Type = "A" }));
            FrameworkManagers.StatusPaneManager.SetStatusPaneDirty(true);
            try
            {
                // Closed from its title bar, the question answers Cancel: showing another pane
                // does not drop the edits.
                WhenShown<QuestionDialogForm>(f => f.Close());
                // Without a Save, Close or second Prepare, the pane still holds its edits.
                Assert.False(FrameworkManagers.StatusPaneManager.ShowStatusPane("KeptPane", new ContextIdentifier { Type = "B" }));
                Assert.Equal(new[] { "Prepare", "Load" }, pane.Calls);
            }
            finally
            {
                // The dirty flag is cleared first, so leaving the pane here does not ask the
                // question again.
                FrameworkManagers.StatusPaneManager.SetStatusPaneDirty(false);
                FrameworkManagers.StatusPaneManager.ShowStatusPane("No status pane", null);
            }
        }

        [Fact]
        public void MenusAndToolbarsWithoutTopLevelItemsStayEmpty()
        {
            Provider children = new Provider { Id = "ChildrenOnly" };
            // Its only item names a parent that no item has, so there is no top-level item to hang
            // it under.
            children.Items.Add(new VideoOS.Administrator.Framework.ContextMenus.ContextMenuItem { DisplayText = "Child", Id = "Child", ParentId = "Parent" });
            FrameworkManagers.ContextMenuManager.RegisterContextMenuType(children);
            MenuStrip menu = new MenuStrip();
            ToolStrip strip = new ToolStrip();
            FrameworkManagers.ContextMenuManager.FillMenu(menu.Items, "ChildrenOnly", new ContextIdentifier { Type = "ChildrenOnly" });
            FrameworkManagers.ContextMenuManager.FillToolbar(strip.Items, "ChildrenOnly", new ContextIdentifier { Type = "ChildrenOnly" });
            Assert.Empty(menu.Items);
            Assert.Empty(strip.Items);
        }

        [Fact]
        public void MainMenuTakesAContextWithoutTypeAndServicesOfOnePriority()
        {
            IServiceServer10 services = FrameworkManagers.ServiceManager;
            // Two services with the same Priority; both must appear in the Services menu.
            services.RegisterService(new Service { Id = "Recorder" });
            services.RegisterService(new Service { Id = "Events" });
            MenuStrip menu = new MenuStrip();
            // A ContextIdentifier with no Type.
            FrameworkManagers.ContextMenuManager.FillMenu(menu.Items, "MainMenu", new ContextIdentifier());
            // Services is the second top-level item of the main menu, as the last assertion of the
            // toolbar test lists.
            ToolStripMenuItem servicesMenu = (ToolStripMenuItem)menu.Items[1];
            Assert.Equal(2, servicesMenu.DropDownItems.Cast<ToolStripItem>().Count(i => i.Text.Contains("Recorder") || i.Text.Contains("Events")));
        }

        [Fact]
        public void MenusAndToolbarsFillFromProvidersAndClicksRunUnderTheWriteLock()
        {
            bool locked = false;
            Provider toolbar = new Provider { Id = "TestToolBar" };
            // Priorities 20, 15 and 10 come out in the order First, separator, Second: lower
            // values come first.
            toolbar.Items.Add(new VideoOS.Administrator.Framework.ContextMenus.ContextMenuItem { DisplayText = "Second", Id = "Second", Priority = 20 });
            toolbar.Items.Add(new VideoOS.Administrator.Framework.ContextMenus.ContextMenuItem { DisplayText = "-", Id = "Split", Priority = 15 });
            toolbar.Items.Add(new VideoOS.Administrator.Framework.ContextMenus.ContextMenuItem
            {
                DisplayText = "First", Id = "First", Priority = 10,
                OnClick = (s, e) => { locked = FrameworkManagers.ConfigurationManager.HasLock(false, true); SetValue("Toolbar/Clicked", "yes"); }
            });
            FrameworkManagers.ContextMenuManager.RegisterContextMenuType(toolbar);

            ToolStrip strip = new ToolStrip();
            FrameworkManagers.ContextMenuManager.FillToolbar(strip.Items, "TestToolBar", new ContextIdentifier { Type = "TestToolBar" });
            // The item with DisplayText - becomes a separator, whose Text is empty.
            Assert.Equal(new[] { "First", "", "Second" }, strip.Items.Cast<ToolStripItem>().Select(i => i.Text));
            // PerformClick runs OnClick, in which HasLock(false, true) is expected to be true.
            strip.Items[0].PerformClick();
            Assert.True(locked);
            Assert.Equal("yes", Value("Toolbar/Clicked"));
            // The value written in the click is kept, yet it does not count as a change of the
            // current restore-point level.
            Assert.False(FrameworkManagers.ConfigurationManager.HasChangedInThisRestorePointLevel());

            MenuStrip menu = new MenuStrip();
            FrameworkManagers.ContextMenuManager.FillMenu(menu.Items, "MainMenu", new ContextIdentifier { Type = "MainMenu" });
            // The main menu's top-level items, in order.
            Assert.Equal(new[] { "File", "Services", "Wizards", "Settings", "Help" }, menu.Items.Cast<ToolStripItem>().Select(i => i.Text));
        }

        [Fact]
        public void PropertyDialogOpensWithTheTabsOfAProviderAndCancelRollsBack()
        {
            Provider tabs = new Provider { Id = "Root" };
            // When General saves, it writes edited over the original value set below.
            tabs.Nodes.Add(new TestNode("General", "General", 1) { OnSave = () => SetValue("Dialog/Value", "edited") });
            tabs.Nodes.Add(new TestNode("Advanced", "Advanced", 2));
            ((IPropertyDialogServer10)FrameworkManagers.PropertyDialogManager).RegisterPropertyDialog(tabs);
            SetValue("Dialog/Value", "original");
            string caption = null;

            // Records the caption, selects the Advanced tab and then presses Cancel, all while
            // ShowPropertyDialog is blocking.
            WhenShown<PropertyDialogForm>(f =>
            {
                caption = f.Text;
                FrameworkManagers.PropertyDialogManager.SelectTab("Advanced");
                ((Button)Find(f, c => c.Name == "DialogCancelButton")).PerformClick();
            });
            // A cancelled dialog makes ShowPropertyDialog return false.
            Assert.False(FrameworkManagers.PropertyDialogManager.ShowPropertyDialog("TestDialog", new ContextIdentifier { Type = "Camera" }));

            Assert.Equal("Test dialog", caption);
            // General was loaded, saved once and closed, while Advanced was only loaded and
            // closed.
            Assert.Equal(new[] { "Load", "Save", "Close" }, tabs.Nodes[0].Calls);
            Assert.Equal(new[] { "Load", "Close" }, tabs.Nodes[1].Calls);
            // Cancel rolled back the edited value that General's save wrote.
            Assert.Equal("original", Value("Dialog/Value"));
        }

        [Fact]
        public void AnotherPropertyDialogOpensOnceTheOpenOneHasSavedAndReleasedItsTab()
        {
            Provider outer = new Provider { Id = "Root", DialogId = "OuterDialog" };
            outer.Nodes.Add(new TestNode("General", "General", 1));
            Provider inner = new Provider { Id = "Root", DialogId = "InnerDialog" };
            inner.Nodes.Add(new TestNode("Inner", "Inner", 1));
            ((IPropertyDialogServer10)FrameworkManagers.PropertyDialogManager).RegisterPropertyDialog(outer);
            ((IPropertyDialogServer10)FrameworkManagers.PropertyDialogManager).RegisterPropertyDialog(inner);

            WhenShown<PropertyDialogForm>(f =>
            {
                // The open dialog is hidden while the other one shows.
                WhenShown<PropertyDialogForm>(n => ((Button)Find(n, c => c.Name == "DialogCancelButton")).PerformClick());
                // This call blocks inside the outer dialog's callback until the inner dialog's own
                // callback cancels it.
                FrameworkManagers.PropertyDialogManager.ShowPropertyDialog("InnerDialog", new ContextIdentifier { Type = "Camera" });
                ((Button)Find(f, c => c.Name == "DialogCancelButton")).PerformClick();
            });
            // The outer dialog is cancelled only after the inner one has come and gone.
            FrameworkManagers.PropertyDialogManager.ShowPropertyDialog("OuterDialog", new ContextIdentifier { Type = "Camera" });

            // Saved and released before the other dialog, loaded again after it.
            Assert.Equal(new[] { "Load", "Save", "Load", "Close" }, outer.Nodes[0].Calls);
            Assert.Equal(new[] { "Load", "Close" }, inner.Nodes[0].Calls);
        }

        [Fact]
        public void HelpInAPropertyDialogWithoutATabIsTheDialogsOwn()
        {
            // The test only checks that asking for help on a dialog with no tab does not throw;
            // OnHelpRequested is protected, so it is called through reflection.
            using (PropertyDialogForm form = new PropertyDialogForm())
                typeof(Control).GetMethod("OnHelpRequested", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { new HelpEventArgs(Point.Empty) });
        }

        [Fact]
        public void TheSplashScreenIsClosedOnItsOwnThread()
        {
            // The splash screen shows once per framework: this one runs in a domain of its own,
            // with a configuration folder of its own.
            string configuration = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            // Environment variables belong to the process, so the new domain reads the Splash
            // subfolder as its configuration home; the old value is put back before the domain is
            // unloaded.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(configuration, "Splash"));
            AppDomain domain = AppDomain.CreateDomain("Splash", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                // DoCallBack runs the static method inside the new domain, where FrameworkManagers
                // is set up anew.
                domain.DoCallBack(ShowAndHideTheSplashScreen);
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", configuration);
                AppDomain.Unload(domain);
            }
        }

        static void ShowAndHideTheSplashScreen()
        {
            // A control used from a thread that does not own it throws, as under a debugger.
            Control.CheckForIllegalCrossThreadCalls = true;
            // The hide call comes from the domain's test thread and must reach the splash screen
            // on the thread that shows it, or the check set above throws.
            FrameworkManagers.ShowSplashScreen();
            FrameworkManagers.HideSplashScreen();
        }
    }
}
