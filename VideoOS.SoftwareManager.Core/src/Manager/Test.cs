using System;

namespace VideoOS.SoftwareManager.Core.Manager
{
    using VideoOS.SoftwareManager.Core.Host;
    using VideoOS.SoftwareManager.Core.Observer;
    using VideoOS.SoftwareManager.Core.Task;

    /// <summary>
    /// Tests the hosts of a manager (see <see cref="WMIHostTestTask"/>), with tasks of its own.
    /// </summary>
    public class Test : TaskController
    {
        private readonly Manager _manager;

        /// <summary>
        /// Initializes a new instance of the <see cref="Test"/> class.
        /// </summary>
        /// <param name="manager">The manager whose hosts are tested.</param>
        public Test(Manager manager)
        {
            _manager = manager;
        }

        /// <summary>
        /// Tests the hosts, side by side; each observer watches its host's test suite. Unknown
        /// host IDs are passed over.
        /// </summary>
        public void TestHosts(ObservableHost[] hosts)
        {
            foreach (ObservableHost observableHost in hosts)
            {
                Host host = _manager.GetHost(observableHost.ID);
                if (host == null)
                    continue;
                Task task = new WMIHostTestTask(host);
                task.Attach(observableHost.Observer);
                HostTasks.Run(host.ID, task, host.ID);
            }
        }

        /// <summary>
        /// Stops the tests of all hosts at once.
        /// </summary>
        public void StopHostTasks()
        {
            HostTasks.Stop(null, StopLevels.STOPALLRUNS);
        }

        /// <summary>
        /// Stops the tests of the hosts at once.
        /// </summary>
        /// <param name="ids">Host IDs.</param>
        public void StopHostTasks(Guid[] ids)
        {
            HostTasks.Stop(ids, StopLevels.STOPALLRUNS);
        }
    }
}
