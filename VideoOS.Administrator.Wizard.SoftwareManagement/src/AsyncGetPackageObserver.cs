/*
 * Reacts to progress notices from a task that lists packages on a file share. Once that task
 * reports completed with success, each package it found is passed to the wizard setup page, tagged
 * with the repository ID given at construction.
 */
using System;

using VideoOS.SoftwareManager.Core.Observer;
using VideoOS.SoftwareManager.Core.Task;
using VideoOS.SoftwareManager.Core.Package;

namespace VideoOS.Administrator.Wizard.SoftwareManagement
{
    internal class AsyncGetPackageObserver : Observer
    {
        private string _jobDesc;
        private WizardSetupPage _wizardSetupPage;
        private Guid _repositoryID;

        public AsyncGetPackageObserver(WizardSetupPage wizardSetupPage, string jobDesc, Guid repositoryID)
        {
            _wizardSetupPage = wizardSetupPage;
            _jobDesc = jobDesc;
            _repositoryID = repositoryID;
        }

        override public void Update(Observable subject)
        {
            FileShareGetPackagesTask task = subject as FileShareGetPackagesTask;

            // Any other status or result, such as running or an error, leaves the page unchanged.
            if(task.Status == TaskStatus.Completed && task.Result == TaskResult.Success)
            {
                for(int i = 0; i < task.Packages.Count; i++)
                    _wizardSetupPage.UpdateCombobox(_repositoryID, task.Packages[i]);
            }
        }

    }
}
