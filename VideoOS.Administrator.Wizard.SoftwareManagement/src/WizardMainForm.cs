/*
 * Runs a seven-page wizard over one software manager and a fixed set of host IDs. Each page's show
 * and close events are wired to handlers that pass the setup page's current selections forward to
 * later pages. The EULA and parameter pages step over themselves by calling Next or Back when the
 * chosen packages don't need them. The post-summary page reads its task results from the upload
 * page. When the user cancels past the start page, the closing handler asks for confirmation,
 * stops host and repository tasks, and shows a wait form before the close goes on. After the form
 * closes, the closed handler cleans up the setup and upload pages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using VideoOS.SoftwareManager.Core;
using VideoOS.SoftwareManager.Core.Manager;
using VideoOS.SoftwareManager.Core.Package;
using VideoOS.SoftwareManager.Core.Task;
using Administrator.SoftwareManagerApplication.Util;

namespace VideoOS.Administrator.Wizard.SoftwareManagement
{
    /// <summary>
    /// Wizard dialog that runs software upload, install and uninstall tasks on the given hosts and
    /// stops those tasks when the user cancels part way.
    /// </summary>
    public class WizardMainForm : Form
    {
        private System.ComponentModel.IContainer components;
        private VideoOS.UI.WizardControl.Wizard SoftwareManagementWizard;
        private VideoOS.UI.WizardControl.WizardPage SoftwareManagementStartPage;
        private VideoOS.UI.WizardControl.WizardLeftBanner SoftwareManagementBanner;
        private System.Windows.Forms.Label StartPageText;
        private VideoOS.UI.WizardControl.WizardPage WizardSetupPage;
        private VideoOS.UI.WizardControl.WizardHeader WizardSetupHeader;
        /// <summary>
        /// Holds the user's package choices and options. The parameter, EULA, pre-summary and
        /// upload handlers read them each time their page is entered forward.
        /// </summary>
        private WizardSetupPage WizardSetup;
        private VideoOS.UI.WizardControl.WizardPage PreSummaryPage;
        private VideoOS.UI.WizardControl.WizardHeader PreSummaryHeader;
        private PreSummaryPage PreSummary;
        private VideoOS.UI.WizardControl.WizardPage EULAPage;
        private VideoOS.UI.WizardControl.WizardHeader EULAHeader;
        private EULAPage EULA;
        private VideoOS.UI.WizardControl.WizardPage ParameterPage;
        private VideoOS.UI.WizardControl.WizardHeader ParameterHeader;
        private ParameterPage Parameter;
        private VideoOS.UI.WizardControl.WizardPage UploadPage;
        private VideoOS.UI.WizardControl.WizardHeader UploadHeader;
        /// <summary>
        /// Runs the selected work. Its CompletedTasks and TaskResultCorrections are what the
        /// post-summary page shows.
        /// </summary>
        private UploadPage Upload;
        private VideoOS.UI.WizardControl.WizardPage PostSummaryPage;
        private VideoOS.UI.WizardControl.WizardHeader PostSummaryHeader;
        private PostSummaryPage PostSummary;
        /// <summary>
        /// The same array is given to the setup, pre-summary and upload pages. The closing handler
        /// uses it to check, stop and wait on host tasks.
        /// </summary>
        private System.Guid[] _hostIDs;
        /// <summary>
        /// A snapshot of the manager's repositories taken in the constructor. It is stopped and
        /// waited on only when a cancel is confirmed.
        /// </summary>
        private System.Guid[] _repositoryIDs;
        /// <summary>
        /// Whether its host tasks are running decides which exit prompt the closing handler shows.
        /// </summary>
        private VideoOS.SoftwareManager.Core.Manager.Manager _smManager;

        /// <summary>
        /// The designer container is disposed only on an explicit dispose, not from a finalizer.
        /// The base form then releases its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Pages.AddRange sets the page order (Start, Setup, EULA, Parameter, PreSummary, Upload,
        /// PostSummary); the skip handlers below call Next and Back on the assumption that EULA and
        /// Parameter sit between Setup and PreSummary.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizardMainForm));
            this.SoftwareManagementWizard = new VideoOS.UI.WizardControl.Wizard();
            this.WizardSetupPage = new VideoOS.UI.WizardControl.WizardPage();
            this.WizardSetup = new WizardSetupPage();
            this.WizardSetupHeader = new VideoOS.UI.WizardControl.WizardHeader();
            this.SoftwareManagementStartPage = new VideoOS.UI.WizardControl.WizardPage();
            this.StartPageText = new System.Windows.Forms.Label();
            this.SoftwareManagementBanner = new VideoOS.UI.WizardControl.WizardLeftBanner();
            this.EULAPage = new VideoOS.UI.WizardControl.WizardPage();
            this.EULA = new VideoOS.Administrator.Wizard.SoftwareManagement.EULAPage();
            this.EULAHeader = new VideoOS.UI.WizardControl.WizardHeader();
            this.ParameterPage = new VideoOS.UI.WizardControl.WizardPage();
            this.Parameter = new VideoOS.Administrator.Wizard.SoftwareManagement.ParameterPage();
            this.ParameterHeader = new VideoOS.UI.WizardControl.WizardHeader();
            this.PreSummaryPage = new VideoOS.UI.WizardControl.WizardPage();
            this.PreSummary = new VideoOS.Administrator.Wizard.SoftwareManagement.PreSummaryPage();
            this.PreSummaryHeader = new VideoOS.UI.WizardControl.WizardHeader();
            this.UploadPage = new VideoOS.UI.WizardControl.WizardPage();
            this.Upload = new VideoOS.Administrator.Wizard.SoftwareManagement.UploadPage();
            this.UploadHeader = new VideoOS.UI.WizardControl.WizardHeader();
            this.PostSummaryPage = new VideoOS.UI.WizardControl.WizardPage();
            this.PostSummary = new VideoOS.Administrator.Wizard.SoftwareManagement.PostSummaryPage();
            this.PostSummaryHeader = new VideoOS.UI.WizardControl.WizardHeader();
            this.SoftwareManagementWizard.SuspendLayout();
            this.WizardSetupPage.SuspendLayout();
            this.SoftwareManagementStartPage.SuspendLayout();
            this.EULAPage.SuspendLayout();
            this.ParameterPage.SuspendLayout();
            this.PreSummaryPage.SuspendLayout();
            this.UploadPage.SuspendLayout();
            this.PostSummaryPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // SoftwareManagementWizard
            // 
            this.SoftwareManagementWizard.AutoBackPathEnabled = false;
            this.SoftwareManagementWizard.Controls.Add(this.SoftwareManagementStartPage);
            this.SoftwareManagementWizard.Controls.Add(this.PostSummaryPage);
            this.SoftwareManagementWizard.Controls.Add(this.UploadPage);
            this.SoftwareManagementWizard.Controls.Add(this.PreSummaryPage);
            this.SoftwareManagementWizard.Controls.Add(this.ParameterPage);
            this.SoftwareManagementWizard.Controls.Add(this.EULAPage);
            this.SoftwareManagementWizard.Controls.Add(this.WizardSetupPage);
            resources.ApplyResources(this.SoftwareManagementWizard, "SoftwareManagementWizard");
            this.SoftwareManagementWizard.HelpButtonEventHandler = null;
            this.SoftwareManagementWizard.Name = "SoftwareManagementWizard";
            this.SoftwareManagementWizard.Pages.AddRange(new VideoOS.UI.WizardControl.WizardPage[] {
            this.SoftwareManagementStartPage,
            this.WizardSetupPage,
            this.EULAPage,
            this.ParameterPage,
            this.PreSummaryPage,
            this.UploadPage,
            this.PostSummaryPage});
            // 
            // WizardSetupPage
            // 
            this.WizardSetupPage.Controls.Add(this.WizardSetup);
            this.WizardSetupPage.Controls.Add(this.WizardSetupHeader);
            resources.ApplyResources(this.WizardSetupPage, "WizardSetupPage");
            this.WizardSetupPage.FinishPage = false;
            this.WizardSetupPage.Name = "WizardSetupPage";
            this.WizardSetupPage.CloseFromNext += new VideoOS.UI.WizardControl.PageEventHandler(this.WizardSetupPage_CloseFromNext);
            this.WizardSetupPage.CloseFromBack += new VideoOS.UI.WizardControl.PageEventHandler(this.WizardSetupPage_CloseFromBack);
            this.WizardSetupPage.ShowFromBack += new EventHandler(this.WizardSetupPage_ShowFromBack);
            this.WizardSetupPage.ShowFromNext += new EventHandler(this.WizardSetupPage_ShowFromNext);
            // 
            // WizardSetup
            // 
            this.WizardSetup.DeleteUninstallPackage = false;
            resources.ApplyResources(this.WizardSetup, "WizardSetup");
            this.WizardSetup.Name = "WizardSetup";
            this.WizardSetup.ParallelSelected = true;
            this.WizardSetup.RepositoryIDs = null;
            this.WizardSetup.SelectedInstallPackage = null;
            this.WizardSetup.SelectedUninstallPackage = null;
            this.WizardSetup.SMManager = null;
            // 
            // WizardSetupHeader
            // 
            resources.ApplyResources(this.WizardSetupHeader, "WizardSetupHeader");
            this.WizardSetupHeader.Image = ((System.Drawing.Image)(resources.GetObject("WizardSetupHeader.Image")));
            this.WizardSetupHeader.Name = "WizardSetupHeader";
            this.WizardSetupHeader.TabStop = false;
            this.WizardSetupHeader.Title = "";
            this.WizardSetupHeader.TitleVisible = false;
            // 
            // SoftwareManagementStartPage
            // 
            this.SoftwareManagementStartPage.BackColor = System.Drawing.SystemColors.Control;
            this.SoftwareManagementStartPage.Controls.Add(this.StartPageText);
            this.SoftwareManagementStartPage.Controls.Add(this.SoftwareManagementBanner);
            resources.ApplyResources(this.SoftwareManagementStartPage, "SoftwareManagementStartPage");
            this.SoftwareManagementStartPage.FinishPage = false;
            this.SoftwareManagementStartPage.Name = "SoftwareManagementStartPage";
            // 
            // StartPageText
            // 
            this.StartPageText.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.StartPageText, "StartPageText");
            this.StartPageText.Name = "StartPageText";
            // 
            // SoftwareManagementBanner
            // 
            this.SoftwareManagementBanner.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.SoftwareManagementBanner, "SoftwareManagementBanner");
            this.SoftwareManagementBanner.Image = ((System.Drawing.Image)(resources.GetObject("SoftwareManagementBanner.Image")));
            this.SoftwareManagementBanner.Name = "SoftwareManagementBanner";
            // 
            // EULAPage
            // 
            this.EULAPage.Controls.Add(this.EULA);
            this.EULAPage.Controls.Add(this.EULAHeader);
            resources.ApplyResources(this.EULAPage, "EULAPage");
            this.EULAPage.FinishPage = false;
            this.EULAPage.Name = "EULAPage";
            this.EULAPage.CloseFromNext += new VideoOS.UI.WizardControl.PageEventHandler(this.EULAPage_CloseFromNext);
            this.EULAPage.CloseFromBack += new VideoOS.UI.WizardControl.PageEventHandler(this.EULAPage_CloseFromBack);
            this.EULAPage.ShowFromBack += new EventHandler(this.EULAPage_ShowFromBack);
            this.EULAPage.ShowFromNext += new EventHandler(this.EULAPage_ShowFromNext);
            // 
            // EULA
            // 
            resources.ApplyResources(this.EULA, "EULA");
            this.EULA.Name = "EULA";
            // 
            // EULAHeader
            // 
            resources.ApplyResources(this.EULAHeader, "EULAHeader");
            this.EULAHeader.Image = ((System.Drawing.Image)(resources.GetObject("EULAHeader.Image")));
            this.EULAHeader.Name = "EULAHeader";
            this.EULAHeader.TabStop = false;
            this.EULAHeader.Title = "";
            this.EULAHeader.TitleVisible = false;
            // 
            // ParameterPage
            // 
            this.ParameterPage.Controls.Add(this.Parameter);
            this.ParameterPage.Controls.Add(this.ParameterHeader);
            resources.ApplyResources(this.ParameterPage, "ParameterPage");
            this.ParameterPage.FinishPage = false;
            this.ParameterPage.Name = "ParameterPage";
            this.ParameterPage.CloseFromNext += new VideoOS.UI.WizardControl.PageEventHandler(this.ParameterPage_CloseFromNext);
            this.ParameterPage.CloseFromBack += new VideoOS.UI.WizardControl.PageEventHandler(this.ParameterPage_CloseFromBack);
            this.ParameterPage.ShowFromBack += new EventHandler(this.ParameterPage_ShowFromBack);
            this.ParameterPage.ShowFromNext += new EventHandler(this.ParameterPage_ShowFromNext);
            // 
            // Parameter
            // 
            resources.ApplyResources(this.Parameter, "Parameter");
            this.Parameter.Name = "Parameter";
            // 
            // ParameterHeader
            // 
            resources.ApplyResources(this.ParameterHeader, "ParameterHeader");
            this.ParameterHeader.Image = ((System.Drawing.Image)(resources.GetObject("ParameterHeader.Image")));
            this.ParameterHeader.Name = "ParameterHeader";
            this.ParameterHeader.TabStop = false;
            this.ParameterHeader.Title = "";
            this.ParameterHeader.TitleVisible = false;
            // 
            // PreSummaryPage
            // 
            this.PreSummaryPage.Controls.Add(this.PreSummary);
            this.PreSummaryPage.Controls.Add(this.PreSummaryHeader);
            resources.ApplyResources(this.PreSummaryPage, "PreSummaryPage");
            this.PreSummaryPage.FinishPage = false;
            this.PreSummaryPage.Name = "PreSummaryPage";
            this.PreSummaryPage.CloseFromNext += new VideoOS.UI.WizardControl.PageEventHandler(this.PreSummaryPage_CloseFromNext);
            this.PreSummaryPage.CloseFromBack += new VideoOS.UI.WizardControl.PageEventHandler(this.PreSummaryPage_CloseFromBack);
            this.PreSummaryPage.ShowFromBack += new EventHandler(this.PreSummaryPage_ShowFromBack);
            this.PreSummaryPage.ShowFromNext += new EventHandler(this.PreSummaryPage_ShowFromNext);
            // 
            // PreSummary
            // 
            this.PreSummary.HostIDs = null;
            resources.ApplyResources(this.PreSummary, "PreSummary");
            this.PreSummary.Name = "PreSummary";
            this.PreSummary.SMManager = null;
            // 
            // PreSummaryHeader
            // 
            resources.ApplyResources(this.PreSummaryHeader, "PreSummaryHeader");
            this.PreSummaryHeader.Image = ((System.Drawing.Image)(resources.GetObject("PreSummaryHeader.Image")));
            this.PreSummaryHeader.Name = "PreSummaryHeader";
            this.PreSummaryHeader.TabStop = false;
            this.PreSummaryHeader.Title = "";
            this.PreSummaryHeader.TitleVisible = false;
            // 
            // UploadPage
            // 
            this.UploadPage.Controls.Add(this.Upload);
            this.UploadPage.Controls.Add(this.UploadHeader);
            resources.ApplyResources(this.UploadPage, "UploadPage");
            this.UploadPage.FinishPage = false;
            this.UploadPage.Name = "UploadPage";
            this.UploadPage.CloseFromNext += new VideoOS.UI.WizardControl.PageEventHandler(this.UploadPage_CloseFromNext);
            this.UploadPage.CloseFromBack += new VideoOS.UI.WizardControl.PageEventHandler(this.UploadPage_CloseFromBack);
            this.UploadPage.ShowFromBack += new EventHandler(this.UploadPage_ShowFromBack);
            this.UploadPage.ShowFromNext += new EventHandler(this.UploadPage_ShowFromNext);
            // 
            // Upload
            // 
            this.Upload.HostIDs = null;
            resources.ApplyResources(this.Upload, "Upload");
            this.Upload.Name = "Upload";
            this.Upload.SMManager = null;
            // 
            // UploadHeader
            // 
            resources.ApplyResources(this.UploadHeader, "UploadHeader");
            this.UploadHeader.Image = ((System.Drawing.Image)(resources.GetObject("UploadHeader.Image")));
            this.UploadHeader.Name = "UploadHeader";
            this.UploadHeader.TabStop = false;
            this.UploadHeader.Title = "";
            this.UploadHeader.TitleVisible = false;
            // 
            // PostSummaryPage
            // 
            this.PostSummaryPage.Controls.Add(this.PostSummary);
            this.PostSummaryPage.Controls.Add(this.PostSummaryHeader);
            resources.ApplyResources(this.PostSummaryPage, "PostSummaryPage");
            this.PostSummaryPage.FinishPage = true;
            this.PostSummaryPage.Name = "PostSummaryPage";
            this.PostSummaryPage.CloseFromNext += new VideoOS.UI.WizardControl.PageEventHandler(this.PostSummaryPage_CloseFromNext);
            this.PostSummaryPage.CloseFromBack += new VideoOS.UI.WizardControl.PageEventHandler(this.PostSummaryPage_CloseFromBack);
            this.PostSummaryPage.ShowFromBack += new EventHandler(this.PostSummaryPage_ShowFromBack);
            this.PostSummaryPage.ShowFromNext += new EventHandler(this.PostSummaryPage_ShowFromNext);
            // 
            // PostSummary
            // 
            resources.ApplyResources(this.PostSummary, "PostSummary");
            this.PostSummary.Name = "PostSummary";
            this.PostSummary.SMManager = null;
            this.PostSummary.TabStop = false;
            // 
            // PostSummaryHeader
            // 
            resources.ApplyResources(this.PostSummaryHeader, "PostSummaryHeader");
            this.PostSummaryHeader.Image = ((System.Drawing.Image)(resources.GetObject("PostSummaryHeader.Image")));
            this.PostSummaryHeader.Name = "PostSummaryHeader";
            this.PostSummaryHeader.TabStop = false;
            this.PostSummaryHeader.Title = "";
            this.PostSummaryHeader.TitleVisible = false;
            // 
            // WizardMainForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.SoftwareManagementWizard);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WizardMainForm";
            this.ShowInTaskbar = false;
            this.FormClosed += new FormClosedEventHandler(this.WizardMainForm_FormClosed);
            this.FormClosing += new FormClosingEventHandler(this.WizardMainForm_FormClosing);
            this.HelpRequested += new HelpEventHandler(this.WizardMainForm_HelpRequested);
            this.SoftwareManagementWizard.ResumeLayout(false);
            this.WizardSetupPage.ResumeLayout(false);
            this.SoftwareManagementStartPage.ResumeLayout(false);
            this.EULAPage.ResumeLayout(false);
            this.ParameterPage.ResumeLayout(false);
            this.PreSummaryPage.ResumeLayout(false);
            this.UploadPage.ResumeLayout(false);
            this.PostSummaryPage.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// smManager.Repositories is enumerated at once, so a null manager throws here before any
        /// page is set up.
        /// </summary>
        public WizardMainForm(System.Guid[] hostIDs, VideoOS.SoftwareManager.Core.Manager.Manager smManager)
        {
            // Must run first, because it creates the pages, headers and page controls that the
            // rest of the constructor configures.
            InitializeComponent();

            _hostIDs = hostIDs;
            // Repository IDs are collected once, here, so repositories added to the manager later
            // are not stopped or waited on when the dialog closes.
            List<System.Guid> repositoryIDs = new List<System.Guid>();
            foreach(VideoOS.SoftwareManager.Core.Repository.Repository repository in smManager.Repositories)
            {
                repositoryIDs.Add(repository.ID);
            }
            _repositoryIDs = repositoryIDs.ToArray();
            _smManager = smManager;

            WizardSetupHeader.SetImages(Plugin.BitmapResources.ImageDialogFiller, Plugin.BitmapResources.ImageDialogFiller, Plugin.BitmapResources.ImageDialogLogo);
            // The setup page gets the snapshot array, not the manager's live Repositories
            // collection.
            WizardSetup.RepositoryIDs = _repositoryIDs;
            // The setup, pre-summary and upload pages all receive the same hostIDs array as the
            // closing handler.
            WizardSetup.HostIDs = hostIDs;
            // The setup page holds the same manager instance that the closing handler later
            // queries and stops.
            WizardSetup.SMManager = smManager;

            ParameterHeader.SetImages(Plugin.BitmapResources.ImageDialogFiller, Plugin.BitmapResources.ImageDialogFiller, Plugin.BitmapResources.ImageDialogLogo);

            PreSummaryHeader.SetImages(Plugin.BitmapResources.ImageDialogFiller, Plugin.BitmapResources.ImageDialogFiller, Plugin.BitmapResources.ImageDialogLogo);
            PreSummary.HostIDs = hostIDs;
            PreSummary.SMManager = smManager;

            EULAHeader.SetImages(Plugin.BitmapResources.ImageDialogFiller, Plugin.BitmapResources.ImageDialogFiller, Plugin.BitmapResources.ImageDialogLogo);
            UploadHeader.SetImages(Plugin.BitmapResources.ImageDialogFiller, Plugin.BitmapResources.ImageDialogFiller, Plugin.BitmapResources.ImageDialogLogo);
            Upload.HostIDs = hostIDs;
            Upload.SMManager = smManager;

            PostSummaryHeader.SetImages(Plugin.BitmapResources.ImageDialogFiller, Plugin.BitmapResources.ImageDialogFiller, Plugin.BitmapResources.ImageDialogLogo);
            // This page gets the manager but no host IDs. Its task data arrives from the upload
            // page when it is shown.
            PostSummary.SMManager = smManager;

            SoftwareManagementBanner.SetLeftImages(Plugin.BitmapResources.ImageBannerTop, 
                                                   Plugin.BitmapResources.ImageBannerCenter, 
                                                   Plugin.BitmapResources.ImageBannerBottom);

            // The designer left this handler null, so the wizard's help button reaches
            // btnHelp_Click only through this line.
            SoftwareManagementWizard.HelpButtonEventHandler += btnHelp_Click;
        }

        #region "Page Events"

        /// <summary>
        /// Empty. Later pages read the setup selections in their own show handlers, so nothing is
        /// pushed on close.
        /// </summary>
        private void WizardSetupPage_CloseFromNext(object sender, VideoOS.UI.WizardControl.PageEventArgs e)
        {
        }

        private void WizardSetupPage_CloseFromBack(object sender, VideoOS.UI.WizardControl.PageEventArgs e)
        {
        }

        /// <summary>
        /// Setup reloads from config on each forward entry, which comes from the start page.
        /// Returning to it with Back keeps its state, since ShowFromBack does nothing.
        /// </summary>
        private void WizardSetupPage_ShowFromNext(object sender, EventArgs e)
        {
            WizardSetup.LoadFromConfig(SoftwareManagementWizard);
        }

        private void WizardSetupPage_ShowFromBack(object sender, EventArgs e)
        {
        }

        private void ParameterPage_CloseFromNext(object sender, VideoOS.UI.WizardControl.PageEventArgs e)
        {
            // Parameters are saved only when leaving forward.
            Parameter.SaveToConfig();
        }

        private void ParameterPage_CloseFromBack(object sender, VideoOS.UI.WizardControl.PageEventArgs e)
        {
        }

        private void ParameterPage_ShowFromNext(object sender, EventArgs e)
        {
            // The page is shown only if the selected install package has install parameters or the
            // selected uninstall package has uninstall parameters; otherwise it skips straight on
            // to the next page.
            if ((WizardSetup.SelectedInstallPackage != null && 
                 WizardSetup.SelectedInstallPackage.Package != null && 
                 WizardSetup.SelectedInstallPackage.Package.InstallParameters.Count() > 0) ||
                (WizardSetup.SelectedUninstallPackage != null && 
                 WizardSetup.SelectedUninstallPackage.Package != null &&
                 WizardSetup.SelectedUninstallPackage.Package.UninstallParameters.Count() > 0))
            {
                // Options are set from the current selections on every forward entry, because they
                // can change whenever the setup page is revisited. The config is loaded after
                // them.
                Parameter.SetOptions(WizardSetup.SelectedInstallPackage, WizardSetup.SelectedUninstallPackage);
                Parameter.LoadFromConfig(SoftwareManagementWizard);
            }
            else
            {
                // Next from inside this show handler lands on PreSummary, whose own ShowFromNext
                // then fills the summary. Example: with no install and no uninstall package, EULA
                // passes to Parameter and Parameter passes to PreSummary, in one click.
                SoftwareManagementWizard.Next();
            }            
        }

        private void ParameterPage_ShowFromBack(object sender, EventArgs e)
        {
            // Mirrors the forward check so that going back also passes over the page when neither
            // package has parameters; it stays when either one has them.
            if (WizardSetup.SelectedInstallPackage == null ||
                 WizardSetup.SelectedInstallPackage.Package == null ||
                 WizardSetup.SelectedInstallPackage.Package.InstallParameters.Count() <= 0)
            {
                if (WizardSetup.SelectedUninstallPackage != null &&
                 WizardSetup.SelectedUninstallPackage.Package != null &&
                 WizardSetup.SelectedUninstallPackage.Package.UninstallParameters.Count() > 0)
                {
                }
                else
                {
                    // Back lands on EULA. EULA's ShowFromBack passes on to Setup again when no
                    // install package is chosen, so one Back from PreSummary can end on Setup.
                    SoftwareManagementWizard.Back();
                }
            }
        }

        private void PreSummaryPage_CloseFromNext(object sender, VideoOS.UI.WizardControl.PageEventArgs e)
        {
        }
        private void PreSummaryPage_CloseFromBack(object sender, VideoOS.UI.WizardControl.PageEventArgs e)
        {
        }
        private void PreSummaryPage_ShowFromNext(object sender, EventArgs e)
        {
            // The summary is refilled from the setup page on each forward entry, so it matches the
            // latest choices. Coming back from Upload leaves it as it was.
            PreSummary.SetOptions(WizardSetup.SelectedUploadPackages, WizardSetup.SelectedInstallPackage, WizardSetup.SelectedUninstallPackage, WizardSetup.DeleteUninstallPackage, WizardSetup.ParallelSelected);
            // Runs after SetOptions, so the loaded view reflects the options just passed in.
            PreSummary.LoadFromConfig(SoftwareManagementWizard);
        }
        private void PreSummaryPage_ShowFromBack(object sender, EventArgs e)
        {
        }

        private void EULAPage_CloseFromNext(object sender, VideoOS.UI.WizardControl.PageEventArgs e)
        {
        }

        private void EULAPage_CloseFromBack(object sender, VideoOS.UI.WizardControl.PageEventArgs e)
        {
        }

        private void EULAPage_ShowFromNext(object sender, EventArgs e)
        {
            // The licence page applies only to an install package; with none selected the page is
            // skipped.
            if (WizardSetup.SelectedInstallPackage != null &&
                 WizardSetup.SelectedInstallPackage.Package != null)
            {
                // Shown only when an install package with a Package is selected. An uninstall-only
                // run never shows the licence.
                EULA.LoadFromConfig(SoftwareManagementWizard);
            }
            else
            {
                // Next here lands on Parameter, which makes its own check and may pass on again to
                // PreSummary.
                SoftwareManagementWizard.Next();
            }
        }

        private void EULAPage_ShowFromBack(object sender, EventArgs e)
        {
            // Same condition as the forward check, so Back passes over the page in step with Next.
            if (WizardSetup.SelectedInstallPackage == null ||
                 WizardSetup.SelectedInstallPackage.Package == null)
            {
                // Back here lands on Setup, the page before EULA in the page order.
                SoftwareManagementWizard.Back();
            }
        }

        private void UploadPage_CloseFromNext(object sender, VideoOS.UI.WizardControl.PageEventArgs e)
        {
        }
        private void UploadPage_CloseFromBack(object sender, VideoOS.UI.WizardControl.PageEventArgs e)
        {
        }
        private void UploadPage_ShowFromNext(object sender, EventArgs e)
        {
            // The same five setup values as the pre-summary page are passed again on entry. A Back
            // to Setup and forward again therefore gives the upload page the new choices.
            Upload.SetOptions(WizardSetup.SelectedUploadPackages, WizardSetup.SelectedInstallPackage, WizardSetup.SelectedUninstallPackage, WizardSetup.DeleteUninstallPackage, WizardSetup.ParallelSelected);
            Upload.LoadFromConfig(SoftwareManagementWizard);
        }
        private void UploadPage_ShowFromBack(object sender, EventArgs e)
        {
        }
        private void PostSummaryPage_CloseFromNext(object sender, VideoOS.UI.WizardControl.PageEventArgs e)
        {
        }
        private void PostSummaryPage_CloseFromBack(object sender, VideoOS.UI.WizardControl.PageEventArgs e)
        {
        }
        private void PostSummaryPage_ShowFromNext(object sender, EventArgs e)
        {
            // Reads results from the upload page, so this page must stay after it in the page
            // order.
            PostSummary.SetOptions(Upload.CompletedTasks, Upload.TaskResultCorrections);
            // Runs after SetOptions, so the page loads with the upload page's current results.
            PostSummary.LoadFromConfig(SoftwareManagementWizard);
        }
        private void PostSummaryPage_ShowFromBack(object sender, EventArgs e)
        {
        }

        #endregion

        #region "Form Events"

        /// <summary>
        /// Decides whether a user-initiated close may go ahead. Setting e.Cancel to true keeps the
        /// dialog open on its current page.
        /// </summary>
        private void WizardMainForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // Closes started by code or by the system skip the prompt and stop no tasks.
            if(e.CloseReason != CloseReason.UserClosing)
                return;

            // Only a cancelled close prompts; any other DialogResult closes without asking.
            if(DialogResult == DialogResult.Cancel)
            {
                // The close is allowed by default here; only a No answer below sets it back to
                // true.
                e.Cancel = false;
                // On the start page nothing has run yet, so the dialog closes without a question.
                if(SoftwareManagementWizard.Page != SoftwareManagementStartPage)
                {
                    // We can exit the dialog. Ask the user if he really wants this.
                    if(_smManager.IsTasksRunning(_hostIDs))
                    {
                        // The prompt is a localized resource read in the plugin's culture. This
                        // variant warns that running tasks will be cancelled.
                        string question = VideoOS.Administrator.Wizard.SoftwareManagement.Plugin.LocalizedStrings.GetString("MsgBoxQuestionExitPromptWithCancel", VideoOS.Administrator.Wizard.SoftwareManagement.Plugin.Culture);
                        // The returned string is compared with "Yes" exactly, so any other value,
                        // or a closed dialog, counts as No.
                        string btn = VideoOS.Administrator.Wizard.SoftwareManagement.Plugin.QuestionDialogServer.ShowQuestionDialog("YesNo", question, this.Text);
                        // Any answer other than "Yes" keeps the dialog open.
                        if(btn.Equals("Yes"))
                        {
                            // Host tasks are stopped at the Cancel level and repository tasks are
                            // stopped as well, before waiting, so FormClosed's Cleanup runs after
                            // they have ended.
                            _smManager.StopHostTasks(_hostIDs, StopLevels.Cancel);
                            _smManager.StopRepositoryTasks(_repositoryIDs);
                            // Hosts first, then repositories: with 2 hosts and 3 repositories the
                            // array holds 5 IDs, hosts at 0 and 1, repositories at 2 to 4.
                            System.Guid[] ids = new Guid[_hostIDs.Length + _repositoryIDs.Length];
                            // Host IDs are copied to the start of the combined array.
                            Array.Copy(_hostIDs, 0, ids, 0, _hostIDs.Length);
                            // Repository IDs start at offset _hostIDs.Length, right after the
                            // hosts.
                            Array.Copy(_repositoryIDs, 0, ids, _hostIDs.Length, _repositoryIDs.Length);
                            // Runs inside FormClosing, so the form stays up until the wait form
                            // returns and only then closes.
                            WaitForAllTasksToFinish(ids);
                        }
                        else
                        {
                            // The dialog stays open and its host tasks keep running, since nothing
                            // was stopped before the question.
                            e.Cancel = true;
                        }
                    }
                    else
                    {
                        // Only host tasks are checked above, so repository tasks may still be
                        // running here; they alone are stopped and waited on.
                        string question = VideoOS.Administrator.Wizard.SoftwareManagement.Plugin.LocalizedStrings.GetString("MsgBoxQuestionExitPrompt", VideoOS.Administrator.Wizard.SoftwareManagement.Plugin.Culture);
                        // The plain exit prompt, used when no host task is running.
                        string btn = VideoOS.Administrator.Wizard.SoftwareManagement.Plugin.QuestionDialogServer.ShowQuestionDialog("YesNo", question, this.Text);
                        if(btn.Equals("Yes"))
                        {
                            _smManager.StopRepositoryTasks(_repositoryIDs);
                            // Only repository IDs are waited on here, because no host task was
                            // found running.
                            WaitForAllTasksToFinish(_repositoryIDs);
                        }
                        else
                        {
                            // Keeps the dialog open. No tasks were stopped on this path.
                            e.Cancel = true;
                        }
                    }
                }
            }
        }

        private void WizardMainForm_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            // Runs after every close, whatever the reason, including closes that skipped the
            // prompt.
            WizardSetup.Cleanup();
            // Upload cleanup comes after setup cleanup. Both run only after the closing handler,
            // and any wait it showed, has finished.
            Upload.Cleanup();
        }

        #endregion

        #region "Help events"

        /// <summary>
        /// Follows ActiveControl down through nested containers to the innermost focused container,
        /// then reads the name of the page on show.
        /// </summary>
        private void WizardMainForm_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            ContainerControl cContainer = this;
            while(cContainer.ActiveControl is ContainerControl)
                cContainer = cContainer.ActiveControl as ContainerControl;

            // Page is the page now showing, the same property the closing handler compares with
            // the start page.
            string curPageName = SoftwareManagementWizard.Page.Name;
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            // Passes null event args, so the handler must not read hlpevent.
            WizardMainForm_HelpRequested(sender, null);
        }
        #endregion

        #region private methods

        /// <summary>
        /// Called from the closing handler before the close proceeds, so the form stays open until
        /// this returns.
        /// </summary>
        private void WaitForAllTasksToFinish(Guid[] ids)
        {
            // A new wait form is made for each call and given the same manager whose tasks were
            // just stopped.
            WaitForTaskCompletionForm form = new WaitForTaskCompletionForm();
            form.WaitForManagerTasks(_smManager, ids);
        }
        #endregion

    }
}
