/*
 * Builds the read-only text shown before the operations run. SetOptions stores the setup page's
 * choices, and HostIDs and SMManager must be set before LoadFromConfig writes the summary. The
 * summary lists upload lines, then install, then uninstall with its optional delete, then the run
 * mode, a blank line and the server names. _uploadPackages and HostIDs must not be null when it
 * runs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using VideoOS.Administrator.Wizard.SoftwareManagement.OEM.Localized;
using VideoOS.SoftwareManager.Core.Host;
using VideoOS.SoftwareManager.Core.Manager;

namespace VideoOS.Administrator.Wizard.SoftwareManagement
{
    /// <summary>
    /// Lists what the upload page is about to run: the chosen packages and operations, the
    /// operation mode and the servers.
    /// </summary>
    public class PreSummaryPage : UserControl
    {
        /// <summary>
        /// Prefix for every item line, so items sit under the Selection and Host headings.
        /// </summary>
        private const string Indent = "    ";

        private Label infoLabel;
        private TextBox summaryTextBox;

        private List<RepositoryPackage> _uploadPackages;
        private RepositoryPackage _installPackage;
        private RepositoryPackage _uninstallPackage;
        /// <summary>
        /// Only shown when an uninstall package is also chosen.
        /// </summary>
        private bool _deletePackage;
        private bool _parallel;

        public PreSummaryPage()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PreSummaryPage));
            this.infoLabel = new System.Windows.Forms.Label();
            this.summaryTextBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // infoLabel
            // 
            resources.ApplyResources(this.infoLabel, "infoLabel");
            this.infoLabel.Name = "infoLabel";
            // 
            // summaryTextBox
            // 
            resources.ApplyResources(this.summaryTextBox, "summaryTextBox");
            this.summaryTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.summaryTextBox.Multiline = true;
            this.summaryTextBox.Name = "summaryTextBox";
            this.summaryTextBox.ReadOnly = true;
            this.summaryTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            // 
            // PreSummaryPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.summaryTextBox);
            this.Controls.Add(this.infoLabel);
            this.Name = "PreSummaryPage";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The servers the operations run on.
        /// </summary>
        public Guid[] HostIDs { get; set; }

        /// <summary>
        /// The reference to the Software Manager Backend, for the servers' names.
        /// </summary>
        public Manager SMManager { get; set; }

        /// <summary>
        /// Takes the choices of the setup page.
        /// </summary>
        public void SetOptions(List<RepositoryPackage> uploadPackages, RepositoryPackage installPackage, RepositoryPackage uninstallPackage, bool deletePackage, bool parallel)
        {
            _uploadPackages = uploadPackages;
            _installPackage = installPackage;
            _uninstallPackage = uninstallPackage;
            _deletePackage = deletePackage;
            _parallel = parallel;
        }

        /// <summary>
        /// Writes the summary, in the order the upload page runs the operations.
        /// </summary>
        public void LoadFromConfig(VideoOS.UI.WizardControl.Wizard wizard)
        {
            // The list is rebuilt on every call, so returning with Back and Next shows the current
            // choices.
            List<string> lines = new List<string>();
            lines.Add(LocalizedStrings.PreSummarySelection);
            foreach (RepositoryPackage package in _uploadPackages)
                lines.Add(Indent + string.Format(LocalizedStrings.PreSummaryUpload, package));
            // The "don't" entries of the setup page carry no package.
            if (_installPackage != null && _installPackage.Package != null)
                lines.Add(Indent + string.Format(LocalizedStrings.PreSummaryInstall, _installPackage));
            // The delete line is nested here because the upload page only queues the delete after
            // an uninstall.
            if (_uninstallPackage != null && _uninstallPackage.Package != null)
            {
                lines.Add(Indent + string.Format(LocalizedStrings.PreSummaryUninstall, _uninstallPackage));
                if (_deletePackage)
                    lines.Add(Indent + LocalizedStrings.PreSummaryDeletePackage);
            }
            // The mode line is always written, even when no operation was chosen.
            lines.Add(Indent + (_parallel ? LocalizedStrings.PreSummaryParallel : LocalizedStrings.PreSummarySequential));
            lines.Add("");
            lines.Add(LocalizedStrings.PreSummaryHost);
            foreach (Guid hostID in HostIDs)
            {
                // A server the manager no longer knows gets no line, as the upload page also skips
                // it.
                Host host = SMManager.GetHost(hostID);
                if (host != null)
                    lines.Add(Indent + host.Info.HostName);
            }
            // Setting Lines replaces the whole text of the box.
            summaryTextBox.Lines = lines.ToArray();
        }
    }
}
