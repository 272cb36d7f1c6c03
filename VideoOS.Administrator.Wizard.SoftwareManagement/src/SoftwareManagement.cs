using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using VideoOS.Administrator.PluginInterfaces;
using VideoOS.Administrator.Wizard.SoftwareManagement;
using VideoOS.SoftwareManager.Core.Manager;

namespace VideoOS.Administrator.Wizard.SoftwareManagement
{
    /// <summary>
    /// Wizard to manage software
    /// </summary>
    public class SoftwareManagement : IWizardType10
    {
        #region Private fields

        /// <summary>
        /// The list of hosts that the wizard will target
        /// </summary>
        private Guid[] _hostIDs;

        /// <summary>
        /// The reference to the Software Manager Backend
        /// </summary>
        private Manager _smManager;

        #endregion

        #region IWizardType10 Members

        /// <summary>
        /// Gets the ID of the wizard.
        /// </summary>
        /// <value>The ID.</value>
        public string Id
        {
            // This fixed identifier names the wizard to the hosting tool, so changing it changes
            // how the wizard is found.
            get { return "SoftwareManagement"; }
        }

        /// <summary>
        /// Gets the group the wizard is part of.
        /// </summary>
        /// <value>The group.</value>
        string IWizardType10.Group
        {
            // Hidden from the framework's Wizards menu, which would run it without servers and
            // Manager: the servers pane's Manage button runs it with both set.
            get { return "Hidden"; }
        }

        /// <summary>
        /// Gets the display text which is shown by smart client, in menus and toolbars, etc.
        /// </summary>
        /// <value>The display text.</value>
        public string DisplayText
        {
            get { return "SoftwareManager"; }
        }

        /// <summary>
        /// Gets the image which is shown by smart client, in menus and toolbars, etc.
        /// </summary>
        /// <value>The image.</value>
        Image IWizardType10.Image
        {
            get { return Plugin.BitmapResources.ImageUserAccess; }
        }

        /// <summary>
        /// Gets the icon image which is shown in the "Configuration" Tree in the smart client.
        /// </summary>
        Image IWizardType10.Icon
        {
            get { return Plugin.BitmapResources.IconUserAccess; }
        }

        /// <summary>
        /// Gets the priority which is shown in the "Configuration" Tree in the smart client.
        /// Lower number => closer to the top
        /// </summary>
        int IWizardType10.Priority
        {
            // With lower numbers placed nearer the top, 400 orders this entry against the other
            // entries by number only.
            get { return 400; }
        }

        /// <summary>
        /// Runs the wizard, shows Settings or configures something
        /// </summary>
        /// <param name="control">The window/dialog which should act as parent.</param>
        /// <param name="context">the wizard specific data to be used. Can be used to identify the 
        /// specific objects in the tree/table for the specific wizard.</param>
        void IWizardType10.RunWizard(Control control, IContextIdentifier context)
        {
            // Both HostIDs and SMManager are read here, so they must be set before the wizard
            // runs; the dialog is disposed when it closes.
            using (WizardMainForm wizardMainForm = new WizardMainForm(HostIDs, SMManager))
            {
                try
                {
                    // ShowDialog blocks until the dialog closes; an exception thrown from it is
                    // caught below and only its message is written out.
                    wizardMainForm.ShowDialog();
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
            }
        }

        #endregion

        #region Public properties

        /// <summary>
        /// The list of hosts that the wizard will target
        /// </summary>
        public Guid[] HostIDs
        {
            get
            {
                return _hostIDs;
            }

            set
            {
                _hostIDs = value;
            }
        }

        /// <summary>
        /// The reference to the Software Manager Backend
        /// </summary>
        public Manager SMManager
        {
            get
            {
                return _smManager;
            }

            set
            {
                _smManager = value;
            }
        }

        #endregion
    }
}
