using System;
using System.Threading;
using System.Windows.Forms;
using VideoOS.Administrator.Framework;

namespace VideoOS.Administrator.SoftwareManagerApplication
{
    /// <summary>
    /// The program's start: loads the plugins, handles the command line and runs the main window.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // The framework loads its plugins from "plugins" under the working directory, so the
            // exe's folder is made the working directory.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;

            // The plugins copy this culture into their resources and their UI culture.
            FrameworkManagers.PluginManager.Culture = Thread.CurrentThread.CurrentUICulture;

            FrameworkManagers.ShowSplashScreen();
            FrameworkManagers.PluginManager.LoadPlugins();
            // The remembered answers of the question dialogs, once the plugins have registered theirs.
            FrameworkManagers.QuestionDialogManager.LoadDefaults();

            // A parse error or a command that asks for it ends the program before the main window.
            FrameworkManagers.CommandLineManager.HandleCommandLineArguments(args);
            if (FrameworkManagers.CommandLineManager.ParseError || FrameworkManagers.CommandLineManager.ShutdownAdministrator)
            {
                FrameworkManagers.HideSplashScreen();
                return;
            }

            AdministratorForm mainForm = new AdministratorForm();
            // The main form replaces the splash screen as the owner of the framework's dialogs.
            FrameworkManagers.TopFrameworkForm = mainForm;
            // Under Mono the splash screen's message loop, on its own thread, takes X events that the
            // main form waits for while it loads its panes, and the load hangs: so it closes first.
            FrameworkManagers.HideSplashScreen();
            Application.Run(mainForm);
        }
    }
}
