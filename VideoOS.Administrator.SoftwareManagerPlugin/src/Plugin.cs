using System;
using System.ComponentModel.Design;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using VideoOS.Administrator.PluginInterfaces;
using VideoOS.Administrator.SoftwareManagerPlugin.Configuration;
using VideoOS.Administrator.SoftwareManagerPlugin.ResourceManagers;
using VideoOS.Administrator.Framework;
using VideoOS.SoftwareManager.Core.Host;
using VideoOS.SoftwareManager.Core.Manager;
using VideoOS.Administrator.SoftwareManagerPlugin.Tree;
using VideoOS.Administrator.SoftwareManagerPlugin.StatusPanes;
using VideoOS.Administrator.SoftwareManagerPlugin.QuestionDialog;
using VideoOS.Administrator.SoftwareManagerPlugin.ContextMenus;
using VideoOS.SoftwareManager.Core.Utils;
using Administrator.SoftwareManagerApplication.Util;
using VideoOS.Log.XPSM_en_US;

namespace VideoOS.Administrator.SoftwareManagerPlugin
{
    public class Plugin : IPlugin
    {
        private static Plugin _instance;
        // Mutex for whole software manager
        private static object _lock = new object();

        // server interface used to make request to the Server from the Plugin
        private IPluginServer _server = null;
        // software manager core object
        private Manager _smManager = null;
        // sowatre manager test core object
        private Test _smManagerTest = null;

        #region Singleton accessors

        /// <summary>
        /// The PluginServer for this plugin
        /// </summary>
        public static IPluginServer PluginServer { get; private set; }
        /// <summary>
        /// The tree server
        /// </summary>
        public static ITreeServer10 TreeServer { get; private set; }
        /// <summary>
        /// The statusPane server
        /// </summary>
        public static IStatusPaneServer10 StatusPaneServer { get; private set; }
        /// <summary>
        /// The questionDialog server
        /// </summary>
        public static IQuestionDialogServer10 QuestionDialogServer { get; private set; }
        /// <summary>
        /// The PropertyDialog server
        /// </summary>
        public static IPropertyDialogServer10 PropertyDialogServer { get; private set; }
        /// <summary>
        /// The ContextMenu server
        /// </summary>
        public static IContextMenuServer10 ContextMenuServer { get; private set; }
        /// <summary>
        /// The configuration Server  interface, use to access/modify the XML SM configutration structure
        /// </summary>
        public static IConfiguration10 ConfigurationServer { get; private set; }
        /// <summary>
        /// The wizard Server
        /// </summary>
        public static IWizardServer10 WizardServer { get; private set; }
        /// <summary>
        /// The command-line Server
        /// </summary>
        public static ICommandLineServer10 CommandLineServer { get; private set; }
        /// <summary>
        /// The port validator Server
        /// </summary>
        public static IPortValidatorServer10 PortValidatorServer { get; private set; }
        /// <summary>
        /// The help Manager
        /// </summary>
        public static IHelpServer10 HelpManager { get; private set; }
        /// <summary>
        /// The Surveillance Indentifier for the current surveillance system
        /// </summary>
        public static IContextIdentifier SurveillanceContext { get; private set; }
        /// <summary>
        /// The license Server
        /// </summary>
        public static ILicenseServer10 LicenseServer { get; private set; }
        /// <summary>
        /// The Service Server
        /// </summary>
        public static IServiceServer10 ServiceServer { get; private set; }
        /// <summary>
        /// LocalizedStrings resource manager
        /// </summary>
        public static ResourceManager LocalizedStrings { get; private set; }
        /// <summary>
        /// QuestionDialogStrings resource manager
        /// </summary>
        public static ResourceManager QuestionDialogStrings { get; private set; }
        /// <summary>
        /// PropertyDialogStrings resource manager
        /// </summary>
        public static ResourceManager PropertyDialogStrings { get; private set; }
        /// <summary>
        /// ContextMenuStrings resource manager
        /// </summary>
        public static ResourceManager ContextMenuStrings { get; private set; }
        /// <summary>
        /// TreeStrings resource manager
        /// </summary>
        public static ResourceManager TreeStrings { get; private set; }
        /// <summary>
        /// StatusPaneStrings resource manager
        /// </summary>
        public static ResourceManager StatusPaneStrings { get; private set; }
        /// <summary>
        /// HelpTopicIds resource manager
        /// </summary>
        public static ResourceManager HelpTopicIds { get; private set; }
        /// <summary>
        /// The login Provider
        /// </summary>
        public static ILoginProvider10 LoginProvider { get; private set; }
        /// <summary>
        /// The ResourceManager for bitmap resources
        /// </summary>
        public static ResourceManagers.BitmapResourceManager BitmapResources { get; private set; }

        /// <summary>
        /// SM Config from Server
        /// </summary>
        public static SMConfiguration SMConfigurationManager
        {
            // Like the other instance-backed accessors, this throws NullReferenceException if it
            // is read before any Plugin has been constructed.
            get { return _instance._smConfigurationManager;}
        }
               
        private SMConfiguration _smConfigurationManager = new SMConfiguration();
        /// <summary>
        /// SM Manager function
        /// </summary>
        public static Manager SMManager
        {
            get
            {
                // Double-checked lazy creation. The first test skips the lock once the Manager
                // exists, and the second test inside the lock stops two threads that both saw null
                // from each creating one.
                if (_instance._smManager == null)
                {
                    lock (_lock)
                    {
                        if (_instance._smManager == null)
                            _instance._smManager = new Manager();
                    }
                }
                return _instance._smManager;
            }
        }
        /// <summary>
        /// SM Test Function
        /// </summary>
        public static Test SMManagerTest
        {
            get
            {
                // Same double-checked pattern as SMManager. The Test is built over SMManager, so
                // the first access also creates the Manager. Both properties share _lock, and C#
                // locks are re-entrant, so taking _lock again inside SMManager here cannot
                // deadlock.
                if (_instance._smManagerTest == null)
                {
                    lock (_lock)
                    {
                        if (_instance._smManagerTest == null)
                            _instance._smManagerTest = new Test(SMManager);
                    }
                }
                return _instance._smManagerTest;
            }
        }

        public static XPSMLog SMAppLog
        {
            get { return Utils.AppLog; }
        }
        #endregion
        #region instance variables
        /// <summary>
        /// Constructor
        /// </summary>
        public Plugin()
        {
            // The static accessors read their state through this field, so the most recently
            // constructed Plugin is the one they serve.
            _instance = this;
        }
        /// <summary>
        /// Describe the culture used in this plugin
        /// </summary>
        public static CultureInfo Culture { get; private set; }
        #endregion
        #region Implementation of IPlugin

        /// <summary>
        /// See <see cref="IPlugin.RegisterInterfaces"/>
        /// </summary>
        void IPlugin.RegisterInterfaces(IPluginServer Server)
        {
        }
        /// <summary>
        ///  See <see cref="IPlugin.ClosePlugin"/>
        /// </summary>
        void IPlugin.ClosePlugin()
        {
            // Only managers that were actually created are checked. The lazy properties are not
            // used here, because reading them would construct a Manager or Test just to find it
            // idle.
            if (((_smManager != null && _smManager.IsTasksRunning()) || (_smManagerTest != null && _smManagerTest.IsTasksRunning())))
            {
                if (_smManager != null)
                {
                    // Tasks are asked to stop before the wait form is shown. Without this the wait
                    // would last until the tasks finished on their own.
                    _smManager.StopHostTasks(StopLevels.STOPCONTAINERRUNS);
                    _smManager.StopRepositoryTasks();
                }
                if (_smManagerTest != null)
                {
                    _smManagerTest.StopHostTasks();
                    _smManagerTest.StopRepositoryTasks();
                }

                // This blocks plugin close until the manager and test tasks have finished. Either
                // argument may be null when that object was never created.
                WaitForTaskCompletionForm waitForm = new WaitForTaskCompletionForm();
                waitForm.WaitForManagerAndTestTasks(_smManager, _smManagerTest);
            }

            // This undoes the subscription made in InitializePlugin. It assumes InitializePlugin
            // has run, since _server is still null before that.
            _server.StartingMainForm -= Server_StartingMainForm;
            SMAppLog.ApplicationClose("TOKEN", "", GetType().ToString(), "", "", DateTime.Now);
        }

       
        /// <summary>
        /// See <see cref="IPlugin.InitializePlugin"/>
        /// </summary>
        void IPlugin.InitializePlugin(IPluginServer server)
        {
            _server = server;
            // The assembly's simple name is the prefix of the embedded resource names below.
            // Renaming the assembly without renaming the resources makes every string lookup fail
            // with MissingManifestResourceException.
            Assembly assembly = Assembly.GetExecutingAssembly();
            string baseName = assembly.GetName().Name;
            #region Server interface
            //Get the server interface

            TreeServer = server.QueryInterface("ITreeServer10") as ITreeServer10;
            // The "as" casts give null when the host does not offer an interface, and the Register
            // calls below would then throw NullReferenceException.
            StatusPaneServer = server.QueryInterface("IStatusPaneServer10") as IStatusPaneServer10;
            WizardServer = server.QueryInterface("IWizardServer10") as IWizardServer10;
            ContextMenuServer = server.QueryInterface("IContextMenuServer10") as IContextMenuServer10;
            #region Tree node registration
            // ---------------- Tree node registration ------------------

            TreeServer.RegisterTreeChildNodeProvider(new RootChildNodeProvider());
            // Tree providers, status panes and context menus are registered before the main form
            // starts. StartingMainForm is only subscribed at the end of this method.
            TreeServer.RegisterTreeChildNodeProvider(new SoftwareManagerChildNodeProvider());
            #endregion

            #region StatusPane registration
            // ---------------- StatuSPane registration -----------------

            StatusPaneServer.RegisterStatusPane(new SoftwareManagerStatusPane());
            StatusPaneServer.RegisterStatusPane(new LibraryStatusPane());
            StatusPaneServer.RegisterStatusPane(new ServersStatusPane());
            #endregion

            #region ContextMenu registration
            // ---------------- contextMenu registration -----------------

            ContextMenuServer.RegisterContextMenuType(new ServersContextMenu());
            ContextMenuServer.RegisterContextMenuType(new OptionsContextMenu());
            ContextMenuServer.RegisterContextMenuType(new SoftwareManagerMenu());
            ContextMenuServer.RegisterContextMenuType(new SoftwareManagerToolBarContextMenu());
            #endregion

            #region Resource managers
            // ---------------- resource managers -----------------

            BitmapResources = new ResourceManagers.BitmapResourceManager();

            TreeStrings = new ResourceManager(baseName + ".OEM.Localized.TreeStrings", assembly);
            LocalizedStrings = new ResourceManager(baseName + ".OEM.Localized.LocalizedStrings", assembly);
            StatusPaneStrings = new ResourceManager(baseName + ".OEM.Localized.StatusPaneStrings", assembly);
            ContextMenuStrings = new ResourceManager(baseName + ".OEM.Localized.ContextMenuStrings", assembly);
            PropertyDialogStrings = new ResourceManager(baseName + ".OEM.Localized.PropertyDialogStrings", assembly);
          
            // The question dialog server is queried here, after the string tables. It must still
            // be in place before the credential prompt, which runs in StartingMainForm.
            QuestionDialogServer = server.QueryInterface("IQuestionDialogServer10") as IQuestionDialogServer10;
            ConfigurationServer = server.QueryInterface("IConfiguration10") as IConfiguration10;
            
            QuestionDialogServer.RegisterQuestionDialog(new YesNoQuestionDialog());
            QuestionDialogServer.RegisterQuestionDialog(new WarningQuestionDialog());
            QuestionDialogServer.RegisterQuestionDialog(new ErrorQuestionDialog());

            QuestionDialogStrings = new ResourceManager(baseName + ".OEM.Localized.QuestionDialogStrings", assembly);


            #endregion

            // Subscription happens last, so everything above is registered before the credentials
            // dialog can appear.
            server.StartingMainForm += new EventHandler(Server_StartingMainForm);
            // The configuration is initialized here because Server_StartingMainForm reads
            // DefaultCredentials from it.
            SMConfigurationManager.Initialize();
            SMAppLog.ApplicationStart("TOKEN", "", GetType().ToString(), "", "", DateTime.Now);
          }

            #endregion

        void Server_StartingMainForm(object sender, EventArgs e)
        {
            // The stored defaults pre-fill the dialog fields.
            Credentials defaultCredentials = SMConfigurationManager.DefaultCredentials;

            using (
                VideoOS.Administrator.SoftwareManagerPlugin.Dialog.DefaultCredentials defaultCredentialDialog =
                    new VideoOS.Administrator.SoftwareManagerPlugin.Dialog.DefaultCredentials(
                        defaultCredentials.User, defaultCredentials.Password, defaultCredentials.Domain
                    )
            )
            {
                // The dialog is modal over the top framework form, so the main form does not
                // continue loading until the user answers.
                DialogResult defaultCredentialDialogResult = defaultCredentialDialog.ShowDialog(FrameworkManagers.TopFrameworkForm);
                // Anything other than OK, including closing the dialog with the window button,
                // ends the whole admin tool and not only this plugin.
                if (defaultCredentialDialogResult != DialogResult.OK)
                {
                  // close admin tool on cancel this dialog
                   FrameworkManagers.TopFrameworkForm.BeginInvoke(new ShutdownDelegate(FrameworkManagers.Shutdown), new Object[] {false,false });
               }
            }
        }
      
        /// <summary>
        ///  See <see cref="IPlugin.FinalizePlugin"/>
        /// </summary>
        void IPlugin.FinalizePlugin()
        {

            PluginServer = null;

        }

        /// <summary>
        ///  See <see cref="IPlugin.PluginName"/>
        /// </summary>
        string IPlugin.PluginName
        {
            get
            {
                return "SoftwareManager - test string";
            }
        }
        /// <summary>
        ///  See <see cref="IPlugin.PluginVersion"/>
        /// </summary>
        string IPlugin.PluginVersion
        {
            get
            {
                return "1.0";
            }
        }
        #endregion

        #region Internal methods

        /// <summary>
        ///  Find text in PropertyDialogStrings string table, can contain string placeholders {0}, {1}...
        /// </summary>
        internal static string GetPropertyDialogString(string Key, params object[] args)
        {
            // Unlike the other lookups, this formats whenever args is non-null. A params call with
            // no extra arguments passes an empty array, so s still goes through String.Format. A
            // literal brace in the text then throws FormatException unless it is doubled, for
            // example "{{".
            string s = PropertyDialogStrings.GetString(Key, Culture);
            if (args != null)
                s = String.Format(s, args);
            return s;
        }

        /// <summary>
        ///  Find text in LocalizedStrings string table, can contain string placeholders {0}, {1}...
        /// </summary>
        internal static string GetLocalizedString(string Key, params object[] args)
        {
            // GetString returns null for a key that is not in the table. With arguments,
            // String.Format then throws ArgumentNullException.
            string s = LocalizedStrings.GetString(Key, Culture);
            // Formatting is skipped when no arguments are given, so a text with literal braces can
            // be returned as stored. For example GetLocalizedString("K") returns the raw value,
            // while GetLocalizedString("K", 5) replaces {0} with "5".
            if (args != null && args.Length > 0)
            {
                s = String.Format(s, args);
            }
            return s;
        }

        /// <summary>
        ///  Find text in StatusPaneStrings string table, can contain string placeholders {0}, {1}...
        /// </summary>
        internal static string GetStatusPaneString(string Key, params object[] args)
        {
            string s = StatusPaneStrings.GetString(Key, Culture);
            if (args != null && args.Length > 0)
            {
                s = String.Format(s, args);
            }
            return s;
        }

        /// <summary>
        ///  Find text in GetQuestionDialogString string table, can contain string placeholders {0}, {1}...
        /// </summary>
        internal static string GetQuestionDialogString(string Key, params object[] args)
        {
            string s = QuestionDialogStrings.GetString(Key, Culture);
            if (args != null && args.Length > 0)
            {
                s = String.Format(s, args);
            }
            return s;
        }
        #endregion

        #region Private delegates
        /// <summary>
        /// The signature matches FrameworkManagers.Shutdown, so BeginInvoke can pass the (Save,
        /// RestartServices) pair as an object array.
        /// </summary>
        private delegate void ShutdownDelegate(bool Save, bool RestartServices);
        #endregion
    }
}
