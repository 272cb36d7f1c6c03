using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Tests.Framework;
using VideoOS.Administrator.Framework;
using VideoOS.Administrator.PluginInterfaces;
using VideoOS.Administrator.SoftwareManagerApplication;
using Xunit;

namespace Tests.Start
{
    /// <summary>
    /// The program's start (002's Main) up to its command line, with the signed test plugin in
    /// plugins/ beside the program.
    /// </summary>
    [Collection("Framework")]
    public class StartTests : FrameworkTestBase
    {
        [Fact]
        public void MainLoadsTheSignedPluginOnceWithTheCultureAndEndsOnAParseError()
        {
            Environment.CurrentDirectory = Path.GetTempPath();
            // A remembered answer of a question dialog, kept in the configuration.
            IQuestionDialog10 exit = FrameworkManagers.QuestionDialogManager.QuestionDialogs.Single(d => d.Id == "ExitApplication");
            exit.DefaultAction = null;
            SetValue("ApplicationBehavior/Dialog/ExitApplication/Default", "Save");
            try
            {
                typeof(AdministratorForm).Assembly.EntryPoint.Invoke(null, new object[] { new[] { "-NoSuchArgument" } });
                Assert.Equal("Save", exit.DefaultAction);
            }
            finally
            {
                exit.DefaultAction = null;
                SetValue("ApplicationBehavior/Dialog/ExitApplication/Default", null);
            }

            // Main works from the program's folder, where it found plugins/StartTestPlugin.dll.
            Assert.Equal(Path.GetFullPath(AppDomain.CurrentDomain.BaseDirectory).TrimEnd('/'), Environment.CurrentDirectory.TrimEnd('/'));
            IPlugin plugin = Assert.Single(FrameworkManagers.PluginManager.GetPluginInfos(), p => p.PluginName == "Start test plugin");
            // The plugin's assembly is loaded once: bound by name, as another plugin referencing it
            // would be, it is the same assembly, so its statics hold what the plugin was handed.
            Type byName = Type.GetType("StartTestPlugin.Plugin, StartTestPlugin", true);
            Assert.Same(plugin.GetType(), byName);
            Assert.Single(AppDomain.CurrentDomain.GetAssemblies(), a => a.GetName().Name == "StartTestPlugin");
            Assert.NotNull(FrameworkManagers.PluginManager.Culture);
            Assert.Same(FrameworkManagers.PluginManager.Culture, byName.GetProperty("Culture").GetValue(null));
            // The unknown argument ends the start before the main window, with the splash screen closed.
            Assert.True(FrameworkManagers.CommandLineManager.ParseError);
            Assert.Null(FrameworkManagers.TopFrameworkForm as AdministratorForm);
            Assert.DoesNotContain(System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>(), f => f.Visible);
        }
    }
}
