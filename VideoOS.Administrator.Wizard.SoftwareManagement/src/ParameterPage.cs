using System.Collections.Generic;
using System.Windows.Forms;
using VideoOS.Administrator.Wizard.SoftwareManagement.DataGridViewCells;
using VideoOS.SoftwareManager.Core.Package;

namespace VideoOS.Administrator.Wizard.SoftwareManagement
{
    /// <summary>
    /// Lists the install parameters of the package to install and the uninstall parameters of the
    /// package to uninstall, and lets their values be changed; a parameter that names a file is
    /// chosen with a file dialog.
    /// </summary>
    public class ParameterPage : UserControl
    {
        private Label infoLabel;
        private DataGridView parametersGrid;
        private DataGridViewTextBoxColumn packageColumn;
        private DataGridViewTextBoxColumn nameColumn;
        private DataGridViewTextBoxColumn valueColumn;

        private RepositoryPackage _installPackage;
        private RepositoryPackage _uninstallPackage;

        public ParameterPage()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ParameterPage));
            this.infoLabel = new System.Windows.Forms.Label();
            this.parametersGrid = new System.Windows.Forms.DataGridView();
            this.packageColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.nameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.valueColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.parametersGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // infoLabel
            // 
            resources.ApplyResources(this.infoLabel, "infoLabel");
            this.infoLabel.Name = "infoLabel";
            // 
            // parametersGrid
            // 
            this.parametersGrid.AllowUserToAddRows = false;
            this.parametersGrid.AllowUserToDeleteRows = false;
            this.parametersGrid.BackgroundColor = System.Drawing.SystemColors.Window;
            this.parametersGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.packageColumn,
            this.nameColumn,
            this.valueColumn});
            resources.ApplyResources(this.parametersGrid, "parametersGrid");
            this.parametersGrid.Name = "parametersGrid";
            this.parametersGrid.RowHeadersVisible = false;
            // 
            // packageColumn
            // 
            resources.ApplyResources(this.packageColumn, "packageColumn");
            this.packageColumn.Name = "packageColumn";
            this.packageColumn.ReadOnly = true;
            // 
            // nameColumn
            // 
            resources.ApplyResources(this.nameColumn, "nameColumn");
            this.nameColumn.Name = "nameColumn";
            this.nameColumn.ReadOnly = true;
            // 
            // valueColumn
            // 
            resources.ApplyResources(this.valueColumn, "valueColumn");
            this.valueColumn.Name = "valueColumn";
            // 
            // ParameterPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.parametersGrid);
            this.Controls.Add(this.infoLabel);
            this.Name = "ParameterPage";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.parametersGrid)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Takes the packages chosen on the setup page; either may be a "don't" entry without a package.
        /// </summary>
        public void SetOptions(RepositoryPackage installPackage, RepositoryPackage uninstallPackage)
        {
            _installPackage = installPackage;
            _uninstallPackage = uninstallPackage;
        }

        /// <summary>
        /// Lists the parameters with their current values.
        /// </summary>
        public void LoadFromConfig(VideoOS.UI.WizardControl.Wizard wizard)
        {
            parametersGrid.Rows.Clear();
            if (_installPackage != null && _installPackage.Package != null)
                AddRows(_installPackage.Package, _installPackage.Package.InstallParameters);
            if (_uninstallPackage != null && _uninstallPackage.Package != null)
                AddRows(_uninstallPackage.Package, _uninstallPackage.Package.UninstallParameters);
        }

        private void AddRows(Package package, List<PackageParameter> parameters)
        {
            foreach (PackageParameter parameter in parameters)
            {
                int index = parametersGrid.Rows.Add(package.DisplayName, parameter.Name, parameter.Value);
                DataGridViewRow row = parametersGrid.Rows[index];
                row.Tag = parameter;
                if (parameter.FileFilter != null)
                    row.Cells[valueColumn.Index] = new FileSelectionCell { FileFilter = parameter.FileFilter, Value = parameter.Value };
            }
        }

        /// <summary>
        /// Gives the parameters the values shown, which install and uninstall then use.
        /// </summary>
        public void SaveToConfig()
        {
            parametersGrid.EndEdit();
            foreach (DataGridViewRow row in parametersGrid.Rows)
                ((PackageParameter)row.Tag).Value = (string)row.Cells[valueColumn.Index].Value ?? "";
        }
    }
}
