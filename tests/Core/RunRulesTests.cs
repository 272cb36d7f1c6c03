/*
 * Checks two rules of how the Manager runs host tasks on servers made by Servers.Reachable,
 * watching each task through a Recorder. The stop test uses the Recorder to hold an upload partway
 * through a file copy while a reboot waits behind it on the same host. It then stops the host's
 * tasks at each of the two StopLevels values. The lane test reboots two hosts with the last
 * argument false and then true, showing their tasks run one after the other or at the same time.
 */
using System.Collections.Generic;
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
    /// The rules the Core's operations rest on: how tasks stop, and how hosts run side by side or
    /// one after another. (The status order and a suite stopping at a failing step are checked with
    /// Ping, Test and Install.)
    /// </summary>
    public class RunRulesTests
    {
        [Fact]
        public void StopDropsQueuedTasksAndStopsRunningOnesAsTheLevelSays()
        {
            // A single package folder, Big, holds a descriptor and a 300000-byte file, so the
            // upload has a copy that can be caught after its first bytes.
            string repository = Path.Combine(Servers.Folder, "CORE-STOP-REPOSITORY");
            Directory.CreateDirectory(Path.Combine(repository, "Big"));
            File.WriteAllText(Path.Combine(repository, "Big", Package.DescriptorFileName), "<Package />");
            File.WriteAllBytes(Path.Combine(repository, "Big", "big.bin"), new byte[300000]);
            Manager manager = new Manager();
            Repository source = RepositoryFactory.FileShareRepository(repository);
            manager.AddRepository(source);
            Recorder packages = new Recorder();
            manager.GetPackages(new ObservableRepository(source.ID, packages));
            // Wait blocks until the listing task completes, and Single holds only if the
            // repository lists exactly one package.
            Package package = ((FileShareGetPackagesTask)packages.Wait()).Packages.Single();
            Host host = Servers.Reachable(manager, "CORE-STOP");

            // Both levels run against the same host and package, and the expectations below differ
            // only in how the upload ends.
            foreach (StopLevels level in new[] { StopLevels.Cancel, StopLevels.STOPALLRUNS })
            {
                ManualResetEvent copying = new ManualResetEvent(false), stopped = new ManualResetEvent(false);
                Recorder upload = new Recorder(), reboot = new Recorder();
                // Runs on whichever thread reports the upload. Once the suite's current step is a
                // file copy that has moved bytes, it signals the test and holds that thread until
                // the stop has been issued, so the stop always lands mid-copy.
                upload.OnUpdate = task =>
                {
                    Win32FileCopyTask copy = ((TaskSuite)task).CurrentTask as Win32FileCopyTask;
                    if (copy != null && copy.TotalBytesTransferred > 0)
                    {
                        copying.Set();
                        stopped.WaitOne();
                    }
                };
                manager.Upload(upload.On(host), package, true);
                manager.Reboot(reboot.On(host), true);
                // From here until stopped is set, the upload's reporting thread is blocked inside
                // the observer.
                Assert.True(copying.WaitOne(30000));
                manager.StopHostTasks(new[] { host.ID }, level);
                stopped.Set();

                // The reboot never starts: at both levels it goes from NotStarted through
                // Termination to Completed with TerminatedByUser.
                Assert.Equal(new[] { "NotStarted/Running", "Termination/Running", "Completed/TerminatedByUser" }, reboot.States);
                // Cancel lets the running upload finish with Success and no Termination state,
                // while STOPALLRUNS puts it in Termination once and ends it TerminatedByUser.
                Assert.Equal(level == StopLevels.Cancel ? TaskResult.Success : TaskResult.TerminatedByUser, upload.Wait().Result);
                Assert.Equal(level == StopLevels.Cancel ? 0 : 1, upload.States.Count(s => s == "Termination/Running"));
                // The dropped reboot left no reboot.txt in the server's folder.
                Assert.False(File.Exists(Servers.In("CORE-STOP", "reboot.txt")));
            }
            Assert.False(manager.IsTasksRunning(new[] { host.ID }));
        }

        [Fact]
        public void HostsRunSideBySideInParallelAndOneAfterAnotherOtherwise()
        {
            Manager manager = new Manager();
            Host a = Servers.Reachable(manager, "CORE-LANE-A");
            Host b = Servers.Reachable(manager, "CORE-LANE-B");

            // Both observers add to this list and may run on different threads, so each add takes
            // the lock.
            List<string> order = new List<string>();
            Recorder first = new Recorder(), second = new Recorder();
            first.OnUpdate = task => { lock (order) order.Add("A " + task.Status); };
            second.OnUpdate = task => { lock (order) order.Add("B " + task.Status); };
            // With false, A's reboot completes before B's starts, which the index check below
            // confirms.
            manager.Reboot(first.On(a).Concat(second.On(b)).ToArray(), false);
            first.Wait();
            second.Wait();
            Assert.True(order.IndexOf("A Completed") < order.IndexOf("B Started"));

            // In parallel, A's task can wait, while it runs, until B's has started.
            ManualResetEvent secondStarted = new ManualResetEvent(false);
            // Written on A's reporting thread and read after both Waits.
            bool overlapped = false;
            first = new Recorder();
            second = new Recorder();
            // Holds A's Running update for up to 10 s. WaitOne returns true only if B reaches
            // Started meanwhile, which tasks run one after the other could not do.
            first.OnUpdate = task => { if (task.Status == TaskStatus.Running) overlapped = secondStarted.WaitOne(10000); };
            second.OnUpdate = task => { if (task.Status == TaskStatus.Started) secondStarted.Set(); };
            manager.Reboot(first.On(a).Concat(second.On(b)).ToArray(), true);
            first.Wait();
            second.Wait();
            Assert.True(overlapped);
        }
    }
}
