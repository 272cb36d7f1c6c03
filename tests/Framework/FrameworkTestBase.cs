using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using VideoOS.Administrator.Framework;
using VideoOS.Administrator.PluginInterfaces;
using Xunit;

namespace Tests.Framework
{
    /// <summary>
    /// The framework is one static start per process: its tests run one at a time, with the
    /// configuration store in a folder of their own.
    /// </summary>
    [CollectionDefinition("Framework", DisableParallelization = true)]
    public class FrameworkCollection
    {
    }

    public abstract class FrameworkTestBase
    {
        static FrameworkTestBase()
        {
            // Mono's application data folder is $XDG_CONFIG_HOME.
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FrameworkConfiguration");
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
            Directory.CreateDirectory(folder);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", folder);
        }

        protected FrameworkTestBase()
        {
            // Panes and the tree need their controls, as the main window sets them.
            if (FrameworkManagers.StatusPaneManager.StatusPaneControl == null)
            {
                FrameworkManagers.StatusPaneManager.StatusPaneControl = new VideoOS.Administrator.Framework.StatusPanes.StatusPaneControl();
                FrameworkManagers.TreeManager.Control = new Control();
            }
        }

        /// <summary>
        /// Runs Act on the first open form of type T once it shows (from the modal loop that shows it).
        /// </summary>
        protected static void WhenShown<T>(Action<T> Act) where T : Form
        {
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form == null)
                    return;
                timer.Dispose();
                Act(form);
            };
            timer.Start();
        }

        protected static Control Find(Control Parent, Func<Control, bool> Match)
        {
            foreach (Control child in Parent.Controls)
            {
                if (Match(child))
                    return child;
                Control found = Find(child, Match);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>
        /// Answers an open question dialog with the button of an option.
        /// </summary>
        protected static void Answer(Form QuestionDialog, string Option, bool Remember)
        {
            ((CheckBox)Find(QuestionDialog, c => c.Name == "ShowInfo")).Checked = Remember;
            ((Button)Find(QuestionDialog, c => Option.Equals(c.Tag))).PerformClick();
        }

        protected static string Value(string Path)
        {
            return FrameworkManagers.ConfigurationManager.RootNode[Path].Value;
        }

        protected static void SetValue(string Path, string Value)
        {
            FrameworkManagers.ConfigurationManager.BeginWrite();
            try
            {
                FrameworkManagers.ConfigurationManager.RootNode[Path].Value = Value;
            }
            finally
            {
                FrameworkManagers.ConfigurationManager.EndWrite();
            }
        }

        /// <summary>
        /// A tree node or tab as the plugins write them: its context values identify it.
        /// </summary>
        protected class TestNode : ITreeNode10, ITabTreeNode10
        {
            public TestNode(string Type, string Name, int Priority)
            {
                Values = new Dictionary<string, string> { { "Type", Type }, { "Name", Name } };
                this.Priority = Priority;
            }
            public string Type { get { return Values["Type"]; } }
            public IDictionary<string, string> Values { get; private set; }
            public string DisplayText { get { return Values["Name"]; } }
            public string NodeKey { get { return Values["Name"]; } }
            public Image NodeIcon { get { return null; } }
            public int Priority { get; private set; }
            public string Id { get { return Type; } }
            public bool CheckBox { get { return false; } }
            public CheckState CheckState { get; set; }
            public bool SelectParentOnDelete { get { return false; } }
            public string ContextMenuId { get { return null; } }
            public string StatusPaneId { get { return "NoPane"; } }
            public string PropertyDialogId { get { return null; } }
            public bool DefaultStartNode { get; set; }
            public Control TabControl { get; } = new Panel();
            public Control TabButtonControl { get { return null; } }
            public List<string> Calls = new List<string>();
            public Action OnSave;
            public void SaveConfigData(CancelEventArgs Cancel)
            {
                Calls.Add("Save");
                if (OnSave != null)
                    OnSave();
            }
            public void LoadConfigData() { Calls.Add("Load"); }
            public void Close() { Calls.Add("Close"); }
        }
    }
}
