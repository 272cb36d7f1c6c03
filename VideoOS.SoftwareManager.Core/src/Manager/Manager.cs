using System;
using System.Collections.Generic;

namespace VideoOS.SoftwareManager.Core.Manager
{
    using VideoOS.SoftwareManager.Core.Host;
    using VideoOS.SoftwareManager.Core.Observer;
    using VideoOS.SoftwareManager.Core.Package;
    using VideoOS.SoftwareManager.Core.Repository;
    using VideoOS.SoftwareManager.Core.Task;

    /// <summary>
    /// Holds the managed hosts and repositories and runs the operations on them. An operation on
    /// hosts makes one task per host, watched by that host's observer; with parallel the hosts run
    /// side by side (the tasks of one host still one after another, in the order of the calls),
    /// without it all such tasks run one after another. Unknown IDs are passed over.
    /// </summary>
    public class Manager : TaskController
    {
        private readonly Dictionary<Guid, Host> _hosts = new Dictionary<Guid, Host>();
        private readonly Dictionary<Guid, Repository> _repositories = new Dictionary<Guid, Repository>();

        /// <summary>
        /// Gets the hosts.
        /// </summary>
        public Host[] Hosts
        {
            get
            {
                lock (_hosts)
                {
                    return new List<Host>(_hosts.Values).ToArray();
                }
            }
        }

        /// <summary>
        /// Gets the repositories.
        /// </summary>
        public Repository[] Repositories
        {
            get
            {
                lock (_repositories)
                {
                    return new List<Repository>(_repositories.Values).ToArray();
                }
            }
        }

        /// <summary>
        /// Adds a host.
        /// </summary>
        public void AddHost(Host host)
        {
            lock (_hosts)
            {
                _hosts[host.ID] = host;
            }
        }

        /// <summary>
        /// Removes a host.
        /// </summary>
        /// <returns>True if the host was known.</returns>
        public bool RemoveHost(Guid id)
        {
            lock (_hosts)
            {
                return _hosts.Remove(id);
            }
        }

        /// <summary>
        /// Returns a host; null when the ID is unknown.
        /// </summary>
        public Host GetHost(Guid id)
        {
            Host host;
            lock (_hosts)
            {
                _hosts.TryGetValue(id, out host);
            }
            return host;
        }

        /// <summary>
        /// Adds a repository.
        /// </summary>
        public void AddRepository(Repository repository)
        {
            lock (_repositories)
            {
                _repositories[repository.ID] = repository;
            }
        }

        /// <summary>
        /// Removes a repository.
        /// </summary>
        /// <returns>True if the repository was known.</returns>
        public bool RemoveRepository(Guid id)
        {
            lock (_repositories)
            {
                return _repositories.Remove(id);
            }
        }

        /// <summary>
        /// Returns a repository; null when the ID is unknown.
        /// </summary>
        public Repository GetRepository(Guid id)
        {
            Repository repository;
            lock (_repositories)
            {
                _repositories.TryGetValue(id, out repository);
            }
            return repository;
        }

        /// <summary>
        /// Pings the hosts: reads their clocks over WMI (<see cref="WMIPingTask"/>).
        /// </summary>
        public void Ping(ObservableHost[] hosts, bool parallel)
        {
            Run(hosts, parallel, host => new WMIPingTask(host));
        }

        /// <summary>
        /// Lists the products installed on the hosts (<see cref="WMIGetInstalledPackagesTask"/>).
        /// </summary>
        public void GetInstalledPackages(ObservableHost[] hosts, bool parallel)
        {
            Run(hosts, parallel, host => new WMIGetInstalledPackagesTask(host, null));
        }

        /// <summary>
        /// Reboots the hosts (<see cref="WMIRebooterTask"/>).
        /// </summary>
        public void Reboot(ObservableHost[] hosts, bool parallel)
        {
            Run(hosts, parallel, host => new WMIRebooterTask(host));
        }

        /// <summary>
        /// Uploads a package to the hosts' local repositories (<see cref="FileSharePackageUploaderTask"/>).
        /// </summary>
        public void Upload(ObservableHost[] hosts, Package package, bool parallel)
        {
            Run(hosts, parallel, host => new FileSharePackageUploaderTask(host, package));
        }

        /// <summary>
        /// Installs a package, uploaded before, on the hosts with the current values of its install
        /// parameters (<see cref="SvcWMIPackageInstallerTask"/>).
        /// </summary>
        public void Install(ObservableHost[] hosts, Package package, bool parallel)
        {
            Run(hosts, parallel, host => new SvcWMIPackageInstallerTask(host, package));
        }

        /// <summary>
        /// Uninstalls a package's product from the hosts with the current values of its uninstall
        /// parameters (<see cref="WMIPackageUnInstallerTask"/>).
        /// </summary>
        public void Uninstall(ObservableHost[] hosts, Package package, bool parallel)
        {
            Run(hosts, parallel, host => new WMIPackageUnInstallerTask(host, package));
        }

        /// <summary>
        /// Deletes a package from the hosts' local repositories (<see cref="FileShareDeletePackageTask"/>).
        /// </summary>
        public void DeletePackage(ObservableHost[] hosts, Package package, bool parallel)
        {
            Run(hosts, parallel, host => new FileShareDeletePackageTask(host, package));
        }

        /// <summary>
        /// Reads the packages of a repository (<see cref="FileShareGetPackagesTask"/>).
        /// </summary>
        public void GetPackages(ObservableRepository repository)
        {
            FileShareRepository fileShareRepository = GetRepository(repository.ID) as FileShareRepository;
            if (fileShareRepository == null)
                return;
            Task task = new FileShareGetPackagesTask(fileShareRepository.Location);
            task.Attach(repository.Observer);
            RepositoryTasks.Run(repository.ID, task, repository.ID);
        }

        /// <summary>
        /// Stops the tasks of all hosts.
        /// </summary>
        public void StopHostTasks(StopLevels level)
        {
            HostTasks.Stop(null, level);
        }

        /// <summary>
        /// Stops the tasks of the hosts.
        /// </summary>
        /// <param name="ids">Host IDs.</param>
        /// <param name="level">How far the stop goes.</param>
        public void StopHostTasks(Guid[] ids, StopLevels level)
        {
            HostTasks.Stop(ids, level);
        }

        /// <summary>
        /// Makes and queues one task per known host.
        /// </summary>
        private void Run(ObservableHost[] hosts, bool parallel, Func<Host, Task> createTask)
        {
            foreach (ObservableHost observableHost in hosts)
            {
                Host host = GetHost(observableHost.ID);
                if (host == null)
                    continue;
                Task task = createTask(host);
                task.Attach(observableHost.Observer);
                HostTasks.Run(host.ID, task, parallel ? (object)host.ID : SequentialLane);
            }
        }
    }
}
