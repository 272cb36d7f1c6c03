// Part of the System.Management stand-in: WMI's Win32_Process class, answered from this machine's processes (/proc).

using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace System.Management
{
    /// <summary>
    /// The running processes, with WMI's property names Name and ProcessId. Name is the program's
    /// file name: the assembly run by mono (SoftwareManagerDeploymentService.exe), else the process
    /// name that the system gives (helper.sh, sleep). A process that has ended but whose parent has
    /// not yet reaped it (a zombie) is no longer running, and is left out.
    /// </summary>
    internal partial class Win32_Process : WmiClass
    {
        internal override IEnumerable<ManagementObject> GetInstances(ManagementScope scope)
        {
            return Names().Select(p => new ManagementObject(new Dictionary<string, object>
            {
                { "Name", p.Value },
                { "ProcessId", (uint)p.Key },
            }));
        }

        /// <summary>
        /// Reads the name of each running process.
        /// </summary>
        /// <returns>The process names by process id.</returns>
        internal static Dictionary<int, string> Names()
        {
            Dictionary<int, string> names = new Dictionary<int, string>();
            foreach (string dir in Directory.GetDirectories("/proc"))
            {
                int pid;
                if (!int.TryParse(Path.GetFileName(dir), out pid))
                    continue;
                try
                {
                    string stat = File.ReadAllText(Path.Combine(dir, "stat"));
                    char state = stat[stat.LastIndexOf(')') + 2];
                    if (state == 'Z' || state == 'X')
                        continue;
                    string name = File.ReadAllText(Path.Combine(dir, "comm")).TrimEnd('\n');
                    if (name.StartsWith("mono"))
                    {
                        // The first argument after mono's own options names the assembly it runs.
                        string assembly = File.ReadAllText(Path.Combine(dir, "cmdline")).Split('\0')
                            .Skip(1).FirstOrDefault(a => a.Length > 0 && !a.StartsWith("-"));
                        if (assembly != null)
                            name = Path.GetFileName(assembly);
                    }
                    names[pid] = name;
                }
                catch (IOException)
                {
                    // The process ended while it was read.
                }
            }
            return names;
        }
    }
}
