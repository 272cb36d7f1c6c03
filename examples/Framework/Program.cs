// Example: hosts the administration framework (VideoOS.Administrator.Framework) as the program's start and
// main window do: a window with the framework's main menu ("MainMenu"), toolbar ("ToolBar") and status pane.
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using VideoOS.Administrator.Framework;
using VideoOS.Administrator.Framework.QuestionDialogs;
using VideoOS.Administrator.Framework.StatusPanes;
using VideoOS.Administrator.PluginInterfaces;

namespace FrameworkExample
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            // The framework loads its plugins from "plugins" under the working directory (none are needed).
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            FrameworkManagers.PluginManager.Culture = Thread.CurrentThread.CurrentUICulture;
            FrameworkManagers.PluginManager.LoadPlugins();
            // The framework shows "Error" when a file is refused, and leaves that dialog to its host.
            FrameworkManagers.QuestionDialogManager.RegisterQuestionDialog(new ErrorQuestionDialog());
            FrameworkManagers.QuestionDialogManager.LoadDefaults();

            Size size = new Size(800, 500);
            Form form = new Form { Text = "Framework example", ClientSize = size };
            StatusPaneControl statusPane = new StatusPaneControl { Dock = DockStyle.Fill };
            ToolStrip toolBar = new ToolStrip();
            MenuStrip menu = new MenuStrip();
            form.Controls.AddRange(new Control[] { statusPane, toolBar, menu });
            form.MainMenuStrip = menu;
            FrameworkManagers.TopFrameworkForm = form;

            form.Load += (sender, e) =>
            {
                statusPane.HideApplyAndDiscardButtons(true);
                FrameworkManagers.StatusPaneManager.StatusPaneControl = statusPane;
                FrameworkManagers.ConfigurationManager.BeginWrite();
                try
                {
                    FrameworkManagers.ContextMenuManager.FillMenu(menu.Items, "MainMenu", new ContextIdentifier { Type = "MainMenu" });
                    FrameworkManagers.ContextMenuManager.FillToolbar(toolBar.Items, "ToolBar", new ContextIdentifier { Type = "ToolBar" });
                }
                finally
                {
                    FrameworkManagers.ConfigurationManager.EndWrite();
                }
            };
            // The host's answer to Settings > Reset application layout: the window's first size.
            FrameworkManagers.ResetApplicationLayout += (sender, e) =>
            {
                form.WindowState = FormWindowState.Normal;
                form.ClientSize = size;
            };
            FrameworkManagers.TriggerShutdown += (sender, e) => form.Close();
            form.FormClosing += (sender, e) =>
            {
                if (!FrameworkManagers.ShuttingDown)
                    FrameworkManagers.Shutdown(false, false);
            };
            form.FormClosed += (sender, e) => FrameworkManagers.CloseFramework();
            Application.Run(form);
        }
    }

    /// <summary>
    /// The "Error" question dialog: the message ({0}) and caption ({1}) it is shown with, and OK.
    /// </summary>
    internal class ErrorQuestionDialog : IQuestionDialog10
    {
        public string Id => "Error";
        public string Group => "System";
        public string GroupDescription => "";
        public int GroupDescriptionPriority => 1000;
        public string Type => "";
        public string Description => "";
        public string QueryAction => "";
        public string DefaultAction { get; set; }
        public string FocusedAction => "OK";
        public string IconId => "Error";
        public string Caption => "{1}";
        public string BoxCaption => "{1}";
        public string Message => "{0}";
        public IQuestionDialogOption10[] Options =>
            new IQuestionDialogOption10[] { new FrameworkQuestionDialogOption { Id = "OK", DisplayText = ProductInfo.GetResourceString("OkText") } };
    }
}
