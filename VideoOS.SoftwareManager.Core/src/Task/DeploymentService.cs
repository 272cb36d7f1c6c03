using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;

namespace VideoOS.SoftwareManager.Core.Task
{
    using VideoOS.SoftwareManager.Core.Host;

    /// <summary>
    /// Runs a command line on a host through the deployment service (SoftwareManagerDeploymentService.exe,
    /// found beside this assembly): a copy of the service goes to a folder of the host's local
    /// repository with its command file; the service is created and started over WMI, runs the
    /// command, writes its exit code beside itself and stops; then it is deleted and the exit code read.
    /// </summary>
    internal static class DeploymentService
    {
        internal const string ServiceName = "SoftwareManagerDeploymentService";
        internal const string LogFileName = ServiceName + ".log";
        private const string ExeName = ServiceName + ".exe";

        private static string[] _files;

        /// <summary>
        /// Returns the folder on a host that holds the copy of the service.
        /// </summary>
        internal static string Folder(Host host)
        {
            return host.InLocalRepository(ServiceName);
        }

        /// <summary>
        /// Adds the steps that run a command line on a host.
        /// </summary>
        /// <param name="host">The host.</param>
        /// <param name="add">Adds a step to the suite.</param>
        /// <param name="commandLine">Makes the command line, as the host sees it, when the command file is written.</param>
        /// <returns>The step that reads the exit code.</returns>
        internal static Win32FileReadExitCodeTask AddSteps(Host host, Action<Task> add, Func<string> commandLine)
        {
            string folder = ServersFolder.AdminShare(host, Folder(host));
            add(new Win32MakeDirTask(folder));
            foreach (string file in Files)
                add(new Win32FileCopyTask(file, folder + "\\" + Path.GetFileName(file)));
            string exitCodeFile = folder + "\\" + ServiceName + "_ExitCode.txt";
            add(new Win32FileDeleteTask(exitCodeFile));
            add(new Win32FileWriteTask(folder + "\\" + ServiceName + "_Command.xml", () => CommandFile(commandLine())));
            add(new WMICreateServiceTask(host, ServiceName, "\"" + ServersFolder.OnHost(host, Folder(host) + "\\" + ExeName) + "\""));
            add(new WMIStartServiceTask(host, ServiceName));
            add(new WMIWaitForServiceStatusTask(host, ServiceName, "Stopped"));
            add(new WMIDeleteServiceTask(host, ServiceName));
            Win32FileReadExitCodeTask readExitCode = new Win32FileReadExitCodeTask(exitCodeFile);
            add(readExitCode);
            return readExitCode;
        }

        /// <summary>
        /// Gets the files of the service: the exe, its config, and the assemblies it references
        /// that lie beside it (those the framework does not bring). A missing exe is left for its
        /// copy step to report.
        /// </summary>
        private static string[] Files
        {
            get
            {
                if (_files == null)
                {
                    // CodeBase, not Location: a shadow-copied assembly lies elsewhere.
                    string folder = Path.GetDirectoryName(new Uri(typeof(DeploymentService).Assembly.CodeBase).LocalPath);
                    string exe = Path.Combine(folder, ExeName);
                    List<string> files = new List<string> { exe };
                    if (!File.Exists(exe))
                        return files.ToArray();
                    if (File.Exists(exe + ".config"))
                        files.Add(exe + ".config");
                    foreach (AssemblyName reference in Assembly.ReflectionOnlyLoadFrom(exe).GetReferencedAssemblies())
                    {
                        string dll = Path.Combine(folder, reference.Name + ".dll");
                        if (File.Exists(dll))
                            files.Add(dll);
                    }
                    _files = files.ToArray();
                }
                return _files;
            }
        }

        /// <summary>
        /// Returns the command file that has the service execute a command line.
        /// </summary>
        private static string CommandFile(string commandLine)
        {
            XmlDocument document = new XmlDocument();
            XmlElement command = document.CreateElement("Command");
            command.SetAttribute("Type", "Execute");
            XmlElement parameter = document.CreateElement("Parameter");
            parameter.SetAttribute("Key", "commandline");
            parameter.SetAttribute("Value", commandLine);
            command.AppendChild(parameter);
            document.AppendChild(command);
            return document.OuterXml;
        }
    }
}
