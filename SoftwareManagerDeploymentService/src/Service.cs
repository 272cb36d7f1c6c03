using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.ServiceProcess;
using System.Threading;
using System.Xml;

using SoftwareManagerDeploymentService.Log;
using SoftwareManagerDeploymentService.Utils;
using SoftwareManagerDeploymentService.Commands;

namespace SoftwareManagerDeploymentService
{
    /// <summary>
    /// The deployment service: when started it runs the command of the command file, writes the
    /// command's exit code to the exit code file and stops itself.
    /// </summary>
    public class Service : ServiceBase
    {
        Logger _logger;

        /// <summary>
        /// Initializes a new instance of the <see cref="Service"/> class.
        /// </summary>
        public Service()
        {
            ServiceName = Consts.SOFTWARE_MANAGER_DEPLOYMENT_SERVICE;
            _logger = new Logger(FilePaths.LogFile);
        }

        /// <summary>
        /// Starts the command on a thread of its own, so that the start returns to the service
        /// manager at once.
        /// </summary>
        /// <param name="args">The start parameters (not used).</param>
        protected override void OnStart(string[] args)
        {
            new Thread(new ThreadStart(RunCommand)).Start();
        }

        /// <summary>
        /// Logs that the service stopped.
        /// </summary>
        protected override void OnStop()
        {
            _logger.Log("Software Manager Deployment Service stopped. " + DateTime.Now.ToShortDateString() + DateTime.Now.ToShortTimeString());
        }

        /// <summary>
        /// Runs the command of the command file, writes its exit code (Consts.SERVICE_ERROR when it
        /// fails) and stops the service.
        /// </summary>
        private void RunCommand()
        {
            int exitCode = Consts.SERVICE_ERROR;
            try
            {
                _logger.Log("******************************************************************************************");
                _logger.Log(DateTime.Now.ToShortDateString() + DateTime.Now.ToShortTimeString());

                XmlDocument commandDocument = new XmlDocument();
                // A null XmlResolver keeps the command file from loading external entities or
                // DTDs.
                commandDocument.XmlResolver = null;
                commandDocument.LoadXml(File.ReadAllText(FilePaths.CommandFile));

                CommandBase command = new CommandFactory(_logger).CreateCommand(commandDocument);
                exitCode = command.Execute();
            }
            catch (Exception ex)
            {
                _logger.Log(string.Format("Exception in Service: {0}", ex.Message));
            }

            try
            {
                File.WriteAllText(FilePaths.ExitCodeFile, exitCode.ToString());
                _logger.Log(string.Format("Exit code {0} written to {1}", exitCode, FilePaths.ExitCodeFile));
            }
            catch (Exception ex)
            {
                _logger.Log(string.Format("Exception writing the exit code: {0}", ex.Message));
            }

            _logger.Log("Software Manager Deployment Service stopping...");
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                // mono-service, which runs the service here, stops it only when signalled: SIGTERM
                // makes it stop the service, remove its lock file and end, as the service manager
                // ends the process of a service that stopped.
                kill(Process.GetCurrentProcess().Id, SIGTERM);
            }
            else
            {
                Stop();
            }
        }

        const int SIGTERM = 15;

        [DllImport("libc")]
        static extern int kill(int pid, int sig);
    }
}
