/*
 * Runs the deployment service exe under mono in a fresh ServiceFolder per test, with a command
 * file built by ServiceFolder.Command. It then checks the files and log lines the exe leaves
 * behind. The exe runs in window mode with -X, as a service under mono-service, and in uninstall
 * mode with -U. One test skips the exe and builds commands directly through CommandFactory from
 * the same XML.
 */
using System;
using System.IO;
using System.Xml;
using SoftwareManagerDeploymentService.Commands;
using SoftwareManagerDeploymentService.Log;
using Xunit;

namespace Tests.DeploymentService
{
    public class DeploymentServiceTests
    {
        /// <summary>
        /// The base of the exe's name, of its exit-code file and of its line in services.txt.
        /// </summary>
        const string ServiceName = "SoftwareManagerDeploymentService";

        /// <summary>
        /// Parses the command XML and builds its command, using a Logger given /dev/null as its
        /// path.
        /// </summary>
        static CommandBase Create(string command)
        {
            var document = new XmlDocument();
            document.LoadXml(command);
            return new CommandFactory(new Logger("/dev/null")).CreateCommand(document);
        }

        [Fact]
        public void WindowModeRunsTheExecuteCommandOfTheCommandFile()
        {
            // The shell writes result.txt in the working folder and exits with 3, so both the side
            // effect and the exit code can be checked.
            using (var folder = new ServiceFolder(ServiceFolder.Command("Execute", "commandline", "\"/bin/sh\" -c \"echo installed > result.txt; exit 3\"")))
            {
                folder.Run("mono", ServiceName + ".exe -X");
                Assert.Equal("installed\n", File.ReadAllText(folder.PathOf("result.txt")));
                Assert.Contains("Process ended with exitcode: 3", folder.Log);
            }
        }

        [Fact]
        public void CommandFactoryCreatesTheCommandOfItsTypeWithItsParameters()
        {
            CommandBase execute = Create(ServiceFolder.Command("Execute", "commandline", "/bin/sh -c \"exit 5\""));
            Assert.IsType<ExecuteCommand>(execute);
            // Execute returns the command's exit code, here the 5 from the shell's exit.
            Assert.Equal(5, execute.Execute());
            Assert.IsType<AddLogOnAsServiceUserCommand>(Create(ServiceFolder.Command("AddLogOnAsServiceUser", "username", "someone")));

            // A type the factory has no command for throws a plain Exception whose message names
            // that type.
            Exception unknown = Assert.Throws<Exception>(() => Create(ServiceFolder.Command("Reboot")));
            Assert.Contains("Reboot", unknown.Message);
        }

        /// <summary>
        /// Both rows use the same command line: Execute writes its exit code 7, and an unknown type
        /// writes 50000 instead.
        /// </summary>
        [Theory]
        [InlineData("Execute", "7")]
        [InlineData("Unknown", "50000")]
        public void ServiceModeWritesTheExitCodeAndStops(string type, string exitCode)
        {
            using (var folder = new ServiceFolder(ServiceFolder.Command(type, "commandline", "/bin/sh -c \"exit 7\"")))
            using (var service = folder.StartService())
            {
                // The service stops by itself after its command, and mono-service's lock file is
                // gone afterwards.
                Assert.True(service.WaitForExit(60000));
                Assert.Equal(exitCode, File.ReadAllText(folder.PathOf(ServiceName + "_ExitCode.txt")));
                Assert.False(File.Exists(folder.PathOf("service.lock")));
            }
        }

        [Fact]
        public void UninstallWaitsForTheServiceToStopAndDeletesIt()
        {
            // sleep 2 keeps the service running while -U is issued.
            using (var folder = new ServiceFolder(ServiceFolder.Command("Execute", "commandline", "/bin/sh -c \"sleep 2\"")))
            using (var service = folder.StartService())
            {
                // Each line is a tab-separated name, exe and process id, and the service's line
                // carries its real process id.
                File.WriteAllText(folder.PathOf("services.txt"), $"Other\tother.exe\t0\n{ServiceName}\t{ServiceName}.exe\t{service.Id}\n");

                // -U returns only once the service has exited and written its exit code, and it
                // removes only its own line.
                folder.Run("mono", ServiceName + ".exe -U");
                Assert.True(service.HasExited);
                Assert.True(File.Exists(folder.PathOf(ServiceName + "_ExitCode.txt")));
                Assert.Equal("Other\tother.exe\t0\n", File.ReadAllText(folder.PathOf("services.txt")));
                Assert.Contains("Service deleted ok.", folder.Log);
            }
        }

        [Fact]
        public void AddLogOnAsServiceUserGrantsTheRightOnce()
        {
            using (var folder = new ServiceFolder(ServiceFolder.Command("AddLogOnAsServiceUser", "username", Environment.UserName)))
            {
                folder.Run("mono", ServiceName + ".exe -X");
                // The second run finds the right already granted, so a single rights file holds a
                // single line.
                folder.Run("mono", ServiceName + ".exe -X");
                string[] rights = Directory.GetFiles(folder.PathOf("rights"));
                Assert.Equal(new[] { "SeServiceLogonRight" }, File.ReadAllLines(Assert.Single(rights)));
                Assert.Contains("Adding Log On As Service rights to user " + Environment.UserName, folder.Log);
                Assert.Contains(Environment.UserName + " allready has Log On As Service rights, skipping", folder.Log);
            }
        }

        [Fact]
        public void ExecuteReturnsOnlyAfterTheWatchedProcessEnds()
        {
            // The shell puts helper.sh in the background and exits at once; watchedProcess names
            // the process that Execute must also wait for.
            using (var folder = new ServiceFolder(ServiceFolder.Command("Execute", "commandline", "/bin/sh -c \"./helper.sh &\"",
                "watchedProcess", "helper.sh")))
            {
                // helper.txt appears only after 2 s, so it exists when -X returns only if Execute
                // waited for the helper.
                File.WriteAllText(folder.PathOf("helper.sh"), "#!/bin/sh\nsleep 2\necho done > helper.txt\n");
                folder.Run("chmod", "+x helper.sh");
                folder.Run("mono", ServiceName + ".exe -X");
                Assert.True(File.Exists(folder.PathOf("helper.txt")));
                Assert.Contains("Process ended with exitcode: 0", folder.Log);
            }
        }
    }
}
