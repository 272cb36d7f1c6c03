using System;
using System.Diagnostics;
using System.IO;

namespace Tests.DeploymentService
{
    /// <summary>
    /// A temporary folder holding the deployment service (the exe, its config, the System.Management
    /// and advapi32 stand-ins) and a command file, where the exe runs as a user would run it.
    /// </summary>
    sealed class ServiceFolder : IDisposable
    {
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "deploy-" + Guid.NewGuid().ToString("N"));

        public ServiceFolder(string command)
        {
            Directory.CreateDirectory(Dir);
            foreach (string file in new[] { "SoftwareManagerDeploymentService.exe", "SoftwareManagerDeploymentService.exe.config",
                "System.Management.dll", "libadvapi32.so" })
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file), Path.Combine(Dir, file));
            File.WriteAllText(Path.Combine(Dir, "SoftwareManagerDeploymentService_Command.xml"), command);
        }

        public string PathOf(string name) => Path.Combine(Dir, name);

        public string Log => File.ReadAllText(PathOf("SoftwareManagerDeploymentService.log"));

        /// <summary>Starts a program in the folder.</summary>
        public Process Start(string program, string arguments) =>
            Process.Start(new ProcessStartInfo(program, arguments) { UseShellExecute = false, WorkingDirectory = Dir });

        /// <summary>Runs a program in the folder and waits for it (60 s at most).</summary>
        public void Run(string program, string arguments)
        {
            using (Process process = Start(program, arguments))
                if (!process.WaitForExit(60000))
                    throw new TimeoutException(program + " " + arguments);
        }

        /// <summary>Starts the service under mono-service, as the service manager stand-in does.</summary>
        public Process StartService() => Start("mono-service", $"--no-daemon -l:{PathOf("service.lock")} SoftwareManagerDeploymentService.exe");

        public static string Command(string type, params string[] keysAndValues)
        {
            string parameters = "";
            for (int i = 0; i < keysAndValues.Length; i += 2)
                parameters += $"<Parameter Key=\"{keysAndValues[i]}\" Value=\"{System.Security.SecurityElement.Escape(keysAndValues[i + 1])}\" />";
            return $"<Command Type=\"{type}\">{parameters}</Command>";
        }

        public void Dispose()
        {
            try { Directory.Delete(Dir, true); } catch (IOException) { }
        }
    }
}
