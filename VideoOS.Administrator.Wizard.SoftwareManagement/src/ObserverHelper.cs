using VideoOS.Administrator.Wizard.SoftwareManagement.OEM.Localized;
using VideoOS.SoftwareManager.Core.Task;

namespace VideoOS.Administrator.Wizard.SoftwareManagement
{
    /// <summary>
    /// Helpers shared by the observers of the upload page.
    /// </summary>
    internal static class ObserverHelper
    {
        /// <summary>
        /// Returns the readable name of a task, as the upload page shows the step a task is at.
        /// </summary>
        /// <param name="task">The task; null gives the unknown-task text.</param>
        public static string TranslateTask(Task task)
        {
            // Suites are tested before their steps' types; a task of a type not listed is unknown.
            if (task is PackageUploaderTask)
                return LocalizedStrings.PackageUploaderTask;
            if (task is PackageInstallerTask)
                return LocalizedStrings.PackageInstallerTask;
            if (task is PackageUnInstallerTask)
                return LocalizedStrings.PackageUnInstallerTask;
            if (task is FileShareDeletePackageTask)
                return LocalizedStrings.DeletePackageTask;
            if (task is WMIHostTestTask)
                return LocalizedStrings.HostTestTask;
            if (task is Win32FileCopyDiscoveryTask)
                return LocalizedStrings.FileCopyDiscoveryTask;
            if (task is Win32FileCopyTask)
                return LocalizedStrings.FileCopyTask;
            if (task is Win32FileDeleteTask)
                return LocalizedStrings.FileDeleteTask;
            if (task is Win32FileExistsTask)
                return LocalizedStrings.FileExistsTask;
            if (task is Win32FileReadExitCodeTask)
                return LocalizedStrings.FileReadInstallerExitCodeTask;
            if (task is Win32FileWriteTask)
                return LocalizedStrings.FileWriteTask;
            if (task is Win32MakeDirTask)
                return LocalizedStrings.MakeDirTask;
            if (task is Win32NetUseTask)
                return LocalizedStrings.NetUseTask;
            if (task is WMICreateServiceTask)
                return LocalizedStrings.CreateServiceTask;
            if (task is WMIDeleteServiceTask)
                return LocalizedStrings.DeleteServiceTask;
            if (task is WMIDotNetCheckTask)
                return LocalizedStrings.DotNetCheckTask;
            if (task is WMIGetHostInfoTask)
                return LocalizedStrings.GetHostInfoTask;
            if (task is GetInstalledPackagesTask)
                return LocalizedStrings.GetInstalledPackagesTask;
            if (task is WMIGetOSVersionTask)
                return LocalizedStrings.GetOSVersionTask;
            if (task is FileShareGetPackagesTask)
                return LocalizedStrings.GetPackagesTask;
            if (task is WMIGetProductInfoTask)
                return LocalizedStrings.GetProductInfoTask;
            if (task is WMIPingTask)
                return LocalizedStrings.PingTask;
            if (task is WMIProcessTask)
                return LocalizedStrings.ProcessTask;
            if (task is WMIRebooterTask)
                return LocalizedStrings.RebooterTask;
            if (task is WMIRestartServiceTask)
                return LocalizedStrings.RestartServiceTask;
            if (task is WMIStartServiceTask)
                return LocalizedStrings.StartServiceTask;
            if (task is WMIStopServiceTask)
                return LocalizedStrings.StopServiceTask;
            if (task is WMIWaitForServiceStatusTask)
                return LocalizedStrings.WaitForServiceStatusTask;
            return LocalizedStrings.UnknownTask;
        }
    }
}
