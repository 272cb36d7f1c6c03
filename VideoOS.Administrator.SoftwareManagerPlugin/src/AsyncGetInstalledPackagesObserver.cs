/*
 * Keeps one host's InstalledPackages cell in the servers status pane in step with a
 * GetInstalledPackagesTask, rewriting the cell on each notification the task sends. Each call to
 * Update hands the pane a list of package names, a localized text and the task's current Result.
 * The text comes from String.Format with the InstalledPackages format string and a status or
 * result word; a format such as "Packages: {0}" with the word "Running" gives "Packages: Running".
 * While the task is unfinished, its Status picks the word. Once it has completed, its Result picks
 * the word, and only Success carries package names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VideoOS.SoftwareManager.Core.Host;
using VideoOS.SoftwareManager.Core.Observer;
using VideoOS.SoftwareManager.Core.Task;

namespace VideoOS.Administrator.SoftwareManagerPlugin
{
    /// <summary>
    /// Observer that fills the InstalledPackages cell for one host from a GetInstalledPackagesTask,
    /// showing progress text until the task is done.
    /// </summary>
    class AsyncGetInstalledPackagesObserver : Observer
    {
        /// <summary>
        /// Its ID is the row key for every pane update, so a null host fails on the first
        /// notification.
        /// </summary>
        Host _host = null;
        bool _parallel = false;
        /// <summary>
        /// The only output of this observer; every branch of Update writes through it.
        /// </summary>
        SoftwareManagerPlugin.StatusPanes.ServersStatusPane _pane;

        /// <summary>
        /// Only stores the references, so the pane and host are fixed for this observer's lifetime
        /// and nothing is read until Update runs.
        /// </summary>
        public AsyncGetInstalledPackagesObserver(SoftwareManagerPlugin.StatusPanes.ServersStatusPane pane, Host host, bool parallel)
        {
            _host = host;
            _parallel = parallel;
            _pane = pane;
        }

        /// <summary>
        /// Expects a GetInstalledPackagesTask; a plain Task makes the cast yield null and reading
        /// Status throws.
        /// </summary>
        public override void Update(Observable subject)
        {
            // Starts empty on every notification, so all states except a successful finish send an
            // empty list and clear any earlier package names.
            List<string> packages = new List<string>();

            GetInstalledPackagesTask task = subject as GetInstalledPackagesTask;
            // The outer switch picks a progress word from Status, yet task.Result is still passed
            // with each update before completion.
            switch (task.Status)
            {
                case TaskStatus.NotStarted:
                    _pane.UpdateMultiGridCell((int)ServerGridColumn.InstalledPackages, _host.ID, packages, String.Format(OEM.Localized.LocalizedStrings.InstalledPackages, OEM.Localized.LocalizedStrings.TaskStatusNotStarted), task.Result);
                    break;
                case TaskStatus.Started:
                    _pane.UpdateMultiGridCell((int)ServerGridColumn.InstalledPackages, _host.ID, packages, String.Format(OEM.Localized.LocalizedStrings.InstalledPackages, OEM.Localized.LocalizedStrings.TaskStatusStarted), task.Result);
                    break;
                case TaskStatus.Running:
                    _pane.UpdateMultiGridCell((int)ServerGridColumn.InstalledPackages, _host.ID, packages, String.Format(OEM.Localized.LocalizedStrings.InstalledPackages, OEM.Localized.LocalizedStrings.TaskStatusRunning), task.Result);
                    break;
                case TaskStatus.Paused:
                    _pane.UpdateMultiGridCell((int)ServerGridColumn.InstalledPackages, _host.ID, packages, String.Format(OEM.Localized.LocalizedStrings.InstalledPackages, OEM.Localized.LocalizedStrings.TaskStatusPaused), task.Result);
                    break;
                // The Termination status is shown with the Stopping text, not a result text.
                case TaskStatus.Termination:
                    _pane.UpdateMultiGridCell((int)ServerGridColumn.InstalledPackages, _host.ID, packages, String.Format(OEM.Localized.LocalizedStrings.InstalledPackages, OEM.Localized.LocalizedStrings.TaskStatusStopping), task.Result);
                    break;
                case TaskStatus.Completed:
                    // Only a completed task has its Result turned into the cell text.
                    switch (task.Result)
                    {
                        case TaskResult.Success:
                            // Within this case the check is always true; the list is filled only
                            // here.
                            if (task.Result == TaskResult.Success )
                            {
                                // Package names are de-duplicated, keeping first-seen order; for
                                // names A, B, A the cell gets A, B.
                                foreach (InstalledPackage package in task.Packages)
                                {
                                    // Contains scans the list each time, so the work grows with
                                    // the square of the package count; 100 names take up to about
                                    // 5,000 comparisons.
                                    if (!packages.Contains(package.Name))
                                        packages.Add(package.Name);
                                }
                            }

                            // The list is passed even when the host reports no packages, giving an
                            // empty cell with the success text.
                            _pane.UpdateMultiGridCell((int)ServerGridColumn.InstalledPackages, _host.ID, packages, String.Format(OEM.Localized.LocalizedStrings.InstalledPackages, OEM.Localized.LocalizedStrings.TaskResultSuccess), task.Result);
                            break;
                        // task.Packages is not read for Warning, so any packages a warned task
                        // holds are not shown.
                        case TaskResult.Warning:
                            _pane.UpdateMultiGridCell((int)ServerGridColumn.InstalledPackages, _host.ID, packages, String.Format(OEM.Localized.LocalizedStrings.InstalledPackages, OEM.Localized.LocalizedStrings.TaskResultWarning), task.Result);
                            break;
                        case TaskResult.Error:
                            _pane.UpdateMultiGridCell((int)ServerGridColumn.InstalledPackages, _host.ID, packages, String.Format(OEM.Localized.LocalizedStrings.InstalledPackages, OEM.Localized.LocalizedStrings.TaskResultError), task.Result);
                            break;
                        case TaskResult.TerminatedByUser:
                            _pane.UpdateMultiGridCell((int)ServerGridColumn.InstalledPackages, _host.ID, packages, String.Format(OEM.Localized.LocalizedStrings.InstalledPackages, OEM.Localized.LocalizedStrings.TaskResultTerminatedByUser), task.Result);
                            break;
                        // Unknown and any result value not listed share the same text, so the cell
                        // still changes when the result is not recognised.
                        case TaskResult.Unknown:
                            _pane.UpdateMultiGridCell((int)ServerGridColumn.InstalledPackages, _host.ID, packages, String.Format(OEM.Localized.LocalizedStrings.InstalledPackages, OEM.Localized.LocalizedStrings.TaskResultUnknown), task.Result);
                            break;
                        default:
                            _pane.UpdateMultiGridCell((int)ServerGridColumn.InstalledPackages, _host.ID, packages, String.Format(OEM.Localized.LocalizedStrings.InstalledPackages, OEM.Localized.LocalizedStrings.TaskResultUnknown), task.Result);
                            break;
                    }
                    break;
                // A status value not listed also shows the result Unknown text, so the cell is
                // written even for states this switch does not name.
                default:
                    _pane.UpdateMultiGridCell((int)ServerGridColumn.InstalledPackages, _host.ID, packages, String.Format(OEM.Localized.LocalizedStrings.InstalledPackages, OEM.Localized.LocalizedStrings.TaskResultUnknown), task.Result);
                    break;
            }
        }
    }
}
