using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using VideoOS.Administrator.PluginInterfaces;
using VideoOS.Common.Controls.GridView;
using VideoOS.SoftwareManager.Core.Observer;
using VideoOS.SoftwareManager.Core.Package;
using VideoOS.SoftwareManager.Core.Repository;

namespace VideoOS.Administrator.SoftwareManagerPlugin.StatusPanes
{
    /// <summary>
    /// Status pane of the library, the repository folder that the packages are taken from. Set makes the path
    /// the configured repository; the package list is read by the Core and filled in by AsyncGetPackageObserver.
    /// Upload copies a package folder (chosen by its descriptor) into the library, Delete removes the checked
    /// packages' folders, Refresh reads the list again.
    /// </summary>
    public class LibraryStatusPane : IStatusPane10
    {
        private LibraryStatusPaneControl _pane;

        string IStatusPane10.Id
        {
            get { return "Library"; }
        }

        void IStatusPane10.PreparePane(IContextIdentifier Context, out Control Panel)
        {
            _pane = new LibraryStatusPaneControl();
            // The observer's updates go to the UI thread through the pane's handle, made before the first listing.
            _pane.CreateControl();

            _pane.HeaderText.Text = Plugin.StatusPaneStrings.GetString("LibraryHeader", Plugin.Culture);
            _pane.PathLabel.Text = Plugin.StatusPaneStrings.GetString("PathLabel", Plugin.Culture);
            _pane.SetButton.Text = Plugin.StatusPaneStrings.GetString("SetButton", Plugin.Culture);
            _pane.PackagesLabel.Text = Plugin.StatusPaneStrings.GetString("SoftwareInLibraryLabel", Plugin.Culture);
            _pane.UploadButton.Text = Plugin.StatusPaneStrings.GetString("UploadButton", Plugin.Culture);
            _pane.DeleteButton.Text = Plugin.StatusPaneStrings.GetString("DeleteButton", Plugin.Culture);
            _pane.RefreshButton.Text = Plugin.StatusPaneStrings.GetString("RefreshButton", Plugin.Culture);

            // Columns: 0 checkbox, 1 package, 2 the package's folder (hidden)
            object[] header =
                {
                    new FixedSizeGridHeader("", 20, false),
                    new FixedSizeGridHeader(Plugin.StatusPaneStrings.GetString("SoftwarePackagesHeader", Plugin.Culture), 600, true),
                    null
                };
            _pane.PackageGrid.SetHeaders(header, true);

            _pane.SetButton.Click += SetButton_Click;
            _pane.UploadButton.Click += UploadButton_Click;
            _pane.DeleteButton.Click += DeleteButton_Click;
            _pane.RefreshButton.Click += RefreshButton_Click;
            Panel = _pane;
        }

        void IStatusPane10.LoadConfigData(IContextIdentifier Context, Control Panel)
        {
            FileShareRepository repository = Plugin.SMConfigurationManager.Repository[Plugin.SMConfigurationManager.RepositoryID] as FileShareRepository;
            _pane.PathTextBox.Text = repository == null ? "" : repository.Location;
            RefreshPackages();
        }

        void IStatusPane10.SaveConfigData(IContextIdentifier Context, Control Panel, CancelEventArgs Cancel)
        {
        }

        void IStatusPane10.ClosePane(IContextIdentifier Context, Control Panel)
        {
            Panel.Dispose();
            _pane = null;
        }

        void IStatusPane10.ConfigDataChanged(IContextIdentifier Context, Control Panel)
        {
            ((IStatusPane10)this).LoadConfigData(Context, Panel);
        }

        /// <summary>
        /// Empties the list and has the Core read the packages of the configured repository.
        /// </summary>
        private void RefreshPackages()
        {
            _pane.PackageGrid.Clear(false);
            Guid repositoryID = Plugin.SMConfigurationManager.RepositoryID;
            if (repositoryID.Equals(Guid.Empty))
            {
                return;
            }
            _pane.Cursor = Cursors.WaitCursor;
            Plugin.SMManager.GetPackages(new ObservableRepository(repositoryID, new AsyncGetPackageObserver(this, "GetPackages")));
        }

        /// <summary>
        /// Adds a package to the list. Called from the Core's worker thread; runs on the UI thread.
        /// </summary>
        public void UpdateGrid(Package package)
        {
            if (_pane != null)
            {
                if (_pane.InvokeRequired)
                {
                    _pane.BeginInvoke(new Action<Package>(UpdateGrid), package);
                    return;
                }
                object[] row =
                    {
                        new GridCell(false, false, false),
                        new GridCell(package.DisplayName, true),
                        new GridCell(package.Location, true)
                    };
                _pane.PackageGrid.AddRow(row);
            }
        }

        /// <summary>
        /// Sorts the list by package.
        /// </summary>
        public void SortGrid()
        {
            if (_pane != null)
            {
                if (_pane.InvokeRequired)
                {
                    _pane.BeginInvoke(new Action(SortGrid));
                    return;
                }
                _pane.PackageGrid.grid.SortRangeRows(1, 1, true, null);
            }
        }

        /// <summary>
        /// Ends the wait cursor of a refresh.
        /// </summary>
        public void ResetCursor()
        {
            if (_pane != null)
            {
                if (_pane.InvokeRequired)
                {
                    _pane.BeginInvoke(new Action(ResetCursor));
                    return;
                }
                _pane.Cursor = Cursors.Default;
            }
        }

        private void SetButton_Click(object sender, EventArgs e)
        {
            Plugin.SMConfigurationManager.ChangeRepository(_pane.PathTextBox.Text.Trim());
            RefreshPackages();
        }

        /// <summary>
        /// Copies the folder of a chosen package descriptor into the library, under the folder's name.
        /// </summary>
        private void UploadButton_Click(object sender, EventArgs e)
        {
            FileShareRepository repository = Plugin.SMConfigurationManager.Repository[Plugin.SMConfigurationManager.RepositoryID] as FileShareRepository;
            if (repository == null)
            {
                ShowError(Plugin.LocalizedStrings.GetString("MsgBoxErrorNoRepository", Plugin.Culture));
                return;
            }
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = Plugin.StatusPaneStrings.GetString("UploadedInstallersFilter", Plugin.Culture);
                dialog.Title = Plugin.StatusPaneStrings.GetString("UploadedInstallersLabel", Plugin.Culture);
                if (dialog.ShowDialog(_pane) != DialogResult.OK)
                {
                    return;
                }
                string source = Path.GetDirectoryName(dialog.FileName);
                try
                {
                    CopyFolder(source, Path.Combine(repository.Location, Path.GetFileName(source)));
                }
                catch (Exception ex)
                {
                    ShowError(ex.Message);
                }
            }
            RefreshPackages();
        }

        private static void CopyFolder(string source, string target)
        {
            Directory.CreateDirectory(target);
            foreach (string file in Directory.GetFiles(source))
            {
                File.Copy(file, Path.Combine(target, Path.GetFileName(file)), true);
            }
            foreach (string folder in Directory.GetDirectories(source))
            {
                CopyFolder(folder, Path.Combine(target, Path.GetFileName(folder)));
            }
        }

        /// <summary>
        /// Deletes the folders of the checked packages from the library.
        /// </summary>
        private void DeleteButton_Click(object sender, EventArgs e)
        {
            for (int i = 1; i < _pane.PackageGrid.grid.RowsCount; i++)
            {
                if (_pane.PackageGrid.grid[i, 0].Value.ToString() == "True")
                {
                    try
                    {
                        Directory.Delete(_pane.PackageGrid.grid[i, 2].Value.ToString(), true);
                    }
                    catch (Exception ex)
                    {
                        ShowError(ex.Message);
                    }
                }
            }
            RefreshPackages();
        }

        private void RefreshButton_Click(object sender, EventArgs e)
        {
            RefreshPackages();
        }

        private static void ShowError(string message)
        {
            Plugin.QuestionDialogServer.ShowQuestionDialog("Error", message, Plugin.LocalizedStrings.GetString("MsgBoxErrorCaption", Plugin.Culture));
        }
    }
}
