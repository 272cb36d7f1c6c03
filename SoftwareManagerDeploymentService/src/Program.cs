using System;
using System.IO;
using System.ServiceProcess;
using System.Threading;
using System.Xml;

using SoftwareManagerDeploymentService.Log;
using SoftwareManagerDeploymentService.Utils;
using SoftwareManagerDeploymentService.Commands;

namespace SoftwareManagerDeploymentService
{
    /// <summary>
    /// The main program class.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// There are two additional parameters to the service
        /// -X or --window - runs the command in the service as a window application
        /// -U or --uninstall - waits for the service to stop and uninstalls it
        /// If no parameter is passed the service is run as a windows service
        /// </summary>
        static void Main()
        {
            string[] arguments = System.Environment.GetCommandLineArgs();
            // 0 runs as a service, 1 uninstalls, 2 runs in the console; when both flags are
            // present the later one on the command line wins.
            int argMode = 0; // default
            // GetCommandLineArgs includes the program path as the first element, which never
            // matches the flags.
            foreach (string argument in arguments)
            {
                if (argument.ToLowerInvariant().Equals("-u") ||
                    argument.ToLowerInvariant().Equals("--uninstall"))
                    argMode = 1;
                if ( argument.ToLowerInvariant().Equals("-x") ||
                    argument.ToLowerInvariant().Equals("--window"))
                    argMode = 2;
            }
            switch (argMode)
            {
                case 1: // uninstall
                    Uninstall(); // wait for the service to stop and uninstall it
                    break;
                case 2: // window application
                    RunAsWindow(); // launches the process as a window application.
                    break;
                default: // service
                    ServiceBase[] ServicesToRun;
                    ServicesToRun = new ServiceBase[] 
			        { 
				        new Service()
			        };
                    ServiceBase.Run(ServicesToRun);
                    break;
            }
        }// end of static void Main()

        /// <summary>
        /// Uninstalls this instance.
        /// </summary>
        private static void Uninstall()
        {
            Logger logger = new Logger(FilePaths.LogFile);
            try
            {
                logger.Log("Attempting to delete service.");

                // Opening the service manager with all access needs administrator rights; a zero
                // handle is turned into a logged exception.
                IntPtr scmHandle = Svc.OpenSCManager(string.Empty, null, Svc.ScmAccessRights.AllAccess);

                if (scmHandle == IntPtr.Zero)
                {
                    throw new Exception(string.Format("Can't open service manager with all access rights."));
                }

                try
                {
                    IntPtr serviceHandle = Svc.OpenService(scmHandle, Consts.SOFTWARE_MANAGER_DEPLOYMENT_SERVICE, 
                        Svc.ServiceAccessRights.AllAccess);

                    if (serviceHandle == IntPtr.Zero)
                    {
                        throw new Exception("Can not open service.");
                    }

                    try
                    {
                                // wait until the service is stopped.
                                DateTime waitStart = DateTime.UtcNow;
                                while ( true )
                                {
                                    Svc.SERVICE_STATUS svcStatus = new Svc.SERVICE_STATUS();
                                    // Polls every 10 ms until the service reports Stopped or the 5
                                    // minute STOP_SERVICE_TIMEOUT passes; a failed query counts as
                                    // not stopped yet.
                                    if (Svc.QueryServiceStatus(serviceHandle, svcStatus) != 0 &&
                                        svcStatus.dwCurrentState == Svc.ServiceState.Stopped)
                                    {
                                        logger.Log("Service has stopped.");
                                        break;
                                    }
                                    if (waitStart.AddMilliseconds(Consts.STOP_SERVICE_TIMEOUT).CompareTo(DateTime.UtcNow) < 0 )
                                    {
                                        throw new Exception( "Waited for 5 minutes for service to stop, giving up");
                                    }
                                    // wait 10 ms
                                    Thread.Sleep( 10 );
                                }

                                // Deletion happens only after the stop, so the service is not
                                // removed while still running.
                                if ( !Svc.DeleteService( serviceHandle ) )
                                {
                                throw new Exception("Error deleting service.");
                                }
                                logger.Log("Service deleted ok.");
                            }
                    finally
                            {
                                // Each handle is closed in its own finally, the service handle
                                // before the manager handle it came from.
                                Svc.CloseServiceHandle(serviceHandle);
                            }
                        }
                    finally
                        {
                            Svc.CloseServiceHandle(scmHandle);
                        }
                    }
                catch (Exception ex)
                {
                    // Every failure is only logged, so uninstall always ends without an error
                    // exit.
                    logger.Log( string.Format( "Exception in Uninstall: {0}", ex.Message));
                }
        }// end private static void Uninstall()

        /// <summary>
        /// Runs as window.
        /// </summary>
        private static void RunAsWindow()
        {
            Logger logger = new Logger(FilePaths.LogFile);
            try
            {
                logger.Log("******************************************************************************************");
                logger.Log(DateTime.Now.ToShortDateString() + DateTime.Now.ToShortTimeString());
                string commandText;

                using (StreamReader reader = new StreamReader(FilePaths.CommandFile))
                {
                    commandText = reader.ReadToEnd();
                }

                XmlDocument commandDocument = new XmlDocument();
                // A null XmlResolver keeps the command file from loading external entities or
                // DTDs.
                commandDocument.XmlResolver = null;

                commandDocument.LoadXml(commandText);

                CommandFactory commandFactory = new CommandFactory(logger);
                CommandBase command = commandFactory.CreateCommand(commandDocument);

                // no need for token and account stuff, because this is a console app,
                // and will be running as the person who executed it (hopefully None System account!)
                command.Execute();

                logger.Log("Software Manager Deployment Service stopping...");
                logger.Log("Software Manager Deployment Service stopped. " + DateTime.Now.ToShortDateString() + DateTime.Now.ToShortTimeString());
            }
            catch (Exception ex)
            {
                // The exit code of the command is not logged or written here; errors are only
                // logged by message.
                logger.Log(string.Format("Exception in RunAsWindow: {0}", ex.Message));
            }
        }
    } // end of static class Program
} // end of namespace SoftwareManagerDeploymentService
