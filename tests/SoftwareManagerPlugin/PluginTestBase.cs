using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Tests.Core;
using Tests.Framework;
using VideoOS.Administrator.Framework;
using VideoOS.Administrator.Framework.Plugins;
using VideoOS.Administrator.Framework.QuestionDialogs;
using VideoOS.Administrator.PluginInterfaces;
using VideoOS.Administrator.SoftwareManagerPlugin;
using VideoOS.SoftwareManager.Core.Host;
using VideoOS.SoftwareManager.Core.Manager;
using VideoOS.SoftwareManager.Core.Utils;
using Xunit;
using TreeNode = VideoOS.Administrator.SoftwareManagerPlugin.Tree.TreeNode;

namespace Tests.SoftwareManagerPlugin
{
    /// <summary>
    /// Plugin 003 (with 001, which its Test results form uses) started on the framework's managers as the
    /// program starts it, its status panes in a shown window. It gets a plugin server and a question dialog
    /// server of its own, so that no other area's start handler or "YesNo" dialog meets it; its tree providers
    /// leave the framework's tree when the class ends. SoftwareManager.xml is set aside meanwhile.
    /// </summary>
    public abstract class PluginTestBase : FrameworkTestBase
    {
        public static readonly string ConfigurationFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), OEMUtils.CompanyName, OEMUtils.ProductName, "SoftwareManager.xml");

        protected static PluginManager Server;
        private static Form _host;

        protected PluginTestBase()
        {
            if (Server == null)
            {
                Environment.SetEnvironmentVariable("PATH", Servers.Find("stubs/mstsc") + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
                _host = new Form { Width = 1000, Height = 700 };
                FrameworkManagers.StatusPaneManager.StatusPaneControl = new VideoOS.Administrator.Framework.StatusPanes.StatusPaneControl();
                _host.Controls.Add(FrameworkManagers.StatusPaneManager.StatusPaneControl);
                _host.Show();
                FrameworkManagers.TopFrameworkForm = _host;

                Server = new PluginManager { Culture = CultureInfo.GetCultureInfo("en-US") };
                foreach (string id in new[] { "ITreeServer10", "IStatusPaneServer10", "IContextMenuServer10", "IWizardServer10", "IConfiguration10" })
                    Server.RegisterInterface(id, FrameworkManagers.PluginManager.QueryInterface(id));
                QuestionDialogManager dialogs = new QuestionDialogManager();
                foreach (string icon in new[] { "Info", "Error", "Exclamation" })
                    dialogs.RegisterQuestionDialogIcons(icon, "Default", null);
                Server.RegisterInterface("IQuestionDialogServer10", dialogs);
                if (Administrator.SoftwareManagerApplication.Util.Plugin.LocalizedStrings == null)
                    ((IPlugin)new Administrator.SoftwareManagerApplication.Util.Plugin()).InitializePlugin(Server);
                ((IPlugin)new Plugin()).InitializePlugin(Server);
            }
            // Each test starts with no pane shown and no server configured.
            FrameworkManagers.StatusPaneManager.ShowStatusPane("No status pane", null);
            Pump(() => !Plugin.SMManager.IsTasksRunning() && !Plugin.SMManagerTest.IsTasksRunning());
            foreach (Host host in Plugin.SMManager.Hosts)
                Plugin.SMConfigurationManager.RemoveServer(host.ID);
        }

        /// <summary>
        /// Sets SoftwareManager.xml aside for the class; at its end takes the plugin's tree providers out of
        /// the framework's tree and closes the window with its status pane control (the next test makes one).
        /// </summary>
        public class Fixture : IDisposable
        {
            private readonly byte[] _saved = File.Exists(ConfigurationFile) ? File.ReadAllBytes(ConfigurationFile) : null;

            public Fixture()
            {
                if (_saved != null)
                    File.Delete(ConfigurationFile);
            }

            public void Dispose()
            {
                FrameworkManagers.StatusPaneManager.ShowStatusPane("No status pane", null);
                _host.Dispose();
                FrameworkManagers.TopFrameworkForm = null;
                FrameworkManagers.StatusPaneManager.StatusPaneControl = null;
                foreach (var type in FrameworkManagers.TreeManager.TreeNodeTypes.Values)
                    type.ChildNodeProviders.RemoveAll(p => p.GetType().Assembly == typeof(Plugin).Assembly);
                if (_saved != null)
                    File.WriteAllBytes(ConfigurationFile, _saved);
                else if (File.Exists(ConfigurationFile))
                    File.Delete(ConfigurationFile);
            }
        }

        /// <summary>
        /// Handles the UI's messages until done holds.
        /// </summary>
        protected static void Pump(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(60);
            while (!done())
            {
                Assert.True(DateTime.Now < end, "Timed out.");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Shows a status pane as the tree shows it for the plugin's node of that id.
        /// </summary>
        protected static T Show<T>(string id) where T : Control
        {
            Assert.True(FrameworkManagers.StatusPaneManager.ShowStatusPane(id, new TreeNode(id, 0, null)));
            return (T)Find(FrameworkManagers.StatusPaneManager.StatusPaneControl, c => c is T);
        }

        /// <summary>
        /// Clicks an entry of the main menu as the program fills it.
        /// </summary>
        protected static void Menu(string top, string item)
        {
            MenuStrip menu = new MenuStrip();
            FrameworkManagers.ContextMenuManager.FillMenu(menu.Items, "SoftwareManagerMainMenu", new ContextIdentifier { Type = "SoftwareManagerMainMenu" });
            ToolStripMenuItem parent = (ToolStripMenuItem)menu.Items.Cast<ToolStripItem>().Single(i => i.Text == top);
            // An item is found by its text or by its id.
            parent.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == item || (i.Tag is IContextMenuItem10 && ((IContextMenuItem10)i.Tag).Id == item)).PerformClick();
        }

        /// <summary>
        /// Clicks a button of the toolbar as the program fills it.
        /// </summary>
        protected static void ToolBar(string id)
        {
            ToolStrip strip = new ToolStrip();
            FrameworkManagers.ContextMenuManager.FillToolbar(strip.Items, "SoftwareManagerToolBar", new ContextIdentifier { Type = "SoftwareManagerToolBar" });
            strip.Items[id].PerformClick();
        }

        /// <summary>
        /// Once a dialog of type T shows: sets its controls' texts (name, text, ...) and clicks a button.
        /// </summary>
        protected static void Fill<T>(string button, params string[] texts) where T : Form
        {
            WhenShown<T>(f => Set(f, button, texts));
        }

        /// <summary>
        /// Runs act on the first shown form of type T that matches, once it shows; disposing the timer
        /// returned stops the watch.
        /// </summary>
        protected static System.Windows.Forms.Timer WhenShown<T>(Func<T, bool> match, Action<T> act) where T : Form
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && match(f));
                if (form == null)
                    return;
                timer.Dispose();
                act(form);
            };
            timer.Start();
            return timer;
        }

        /// <summary>
        /// Sets a dialog's controls' texts (name, text, ...) and clicks a button.
        /// </summary>
        protected static void Set(Form dialog, string button, params string[] texts)
        {
            for (int i = 0; i < texts.Length; i += 2)
                Find(dialog, c => c.Name == texts[i]).Text = texts[i + 1];
            ((Button)Find(dialog, c => c.Name == button)).PerformClick();
        }

        /// <summary>
        /// Once the plugin's question dialog shows: records its caption and message (as one line), answers it.
        /// </summary>
        protected static void Answer(string option, System.Collections.Generic.List<string> texts)
        {
            WhenShown<QuestionDialogForm>(f =>
            {
                texts.Add(f.Text + ": " + string.Join(" ", Find(f, c => c.Name == "ContentLabel").Text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries)));
                Answer(f, option, false);
            });
        }

        /// <summary>
        /// Makes a stand-in server that is reachable, with the products installed.
        /// </summary>
        protected static string Reachable(string name, params string[] products)
        {
            Servers.Reachable(new Manager(), name);
            foreach (string product in products)
                Servers.Registry(name, @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\" + product, "DisplayName", product);
            return name;
        }

        /// <summary>
        /// Calls a private handler of the plugin.
        /// </summary>
        protected static void Call(object target, string method, params object[] args)
        {
            target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
        }

        /// <summary>
        /// Runs act, which asks the framework to shut down; returns whether it was asked to save, and undoes
        /// the shutdown so that the tests go on.
        /// </summary>
        protected static bool ShutdownSaves(Action act)
        {
            bool? save = null;
            EventHandler trigger = (s, e) => save = FrameworkManagers.SaveOnShutdown;
            FrameworkManagers.TriggerShutdown += trigger;
            try
            {
                act();
                Pump(() => save.HasValue);
                return save.Value;
            }
            finally
            {
                FrameworkManagers.TriggerShutdown -= trigger;
                typeof(FrameworkManagers).GetProperty("ShuttingDown").SetValue(null, false);
                typeof(VideoOS.Administrator.Framework.Configuration.ConfigurationManager).GetField("ShuttingDown_", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(FrameworkManagers.ConfigurationManager, false);
            }
        }
    }
}
