using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Threading;
using VideoOS.SoftwareManager.Core.Host;
using VideoOS.SoftwareManager.Core.Manager;
using VideoOS.SoftwareManager.Core.Observer;
using VideoOS.SoftwareManager.Core.Task;
using Xunit;

namespace Tests.Core
{
    /// <summary>
    /// Stand-in servers for the Core's tests, in the ServersFolder of the tests' config; the
    /// net.exe stand-in goes on the PATH.
    /// </summary>
    static class Servers
    {
        public static readonly string Folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["ServersFolder"]);

        static Servers()
        {
            Environment.SetEnvironmentVariable("PATH", Find("stubs/net") + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
        }

        /// <summary>
        /// Makes a reachable server with .NET 4.8 and an empty local repository C:\SMRepository.
        /// </summary>
        public static Host Reachable(Manager manager, string name)
        {
            string folder = Path.Combine(Folder, name);
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
            Directory.CreateDirectory(Path.Combine(folder, "C$", "SMRepository"));
            Registry(name, @"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full", "Release", "528040");
            return Unreachable(manager, name);
        }

        /// <summary>
        /// Adds a server without a folder.
        /// </summary>
        public static Host Unreachable(Manager manager, string name)
        {
            Host host = HostFactory.WMIServerHost(new HostInfo(name, "admin", "secret", "DOMAIN"), @"C:\SMRepository");
            manager.AddHost(host);
            return host;
        }

        /// <summary>
        /// Adds a value to a server's registry.
        /// </summary>
        public static void Registry(string server, string key, string name, string value)
        {
            File.AppendAllText(In(server, "registry.txt"), string.Format("HKEY_LOCAL_MACHINE\\{0}\t{1}\t{2}\n", key, name, value));
        }

        /// <summary>
        /// Returns a file of a server's folder.
        /// </summary>
        public static string In(string server, string path)
        {
            return Path.Combine(Folder, server, path);
        }

        /// <summary>
        /// Finds a folder of the checkout above the test's folder.
        /// </summary>
        public static string Find(string path)
        {
            for (string folder = AppDomain.CurrentDomain.BaseDirectory; folder != null; folder = Path.GetDirectoryName(folder))
                if (Directory.Exists(Path.Combine(folder, path)))
                    return Path.Combine(folder, path);
            throw new DirectoryNotFoundException(path);
        }
    }

    /// <summary>
    /// Records the states a task goes through; Wait returns the task once it has completed.
    /// </summary>
    class Recorder : Observer
    {
        public readonly List<string> States = new List<string>();
        public Action<Task> OnUpdate = task => { };
        private readonly ManualResetEvent _done = new ManualResetEvent(false);
        private Task _task;

        public override void Update(Observable subject)
        {
            _task = (Task)subject;
            lock (States)
                States.Add(_task.Status + "/" + _task.Result);
            OnUpdate(_task);
            if (_task.Status == TaskStatus.Completed)
                _done.Set();
        }

        public Task Wait()
        {
            Assert.True(_done.WaitOne(60000), "The task did not complete.");
            return _task;
        }

        public ObservableHost[] On(Host host)
        {
            return new[] { new ObservableHost(host.ID, this) };
        }
    }
}
