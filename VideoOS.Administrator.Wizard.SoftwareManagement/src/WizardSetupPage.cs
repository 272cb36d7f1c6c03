/*
 * Lets the user choose packages to upload, one to install and one to uninstall, whether to delete
 * the uninstalled package, and whether to run in parallel or in sequence. The caller must set
 * HostIDs, RepositoryIDs and SMManager before LoadFromConfig. On its first call, LoadFromConfig
 * disables the package controls, adds placeholder entries and queues StartOperation on the UI
 * thread. StartOperation requests packages from each repository and starts a background thread
 * that polls the manager every 200 ms, then re-enables the controls. UpdateCombobox fills the
 * lists, and the event handlers copy the user's choices into the public properties. Cleanup stops
 * and joins the polling thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using VideoOS.SoftwareManager.Core.Package;
using VideoOS.SoftwareManager.Core.Manager;
using VideoOS.SoftwareManager.Core.Observer;
using VideoOS.Administrator.Wizard.SoftwareManagement.OEM.Localized;
using System.Threading;

namespace VideoOS.Administrator.Wizard.SoftwareManagement
{
    public partial class WizardSetupPage : UserControl
    {
        #region Private fields

        /// <summary>
        /// Set in a finally block, so it becomes true after the first LoadFromConfig even if DoLoad
        /// throws. Data therefore loads once, and Cleanup only touches the thread once this is set.
        /// </summary>
        private bool _isLoaded;

        // The wizard
        private VideoOS.UI.WizardControl.Wizard _wizard = null;

        //thread that waits for running tasks
        private Thread _taskCounterThread;

        //stop thread?
        private volatile bool _taskCounterThreadStop;

        /// <summary>
        /// Lets SetEnableDisableButtonStates re-post itself to the UI thread when the polling
        /// thread calls it.
        /// </summary>
        private delegate void SetEnableDisableButtonStatesDelegate(bool enabled);

        #endregion

        #region Public properties
        //List of selected upload packages
        private List<RepositoryPackage> _selectedUploadPackages;
        public List<RepositoryPackage> SelectedUploadPackages
        {
            get { return _selectedUploadPackages; }
            set { _selectedUploadPackages = value; }
        }

        //selected install package
        private RepositoryPackage _selectedInstallPackage;
        public RepositoryPackage SelectedInstallPackage
        {
            get { return _selectedInstallPackage; }
            set { _selectedInstallPackage = value; }
        }

        //selected uninstall package
        private RepositoryPackage _selectedUninstallPackage;
        public RepositoryPackage SelectedUninstallPackage
        {
            get { return _selectedUninstallPackage; }
            set { _selectedUninstallPackage = value; }
        }

        private bool _deleteUninstallPackage;
        public bool DeleteUninstallPackage
        {
            // Returns false whenever the checkbox is disabled, whatever value was last stored in
            // the field.
            get { return deleteUninstallPackageCheckBox.Enabled && _deleteUninstallPackage; }
            set { _deleteUninstallPackage = value; }
        }

        private bool _parallelSelected;
        public bool ParallelSelected
        {
            get { return _parallelSelected; }
            set { _parallelSelected = value; }
        }

        private Guid[] _repositoryIDs;
        public Guid[] RepositoryIDs
        {
            get { return _repositoryIDs; }
            set { _repositoryIDs = value; }
        }

        private Manager _smManager;
        public Manager SMManager
        {
            get { return _smManager; }
            set { _smManager = value; }
        }

        private Guid[] _hostIDs;
        public Guid[] HostIDs
        {
            get { return _hostIDs; }
            set { _hostIDs = value; }
        }
        #endregion

        public WizardSetupPage()
        {
            InitializeComponent();

            _isLoaded = false;

            _deleteUninstallPackage = false;
            // Defaults to true to match DoLoad checking the parallel radio button.
            _parallelSelected = true;

            _selectedUploadPackages = new List<RepositoryPackage>();
            // Created here but started only in StartOperation. A Thread can be started only once,
            // which fits with LoadFromConfig loading only once.
            _taskCounterThread = new Thread(TaskCounterThreadLoop);
            _taskCounterThreadStop = false;
        }

        #region Started when the page is created
        /// <summary>
        /// Load data the first time the page is shown
        /// </summary>
        public void LoadFromConfig(VideoOS.UI.WizardControl.Wizard wizard)
        {
            _wizard = wizard;

            // Runs on every call, so returning to this page with Back or Next refreshes the Next
            // button. It writes _wizard.NextEnabled, so _wizard must be assigned first.
            SetNextButtonState();
            
            //Do not reload data when clicking on back and next
            if (_isLoaded)
                return;

            try
            {
                // The package controls stay disabled until the polling thread finds no running
                // tasks.
                SetEnableDisableButtonStates(false);
                DoLoad();
            }
            finally
            {
                _isLoaded = true;
            }
        }

        public void DoLoad()
        {
            //Set checkbox and radiobuttons
            deleteUninstallPackageCheckBox.Checked = false;
            deleteUninstallPackageCheckBox.Enabled = false;

            operationModeParallelRadioButton.Checked = true;
            // _hostIDs must not be null. With a single host there is no mode choice, so both
            // radios are disabled and parallel stays checked.
            if (_hostIDs.Length == 1)
            {
                operationModeParallelRadioButton.Enabled = false;
                operationModeSequentialRadioButton.Enabled = false;
            }

            //add a blank package with guid=0 and displayname=Don't uninstall
            RepositoryPackage PackageDontUninstall = new RepositoryPackage(Guid.Empty, null);
            PackageDontUninstall.DisplayName = LocalizedStrings.PackageDontUninstall;
            // The placeholder has Guid.Empty and a null Package. It is the only item so far, so
            // index 0 selects it even though the list is sorted. Selecting it fires the uninstall
            // handler, which sets SelectedUninstallPackage. This must happen before the install
            // placeholder is selected, because the install handler's SetDeletePackageState
            // dereferences SelectedUninstallPackage.
            uninstallPackagesComboBox.Items.Add(PackageDontUninstall);
            uninstallPackagesComboBox.SelectedIndex = 0;

            //add a blank package with guid=0 and displayname=Don't install
            RepositoryPackage PackageDontInstall = new RepositoryPackage(Guid.Empty, null);
            PackageDontInstall.DisplayName = LocalizedStrings.PackageDontInstall;
            installPackagesComboBox.Items.Add(PackageDontInstall);
            installPackagesComboBox.SelectedIndex = 0;

            // Queues StartOperation on the UI message loop, so it runs after LoadFromConfig has
            // returned and set _isLoaded.
            BeginInvoke(new StartOperationDelegate(StartOperation));
        }

        private Cursor _cursor;
        private delegate void StartOperationDelegate();
        private void StartOperation()
        {
            // Saves the normal cursor. UpdateCombobox restores it after each package arrives, so
            // the first arrival restores it even while other repositories are still pending.
            _cursor = Cursor;
            // With an empty array no request is made and the cursor is unchanged, but the polling
            // thread still starts.
            foreach (Guid repositoryID in _repositoryIDs)
            {
                Cursor = Cursors.WaitCursor;
                _smManager.GetPackages(new ObservableRepository(repositoryID, new AsyncGetPackageObserver(this, "GetRepositoryPackages", repositoryID)));
            }
            // Calling Start a second time on the same Thread throws.
            _taskCounterThread.Start();
        }

        
        public void Cleanup()
        {
            if (_isLoaded)
            {
                _taskCounterThreadStop = true;
                // The thread can still be unstarted if Cleanup runs before the queued
                // StartOperation. Join waits for the current poll iteration, which sleeps up to
                // 200 ms, to finish.
                if (_taskCounterThread.ThreadState != ThreadState.Unstarted)
                    _taskCounterThread.Join();
            }
        }

     

        //Update the comboboxes with packages
        private delegate void UpdateComboboxDelegate(Guid repositoryID, Package package);
        public void UpdateCombobox(Guid repositoryID, Package package)
        {
            // When called off the UI thread, the call re-posts itself with the same arguments and
            // returns.
            if (InvokeRequired)
            {
                UpdateComboboxDelegate updateComboboxDelegate = UpdateCombobox;
                BeginInvoke(updateComboboxDelegate, new object[] { repositoryID, package });
                return;
            }

            // Every package goes into the upload list, and also into the uninstall and install
            // lists according to its flags. Each list gets its own RepositoryPackage instance.
            uploadPackagesCheckedListBox.Items.Add(new RepositoryPackage(repositoryID, package));

            if (package.IsUninstallable)
                uninstallPackagesComboBox.Items.Add(new RepositoryPackage(repositoryID, package));

            if (package.IsInstallable)
                installPackagesComboBox.Items.Add(new RepositoryPackage(repositoryID, package));

            Cursor = _cursor;
        }


        //Set state of NextButton
        private void SetNextButtonState()
        {
            // Falls back to a placeholder when nothing is selected, as on the first
            // LoadFromConfig, when both combo boxes are still empty.
            RepositoryPackage uninstallPackage = new RepositoryPackage(Guid.Empty, null);
            if (uninstallPackagesComboBox.SelectedItem is RepositoryPackage)
                uninstallPackage = (RepositoryPackage)uninstallPackagesComboBox.SelectedItem;

            RepositoryPackage installPackage = new RepositoryPackage(Guid.Empty, null);
            if (installPackagesComboBox.SelectedItem is RepositoryPackage)
                installPackage = (RepositoryPackage)installPackagesComboBox.SelectedItem;

            // Next is enabled if any one of these holds: an upload package is checked, a real
            // install package is chosen, or a real uninstall package is chosen. For example, with
            // only an uninstall package chosen, disabled is false and Next is enabled.
            bool disabled = _selectedUploadPackages.Count == 0 &&
                installPackage.Package == null &&
                uninstallPackage.Package == null;

            _wizard.NextEnabled = !disabled;
        }

        private void SetEnableDisableButtonStates(bool enabled)
        {

            // Needed because the polling thread calls this method.
            if (InvokeRequired)
            {
                SetEnableDisableButtonStatesDelegate setEnableDisableButtonStatesDelegate = SetEnableDisableButtonStates;
                BeginInvoke(setEnableDisableButtonStatesDelegate, new object[] { enabled });
                return;
            }


            uploadPackagesCheckedListBox.Enabled = enabled;
            uninstallPackagesComboBox.Enabled = enabled;
            installPackagesComboBox.Enabled = enabled;
        }


        #endregion

        private void uninstallPackagesComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {

            // The selection is updated only when the selected item is a RepositoryPackage;
            // otherwise the previous value is kept.
            if (uninstallPackagesComboBox.SelectedItem is RepositoryPackage)
            {
                RepositoryPackage package = (RepositoryPackage)uninstallPackagesComboBox.SelectedItem;
                SelectedUninstallPackage = package;
            }

            SetNextButtonState();
            SetDeletePackageState();
        }

        private void installPackageComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (installPackagesComboBox.SelectedItem is RepositoryPackage)
            {
                RepositoryPackage package = (RepositoryPackage)installPackagesComboBox.SelectedItem;
                SelectedInstallPackage = package;
            }

            SetNextButtonState();
            SetDeletePackageState();
        }

        private void SetDeletePackageState()
        {
            // Setting SelectedIndex in DoLoad brings us here before an install package is chosen.
            // The placeholder has a null Package, so this branch runs and the install selection is
            // not read.
            if (SelectedUninstallPackage.Package == null)
            {
                deleteUninstallPackageCheckBox.Checked = false;
                deleteUninstallPackageCheckBox.Enabled = false;
            }
            else
            {    
                // Choosing the same package, by Package.Equals, for both install and uninstall
                // clears and disables the delete option.
                if (SelectedInstallPackage.Package != null && SelectedUninstallPackage.Package != null &&
                    SelectedInstallPackage.Package.Equals(SelectedUninstallPackage.Package))
                {
                    deleteUninstallPackageCheckBox.Checked = false;
                    deleteUninstallPackageCheckBox.Enabled = false;
                }
                else
                {
                    // Enabling leaves the checkbox's Checked state as the user last set it.
                    deleteUninstallPackageCheckBox.Enabled = true;
                }
            }
        }


        private void _deleteUninstallPackageCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // The disabling paths in SetDeletePackageState set Checked to false, which also lands
            // here and clears the stored flag.
            _deleteUninstallPackage = deleteUninstallPackageCheckBox.Checked;
        }

        private void parallelRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            _parallelSelected = operationModeParallelRadioButton.Checked;
        }

        private void uploadPackagesCheckedListBox_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // ItemCheck fires before the check state changes, so e.NewValue is used. The index
            // check and the Contains checks keep the list free of out-of-range access and
            // duplicates.
            if (uploadPackagesCheckedListBox.Items.Count > e.Index &&
                uploadPackagesCheckedListBox.Items[e.Index] is RepositoryPackage)
            {
                RepositoryPackage package = (RepositoryPackage)uploadPackagesCheckedListBox.Items[e.Index];
                if (e.NewValue == CheckState.Checked)
                {
                    if (!_selectedUploadPackages.Contains(package))
                        _selectedUploadPackages.Add(package);
                }
                else if (e.NewValue == CheckState.Unchecked)
                {
                    if (_selectedUploadPackages.Contains(package))
                        _selectedUploadPackages.Remove(package);
                }
            }
            // Runs after the list update, so the Next button already reflects the new check state.
            SetNextButtonState();
        }

        //Waits until no tasks are running, then enables the package controls
        private void TaskCounterThreadLoop()
        {
            try
            {
                // The loop ends when a stop is requested or no tasks remain, and either way the
                // controls are then enabled. An exception from the manager ends the thread in the
                // empty catch, and the controls are not enabled.
                while (!_taskCounterThreadStop && _smManager.IsTasksRunning(_repositoryIDs))
                {
                    Thread.Sleep(200);
                }
                SetEnableDisableButtonStates(true);

            }
            catch (Exception)
            {
                
            }
        }
    }
}
