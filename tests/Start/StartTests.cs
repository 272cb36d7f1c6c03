using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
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

        [Fact]
        public void MainLoadsTheLastRestorePointOfARunThatDidNotShutDown()
        {
            // A run that made a restore point and did not shut down; the answer to "not closed
            // correctly" is remembered as Load. The program runs in a domain of its own, with its
            // own framework and configuration folder.
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Recovery");
            string store = Path.Combine(Path.Combine(folder, "VideoOS"), "Administrator");
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
            Directory.CreateDirectory(store);
            File.WriteAllText(Path.Combine(store, "Configuration.xml"), "<Configuration><Sample><Setting>saved</Setting></Sample>" +
                "<ApplicationBehavior><Dialog><ClosedDownIncorrectly><Default>Load</Default></ClosedDownIncorrectly></Dialog></ApplicationBehavior></Configuration>");
            string restorePoint = Path.Combine(store, "Crashed_1.xml");
            File.WriteAllText(restorePoint, "<Configuration><Sample><Setting>recovered</Setting></Sample></Configuration>");
            File.WriteAllText(Path.Combine(store, "RestorePoints.xml"), "<RestorePoints><RestorePointSession><Timestamp>2026-01-01-00-00-00-000</Timestamp>" +
                "<RestorePoint><XmlFile>" + restorePoint + "</XmlFile><Timestamp>2026-01-01-00-01-00-000</Timestamp><Description>Change</Description></RestorePoint>" +
                "</RestorePointSession></RestorePoints>");

            string configuration = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", folder);
            AppDomain program = AppDomain.CreateDomain("Program", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                program.DoCallBack(CloseTheMainWindowOnceShown);
                program.ExecuteAssembly(typeof(AdministratorForm).Assembly.Location, new string[0]);
                Assert.Equal("recovered", program.GetData("Setting"));
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", configuration);
                AppDomain.Unload(program);
            }
            // The crashed run and this one are both ended, so the next start asks nothing.
            XElement[] sessions = XDocument.Load(Path.Combine(store, "RestorePoints.xml")).Root.Elements("RestorePointSession").ToArray();
            Assert.Equal(2, sessions.Length);
            Assert.All(sessions, s => Assert.NotNull(s.Element("StopTime")));
            Assert.Equal("Restore: Change", (string)sessions[1].Element("RestorePoint").Element("Description"));
        }

        /// <summary>
        /// In the program's domain: keeps the configuration the main window starts with, and closes it.
        /// (Not WhenShown: FrameworkTestBase's static start would point this domain at its own folder.)
        /// </summary>
        static void CloseTheMainWindowOnceShown()
        {
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                AdministratorForm form = Application.OpenForms.OfType<AdministratorForm>().FirstOrDefault(f => f.Visible);
                if (form == null)
                    return;
                timer.Dispose();
                AppDomain.CurrentDomain.SetData("Setting", FrameworkManagers.ConfigurationManager.RootNode["Sample/Setting"].Value);
                form.Close();
            };
            timer.Start();
        }
    }
}
