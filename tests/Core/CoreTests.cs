/*
 * Runs each Core operation on a fresh Manager and checks the finished task and what it left in the
 * server's files. The operations covered are ping, host tests, installed-package listing, reboot,
 * package reading, upload, install, uninstall and delete. Hosts come from Servers, and each
 * operation reports to a Recorder, whose Wait returns the task; the test then asserts its result,
 * status or type-specific fields. Packages are read from a file-share repository through
 * ReadPackage, which these tests call before handing a package to Upload, Install, Uninstall or
 * DeletePackage.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using VideoOS.SoftwareManager.Core.Host;
using VideoOS.SoftwareManager.Core.Manager;
using VideoOS.SoftwareManager.Core.Observer;
using VideoOS.SoftwareManager.Core.Package;
using VideoOS.SoftwareManager.Core.Repository;
using VideoOS.SoftwareManager.Core.Task;
using Xunit;

namespace Tests.Core
{
    /// <summary>
    /// The Core's operations, driven through Manager and Test as the servers pane and the wizard
    /// drive them, against stand-in servers.
    /// </summary>
    public class CoreTests
    {
        /// <summary>
        /// Registry key under which the tests write the product's DisplayName, DisplayVersion and
        /// UninstallString values.
        /// </summary>
        private const string UninstallKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\CoreDemo";

        /// <summary>
        /// Adds a file-share repository at location to the manager and lists its packages through
        /// an ObservableRepository reporting to a new Recorder. Returns the package called name;
        /// Single throws if the repository has none or several with that name.
        /// </summary>
        private static Package ReadPackage(Manager manager, string location, string name)
        {
            Repository repository = RepositoryFactory.FileShareRepository(location);
            manager.AddRepository(repository);
            Recorder recorder = new Recorder();
            manager.GetPackages(new ObservableRepository(repository.ID, recorder));
            return ((FileShareGetPackagesTask)recorder.Wait()).Packages.Single(p => p.Name == name);
        }

        [Fact]
        public void PingReadsTheServersClockThroughStartedRunningCompleted()
        {
            Manager manager = new Manager();
            Host up = Servers.Reachable(manager, "CORE-PING");
            Host down = Servers.Unreachable(manager, "CORE-DOWN");
            Recorder upRecorder = new Recorder(), downRecorder = new Recorder();
            // Both hosts go into one Ping call, but each recorder sees only its own host's task,
            // so the unreachable host cannot hide the reachable host's states.
            manager.Ping(upRecorder.On(up).Concat(downRecorder.On(down)).ToArray(), true);

            WMIPingTask ping = (WMIPingTask)upRecorder.Wait();
            // Each state reads status/result: the result stays Running until Completed, where it
            // becomes Success.
            Assert.Equal(new[] { "NotStarted/Running", "Started/Running", "Running/Running", "Completed/Success" }, upRecorder.States);
            // A one-minute window on either side of the local clock only checks that a real time
            // came back, not how precise it is.
            Assert.InRange(ping.HostTime, DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
            Assert.Equal(TaskResult.Error, downRecorder.Wait().Result);
            Assert.False(manager.IsTasksRunning());
        }

        [Fact]
        public void TestRunsTheChecksAndStopsAtTheFirstFailingOne()
        {
            Manager manager = new Manager();
            Host up = Servers.Reachable(manager, "CORE-TEST");
            Host down = Servers.Unreachable(manager, "CORE-DOWN");
            Test test = new Test(manager);
            Recorder upRecorder = new Recorder(), downRecorder = new Recorder();
            test.TestHosts(upRecorder.On(up).Concat(downRecorder.On(down)).ToArray());

            // The reachable host's suite succeeds only when every check in it succeeded.
            TaskSuite passed = (TaskSuite)upRecorder.Wait();
            Assert.Equal(TaskResult.Success, passed.Result);
            Assert.All(passed.Tasks, t => Assert.Equal(TaskResult.Success, t.Result));
            Assert.Equal("CORE-TEST", passed.Tasks.OfType<WMIGetHostInfoTask>().Single().Name);
            // The command line masks the password as **** and quotes both the administrative share
            // and the user DOMAIN\admin.
            Assert.Equal("net.exe use \"\\\\CORE-TEST\\C$\" **** /user:\"DOMAIN\\admin\"", passed.Tasks.OfType<Win32NetUseTask>().First().CommandLine);

            TaskSuite failed = (TaskSuite)downRecorder.Wait();
            Assert.Equal(TaskResult.Error, failed.Result);
            // The unreachable host fails on the first check: CurrentTask stays on that check and
            // every later one stays NotStarted, so the suite runs no further.
            Assert.Same(failed.Tasks[0], failed.CurrentTask);
            Assert.All(failed.Tasks.Skip(1), t => Assert.Equal(TaskStatus.NotStarted, t.Status));
            Assert.False(test.IsTasksRunning());
        }

        [Fact]
        public void GetInstalledPackagesListsTheProductsOfTheRegistry()
        {
            Manager manager = new Manager();
            Host host = Servers.Reachable(manager, "CORE-LIST");
            // These two values make up the whole product entry; GetInstalledPackages must turn
            // them into exactly one package with this name and version.
            Servers.Registry("CORE-LIST", UninstallKey, "DisplayName", "Core Demo");
            Servers.Registry("CORE-LIST", UninstallKey, "DisplayVersion", "1.0");
            Recorder recorder = new Recorder();
            manager.GetInstalledPackages(recorder.On(host), true);

            InstalledPackage package = ((GetInstalledPackagesTask)recorder.Wait()).Packages.Single();
            Assert.Equal("Core Demo", package.Name);
            Assert.Equal("1.0", package.Version);
        }

        [Fact]
        public void RebootRebootsTheServer()
        {
            Manager manager = new Manager();
            Host host = Servers.Reachable(manager, "CORE-BOOT");
            Recorder recorder = new Recorder();
            manager.Reboot(recorder.On(host), true);

            Assert.Equal(TaskResult.Success, recorder.Wait().Result);
            // Success alone is not enough: the reboot must also leave reboot.txt in the server's
            // folder.
            Assert.True(File.Exists(Servers.In("CORE-BOOT", "reboot.txt")));
        }

        [Fact]
        public void GetPackagesReadsTheDescriptors()
        {
            Package package = ReadPackage(new Manager(), Servers.Find("tests/Core/Repository"), "CoreDemo");
            Assert.Equal("Core Demo 1.0", package.DisplayName);
            Assert.Equal("1.0", package.Version);
            // Both flags come from the descriptor, and its single install parameter is TARGETDIR.
            Assert.True(package.IsInstallable && package.IsUninstallable);
            Assert.Equal("TARGETDIR", package.InstallParameters.Single().Name);
            // Two reads through separate managers must give packages that Equals counts as equal.
            Assert.Equal(package, ReadPackage(new Manager(), Servers.Find("tests/Core/Repository"), "CoreDemo"));
        }

        [Fact]
        public void UploadCopiesThePackageWithByteProgress()
        {
            string repository = Path.Combine(Servers.Folder, "CORE-REPOSITORY");
            Directory.CreateDirectory(Path.Combine(repository, "Big", "data"));
            File.WriteAllText(Path.Combine(repository, "Big", Package.DescriptorFileName), "<Package><DisplayName>Big</DisplayName></Package>");
            // A 300000-byte file, so the copy's progress can be sampled several times before the
            // copy ends.
            File.WriteAllBytes(Path.Combine(repository, "Big", "data", "big.bin"), new byte[300000]);
            Manager manager = new Manager();
            Package package = ReadPackage(manager, repository, "Big");
            Host host = Servers.Reachable(manager, "CORE-UPLOAD");
            Recorder recorder = new Recorder();
            var progress = new System.Collections.Generic.List<long>();
            // Samples TotalBytesTransferred only while both the upload and its current file copy
            // are running, and only for the big file, which is picked out by its TotalFileSize of
            // 300000; copies of other files are skipped.
            recorder.OnUpdate = task =>
            {
                Win32FileCopyTask copy = ((PackageUploaderTask)task).CurrentTask as Win32FileCopyTask;
                if (task.Status == TaskStatus.Running && copy != null && copy.Status == TaskStatus.Running && copy.TotalFileSize == 300000)
                    progress.Add(copy.TotalBytesTransferred);
            };
            manager.Upload(recorder.On(host), package, true);

            Assert.Equal(TaskResult.Success, recorder.Wait().Result);
            Assert.Equal(300000, new FileInfo(Servers.In("CORE-UPLOAD", "C$/SMRepository/Big/data/big.bin")).Length);
            // More than two samples ending at 300000 shows progress came in steps: for example
            // 100000, 200000, 300000 passes, while a single 300000 fails.
            Assert.True(progress.Count > 2);
            // OrderBy keeps equal values, so a repeated sample such as 200000, 200000 still
            // passes; only a drop such as 200000 then 150000 fails.
            Assert.Equal(progress.OrderBy(p => p), progress);
            Assert.Equal(300000, progress.Last());
        }

        [Fact]
        public void InstallRunsTheInstallerThroughTheDeploymentService()
        {
            Manager manager = new Manager();
            Package package = ReadPackage(manager, Servers.Find("tests/Core/Repository"), "CoreDemo");
            package.InstallParameters[0].Value = @"C:\Other Demo";
            Host host = Servers.Reachable(manager, "CORE-INSTALL");
            Recorder upload = new Recorder(), install = new Recorder();
            // Both operations are started before either one is waited on.
            manager.Upload(upload.On(host), package, false);
            manager.Install(install.On(host), package, false);

            WMIPackageInstallerTask task = (WMIPackageInstallerTask)install.Wait();
            Assert.Equal(TaskResult.Success, upload.Wait().Result);
            // The error message, if any, becomes the assertion's message, so a failed run shows
            // why the installer failed.
            Assert.True(task.Result == TaskResult.Success, task.LastError?.Message);
            Assert.False(task.RebootRequired);
            string registry = File.ReadAllText(Servers.In("CORE-INSTALL", "registry.txt"));
            Assert.Contains("DisplayName\tCore Demo", registry);
            Assert.Contains("TARGETDIR=C:\\Other Demo", registry);
            // An empty services.txt shows the deployment service is gone from the server once the
            // install ends.
            Assert.Equal("", File.ReadAllText(Servers.In("CORE-INSTALL", "services.txt")));
            // The installer log is named by the task and kept in the deployment service's folder
            // under C$/SMRepository.
            Assert.True(File.Exists(Servers.In("CORE-INSTALL", "C$/SMRepository/SoftwareManagerDeploymentService/" + task.LogFileName)));
        }

        [Fact]
        public void AFailingInstallerEndsTheInstallAsErrorWithTheServiceDeleted()
        {
            Manager manager = new Manager();
            Package package = ReadPackage(manager, Servers.Find("tests/Core/Repository"), "CoreBroken");
            Host host = Servers.Reachable(manager, "CORE-BROKEN");
            Recorder upload = new Recorder(), install = new Recorder();
            manager.Upload(upload.On(host), package, true);
            manager.Install(install.On(host), package, true);

            TaskSuite task = (TaskSuite)install.Wait();
            Assert.Equal(TaskResult.Error, task.Result);
            // The suite stops at the task that reads the installer's exit code, and its error
            // reports exit code 3.
            Assert.IsType<Win32FileReadExitCodeTask>(task.CurrentTask);
            Assert.Contains("exit code 3", task.LastError.Message);
            // The service is removed even though the install failed.
            Assert.Equal("", File.ReadAllText(Servers.In("CORE-BROKEN", "services.txt")));
        }

        [Fact]
        public void UninstallRunsTheProductsUninstallString()
        {
            Manager manager = new Manager();
            string source = Servers.Find("tests/Core/Repository");
            Package package = ReadPackage(manager, source, "CoreDemo");
            Host host = Servers.Reachable(manager, "CORE-UNINSTALL");
            Servers.Registry("CORE-UNINSTALL", UninstallKey, "DisplayName", "Core Demo");
            // The uninstall string runs the repository's uninstall.sh with /bin/sh; the test
            // passes only if registry.txt no longer contains Core Demo afterwards.
            Servers.Registry("CORE-UNINSTALL", UninstallKey, "UninstallString", "/bin/sh " + Path.Combine(source, "CoreDemo", "uninstall.sh"));
            Recorder recorder = new Recorder();
            manager.Uninstall(recorder.On(host), package, true);

            Task task = recorder.Wait();
            Assert.True(task.Result == TaskResult.Success, task.LastError?.Message);
            Assert.DoesNotContain("Core Demo", File.ReadAllText(Servers.In("CORE-UNINSTALL", "registry.txt")));
        }

        [Fact]
        public void DeletePackageRemovesItFromTheLocalRepository()
        {
            Manager manager = new Manager();
            Package package = ReadPackage(manager, Servers.Find("tests/Core/Repository"), "CoreDemo");
            Host host = Servers.Reachable(manager, "CORE-DELETE");
            // The subfolder makes DeletePackage remove a non-empty tree rather than just an empty
            // folder.
            Directory.CreateDirectory(Servers.In("CORE-DELETE", "C$/SMRepository/CoreDemo/sub"));
            Recorder recorder = new Recorder();
            manager.DeletePackage(recorder.On(host), package, true);

            Assert.Equal(TaskResult.Success, recorder.Wait().Result);
            Assert.False(Directory.Exists(Servers.In("CORE-DELETE", "C$/SMRepository/CoreDemo")));
        }
    }
}
