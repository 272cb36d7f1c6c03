using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using VideoOS.Administrator.Framework;
using VideoOS.Administrator.Framework.PropertyDialogs;
using VideoOS.Administrator.Framework.QuestionDialogs;
using VideoOS.Administrator.PluginInterfaces;
using Xunit;

namespace Tests.Framework
{
    [Collection("Framework")]
    public class FrameworkFormsTests : FrameworkTestBase
    {
        class Provider : ITreeChildNodeProvider10, IPropertyDialogTabProvider10, IContextMenuItemProvider10
        {
            public string Id { get; set; }
            public string DialogId { get { return "TestDialog"; } }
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

        class Pane : IStatusPane10
        {
            public List<string> Calls = new List<string>();
            public bool CancelSave;
            public string Id { get { return "TestPane"; } }
            public void PreparePane(IContextIdentifier Context, out Control Panel) { Calls.Add("Prepare"); Panel = new Panel(); }
            public void SaveConfigData(IContextIdentifier Context, Control Panel, CancelEventArgs Cancel) { Calls.Add("Save"); Cancel.Cancel = CancelSave; }
            public void LoadConfigData(IContextIdentifier Context, Control Panel) { Calls.Add("Load"); }
            public void ClosePane(IContextIdentifier Context, Control Panel) { Calls.Add("Close"); }
            public void ConfigDataChanged(IContextIdentifier Context, Control Panel) { }
        }

        static IQuestionDialog10 Navigate
        {
            get { return FrameworkManagers.QuestionDialogManager.QuestionDialogs.Single(d => d.Id == "Navigate"); }
        }

        [Fact]
        public void StartsWithNoPluginAndRefusesAnUnknownArgument()
        {
            Assert.Same(FrameworkManagers.ConfigurationManager, FrameworkManagers.PluginManager.QueryInterface("IConfiguration10"));
            FrameworkManagers.CommandLineManager.HandleCommandLineArguments(new string[0]);
            Assert.False(FrameworkManagers.CommandLineManager.ParseError);
            FrameworkManagers.CommandLineManager.HandleCommandLineArguments(new[] { "-unknown" });
            Assert.True(FrameworkManagers.CommandLineManager.ParseError);
        }

        [Fact]
        public void QuestionDialogShowsAndRemembersTheDefaultAnswer()
        {
            try
            {
                WhenShown<QuestionDialogForm>(f => Answer(f, "Save", true));
                Assert.Equal("Save", FrameworkManagers.QuestionDialogManager.ShowQuestionDialog("Navigate", null));
                // Remembered: answered without showing the dialog, and kept in the configuration.
                Assert.Equal("Save", FrameworkManagers.QuestionDialogManager.ShowQuestionDialog("Navigate", null));
                FrameworkManagers.ConfigurationManager.Save();
                Navigate.DefaultAction = null;
                FrameworkManagers.QuestionDialogManager.LoadDefaults();
                Assert.Equal("Save", Navigate.DefaultAction);
            }
            finally
            {
                Navigate.DefaultAction = null;
                SetValue("ApplicationBehavior/Dialog/Navigate/Default", null);
            }
        }

        [Fact]
        public void TreeManagerBuildsTheTreeAndSelectsTheStartNode()
        {
            Provider root = new Provider { Id = "Root" };
            root.Nodes.Add(new TestNode("Servers", "Servers", 2) { DefaultStartNode = true });
            root.Nodes.Add(new TestNode("Library", "Library", 1));
            Provider servers = new Provider { Id = "Servers" };
            servers.Nodes.Add(new TestNode("Server", "Server1", 1));
            ITreeServer10 tree = FrameworkManagers.TreeManager;
            tree.RegisterTreeChildNodeProvider(root);
            tree.RegisterTreeChildNodeProvider(servers);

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
            Assert.True(FrameworkManagers.StatusPaneManager.ShowStatusPane("TestPane", new ContextIdentifier { Type = "A" }));
            Assert.Equal(new[] { "Prepare", "Load" }, pane.Calls);

            FrameworkManagers.StatusPaneManager.SetStatusPaneDirty(true);
            pane.CancelSave = true;
            WhenShown<QuestionDialogForm>(f => Answer(f, "Save", false));
            Assert.False(FrameworkManagers.StatusPaneManager.ShowStatusPane("TestPane", new ContextIdentifier { Type = "B" }));

            pane.CancelSave = false;
            WhenShown<QuestionDialogForm>(f => Answer(f, "Save", false));
            Assert.True(FrameworkManagers.StatusPaneManager.ShowStatusPane("TestPane", new ContextIdentifier { Type = "B" }));
            Assert.Equal(new[] { "Prepare", "Load", "Save", "Save", "Prepare", "Load" }, pane.Calls);
            FrameworkManagers.StatusPaneManager.ShowStatusPane("No status pane", null);
        }

        [Fact]
        public void MenusAndToolbarsFillFromProvidersAndClicksRunUnderTheWriteLock()
        {
            bool locked = false;
            Provider toolbar = new Provider { Id = "TestToolBar" };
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
            Assert.Equal(new[] { "First", "", "Second" }, strip.Items.Cast<ToolStripItem>().Select(i => i.Text));
            strip.Items[0].PerformClick();
            Assert.True(locked);
            Assert.Equal("yes", Value("Toolbar/Clicked"));
            Assert.False(FrameworkManagers.ConfigurationManager.HasChangedInThisRestorePointLevel());

            MenuStrip menu = new MenuStrip();
            FrameworkManagers.ContextMenuManager.FillMenu(menu.Items, "MainMenu", new ContextIdentifier { Type = "MainMenu" });
            Assert.Equal(new[] { "File", "Services", "Wizards", "Settings", "Help" }, menu.Items.Cast<ToolStripItem>().Select(i => i.Text));
        }

        [Fact]
        public void PropertyDialogOpensWithTheTabsOfAProviderAndCancelRollsBack()
        {
            Provider tabs = new Provider { Id = "Root" };
            tabs.Nodes.Add(new TestNode("General", "General", 1) { OnSave = () => SetValue("Dialog/Value", "edited") });
            tabs.Nodes.Add(new TestNode("Advanced", "Advanced", 2));
            ((IPropertyDialogServer10)FrameworkManagers.PropertyDialogManager).RegisterPropertyDialog(tabs);
            SetValue("Dialog/Value", "original");
            string caption = null;

            WhenShown<PropertyDialogForm>(f =>
            {
                caption = f.Text;
                FrameworkManagers.PropertyDialogManager.SelectTab("Advanced");
                ((Button)Find(f, c => c.Name == "DialogCancelButton")).PerformClick();
            });
            Assert.False(FrameworkManagers.PropertyDialogManager.ShowPropertyDialog("TestDialog", new ContextIdentifier { Type = "Camera" }));

            Assert.Equal("Test dialog", caption);
            Assert.Equal(new[] { "Load", "Save", "Close" }, tabs.Nodes[0].Calls);
            Assert.Equal(new[] { "Load", "Close" }, tabs.Nodes[1].Calls);
            Assert.Equal("original", Value("Dialog/Value"));
        }
    }
}
