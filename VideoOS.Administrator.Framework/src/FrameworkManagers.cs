using System;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;
using System.Configuration;
using System.Reflection;
using System.Text;
using System.IO;
using System.Xml;
using System.Threading;
using VideoOS.Administrator.Framework.CommandLine;
using VideoOS.Administrator.Framework.ContextMenus;
using VideoOS.Administrator.Framework.Help;
using VideoOS.Administrator.Framework.Log;
using VideoOS.Administrator.Framework.PortValidator;
using VideoOS.Administrator.Framework.PropertyDialogs;
using VideoOS.Administrator.Framework.QuestionDialogs;
using VideoOS.Administrator.Framework.ResourceManagers;
using VideoOS.Administrator.Framework.Services;
using VideoOS.Administrator.Framework.StatusPanes;
using VideoOS.Administrator.Framework.Theme;
using VideoOS.Administrator.Framework.Tree;
using VideoOS.Administrator.Framework.Wizards;
using VideoOS.Common.ThreadSupervisor;
using VideoOS.Administrator.PluginInterfaces;
using InvalidOperationException = System.InvalidOperationException;

namespace VideoOS.Administrator.Framework
{
    /// <summary>
    /// This class manages all singleton managers in the application framework.
    /// </summary>
    public static class FrameworkManagers
    {
        /// <summary>
        /// Gets current <see cref="PluginManager"/>
        /// </summary>
        public static VideoOS.Administrator.Framework.Plugins.PluginManager PluginManager { get; private set; }

        /// <summary>
        /// Gets current <see cref="TreeManager"/>
        /// </summary>
        public static TreeManager TreeManager { get; private set; }

        /// <summary>
        /// Gets current <see cref="PropertyDialogManager"/>
        /// </summary>
        public static PropertyDialogManager PropertyDialogManager { get; private set; }

        /// <summary>
        /// Gets current <see cref="QuestionDialogManager"/>
        /// </summary>
        public static QuestionDialogManager QuestionDialogManager { get; private set; }

        /// <summary>
        /// Gets current <see cref="StatusPaneManager"/>
        /// </summary>
        public static StatusPaneManager StatusPaneManager { get; private set; }

        /// <summary>
        /// Gets current <see cref="ConfigurationManager"/>
        /// </summary>
        public static Configuration.ConfigurationManager ConfigurationManager { get; private set; }

        /// <summary>
        /// Gets current <see cref="ContextMenuManager"/>
        /// </summary>
        public static ContextMenuManager ContextMenuManager { get; private set; }

        /// <summary>
        /// Gets current <see cref="PortValidatorServer"/>
        /// </summary>
        public static PortValidatorServer PortValidatorManager { get; private set; }

        /// <summary>
        /// Gets current <see cref="WizardManager"/>
        /// </summary>
        public static WizardManager WizardManager { get; private set; }

        /// <summary>
        /// Gets current <see cref="LicenseManager"/>
        /// </summary>
        internal static LicenseManager LicenseManager { get; private set; }

        /// <summary>
        /// Gets current <see cref="CommandLineManager"/>
        /// </summary>
        public static CommandLineManager CommandLineManager { get; private set; }

        /// <summary>
        /// Gets current <see cref="HelpManager"/>
        /// </summary>
        public static HelpManager HelpManager { get; private set; }

        /// <summary>
        /// Gets current <see cref="ServiceManager"/>
        /// </summary>
        public static ServiceManager ServiceManager { get; private set; }

        /// <summary>
        /// Gets current <see cref="ThemeManager"/>
        /// </summary>
        public static ThemeManager ThemeManager { get; private set; }

        /// <summary>
        /// Gets current <see cref="FileManager"/>
        /// </summary>
        public static FileManager FileManager { get; private set; }

        /// <summary>
        /// Gets current <see cref="ShutdownManager"/>
        /// </summary>
        public static ShutdownManager ShutdownManager { get; private set; }

        /// <summary>
        /// Gets current <see cref="LogFactory"/>
        /// </summary>
        public static LogFactory LogFactory { get; private set; }

        /// <summary>
        /// Gets current <see cref="ConfigurationChange"/>
        /// </summary>
        public static IConfigurationChange10 ConfigurationChangeManager {get; private set;}

        /// <summary>
        /// Gets current <see cref="SurveillanceContext"/>
        /// </summary>
        public static IContextIdentifier SurveillanceContext
        {
            // The lookup runs on every read and is never cached. The result is null when nothing
            // is registered under "SurveillanceContext" or the object is not an
            // IContextIdentifier.
            get
            {
                return PluginManager.QueryInterface("SurveillanceContext") as IContextIdentifier;
            }
        }

        /// <summary>
        /// Gets current <see cref="LocalizedStrings"/>
        /// </summary>
        public static ResourceManager LocalizedStrings { get; private set; }

        /// <summary>
        /// Gets current <see cref="ContextMenuStrings"/>
        /// </summary>
        public static ResourceManager ContextMenuStrings { get; private set; }

        /// <summary>
        /// Gets current <see cref="QuestionDialogStrings"/>
        /// </summary>
        public static ResourceManager QuestionDialogStrings { get; private set; }

        /// <summary>
        /// Gets current <see cref="BitmapResourceManager"/>
        /// </summary>
        public static BitmapResourceManager BitmapResources { get; private set; }

        /// <summary>
        /// Gets current <see cref="ThreadSupervisor"/>
        /// </summary>
        public static VideoOS.Common.ThreadSupervisor.ThreadSupervisor ThreadSupervisor { get; private set; }

        /// <summary>
        /// Gets currently selected culture
        /// </summary>
        public static CultureInfo Culture { get { return FrameworkManagers.PluginManager.Culture; } }

        /// <summary>
        /// Builds every framework service once, on first use of this class. The order matters
        /// because later managers may use earlier ones. All managers must exist before any plugin
        /// interface is registered, so that the plugins can find them.
        /// </summary>
        static FrameworkManagers()
        {
            // Shutdown flags start at their interactive defaults: save changes and restart
            // services, with nothing discarded. Shutdown(bool, bool) overwrites these flags.
            SaveOnShutdown = true;
            RestartServicesOnShutdown = true;
            AutoDiscardChanges = false;
            ShuttingDown = false;

            Assembly frameworkAssembly = Assembly.GetExecutingAssembly();
            string namespaceName = frameworkAssembly.GetName().Name;
            // Plugin assemblies are probed in the "plugins" subfolder.
            AppDomain.CurrentDomain.AppendPrivatePath("plugins");

            LogFactory = new LogFactory();
            PluginManager = new VideoOS.Administrator.Framework.Plugins.PluginManager();
            ConfigurationManager = new Configuration.ConfigurationManager();
            BitmapResources = new BitmapResourceManager();
            // Resource base names are the assembly name followed by ".OEM.Localized." and the
            // resource set name. Renaming the assembly or moving the resources breaks the lookups.
            ContextMenuStrings = new ResourceManager(namespaceName + ".OEM.Localized." + "ContextMenuStrings", frameworkAssembly);
            QuestionDialogStrings = new ResourceManager(namespaceName + ".OEM.Localized." + "QuestionDialogStrings", frameworkAssembly);
            LocalizedStrings = new ResourceManager(namespaceName + ".OEM.Localized." + "strings", frameworkAssembly);

            ThemeManager = new ThemeManager();

            ThemeManager.RegisterTheme(new DefaultTheme());

            TreeManager = new TreeManager();

            QuestionDialogManager = new QuestionDialogManager();

            PropertyDialogManager = new PropertyDialogManager();

            ContextMenuManager = new ContextMenuManager();

            WizardManager = new WizardManager();

            LicenseManager = new LicenseManager();

            CommandLineManager = new CommandLineManager();

            PortValidatorManager = new PortValidatorServer();
            
            StatusPaneManager = new StatusPaneManager();

            ThreadSupervisor = new VideoOS.Common.ThreadSupervisor.ThreadSupervisor();

            HelpManager = new HelpManager();

            ServiceManager = new ServiceManager();

            FileManager = new FileManager();
            ShutdownManager = new ShutdownManager();

            ConfigurationChangeManager = new Configuration.ConfigurationChange();

            // Now that all managers are up and running we can start registering plugin interfaces
            // until the OEM interfaces are added here the plugin interfaces does not exist when
            // the OemClass calls PluginManager.RegisterInterface.

            PluginManager.RegisterInterface("ITreeServer10", TreeManager);
            // Each key is the string that plugins pass to QueryInterface. ConfigurationManager is
            // registered under two keys because it serves both interfaces.
            PluginManager.RegisterInterface("IQuestionDialogServer10", QuestionDialogManager);
            PluginManager.RegisterInterface("IPropertyDialogServer10", PropertyDialogManager);
            PluginManager.RegisterInterface("IContextMenuServer10", ContextMenuManager);
            PluginManager.RegisterInterface("IStatusPaneServer10", StatusPaneManager);
            PluginManager.RegisterInterface("IConfigurationServer10", ConfigurationManager);
            PluginManager.RegisterInterface("IWizardServer10", WizardManager);
            PluginManager.RegisterInterface("ILicenseServer10", LicenseManager);
            PluginManager.RegisterInterface("ICommandLineServer10", CommandLineManager);
            PluginManager.RegisterInterface("IConfiguration10", ConfigurationManager);
            PluginManager.RegisterInterface("IPortValidatorServer10", PortValidatorManager);
            PluginManager.RegisterInterface("IThreadSupervisor10", ThreadSupervisor);
            PluginManager.RegisterInterface("IHelpServer10", HelpManager);
            PluginManager.RegisterInterface("IServiceServer10", ServiceManager);
            PluginManager.RegisterInterface("IFileServer10", FileManager);
            PluginManager.RegisterInterface("IShutdown10", ShutdownManager);
            PluginManager.RegisterInterface("ILogFactory10", LogFactory);
            PluginManager.RegisterInterface("IConfigurationChange10", ConfigurationChangeManager);

            // Register context menu categories created by this class
            ContextMenuManager.RegisterContextMenuType(new MainMenuContextMenu());
            ContextMenuManager.RegisterContextMenuType(new ToolBarContextMenu());

            // Register question dialog icons created by this class
            FrameworkManagers.QuestionDialogManager.RegisterQuestionDialogIcons("Exclamation", "Default", ProductInfo.LoadResource("warning_icon.png"));
            // "Error" uses the same image as "Exclamation".
            FrameworkManagers.QuestionDialogManager.RegisterQuestionDialogIcons("Info", "Default", ProductInfo.LoadResource("info_icon.png"));
            FrameworkManagers.QuestionDialogManager.RegisterQuestionDialogIcons("Error", "Default", ProductInfo.LoadResource("warning_icon.png"));

            // Register dialogs created by this class
            FrameworkManagers.QuestionDialogManager.RegisterQuestionDialog(new ClosedDownIncorrectlyQuestionDialog());
            FrameworkManagers.QuestionDialogManager.RegisterQuestionDialog(new NavigateQuestionDialog());
            FrameworkManagers.QuestionDialogManager.RegisterQuestionDialog(new InvalidSLCQuestionDialog());
            FrameworkManagers.QuestionDialogManager.RegisterQuestionDialog(new ExitApplicationQuestionDialog());
            FrameworkManagers.QuestionDialogManager.RegisterQuestionDialog(new CreateDirectoryErrorQuestionDialog());
            FrameworkManagers.QuestionDialogManager.RegisterQuestionDialog(new DeleteDirectoryErrorQuestionDialog());
            FrameworkManagers.QuestionDialogManager.RegisterQuestionDialog(new LoadFileErrorQuestionDialog());
            FrameworkManagers.QuestionDialogManager.RegisterQuestionDialog(new SaveFileErrorQuestionDialog());
            FrameworkManagers.QuestionDialogManager.RegisterQuestionDialog(new DeleteFileErrorQuestionDialog());
        }

        /// <summary>
        /// Gets or sets the current <see cref="System.Windows.Forms.Form"/> used for this application.
        /// </summary>
        public static Form TopFrameworkForm { get; set;}

        /// <summary>
        /// Currently focused control.
        /// </summary>
        static IFocusableControl FocusedControl_ = null;

        /// <summary>
        /// Gets the <see cref="IFocusableControl" /> which currently has focus.
        /// </summary>
        /// <value>The control currently having focus.</value>
        public static IFocusableControl FocusedControl
        {
            get
            {
                return FocusedControl_;
            }
        }

        /// <summary>
        /// Sets the <see cref="IFocusableControl" /> which should recieve focus.
        /// </summary>
        /// <param name="value">The new control to have focus.</param>
        /// <returns>True if the focus was changed</returns>
        public static bool SetFocusedControl(IFocusableControl value)
        {
            // Leave, the assignment and Enter all run inside a single configuration write section.
            // EndWrite in the finally block runs even if the current control cancels the change or
            // a handler throws.
            ConfigurationManager.BeginWrite();
            try
            {
                if( FocusedControl_ != null)
                {
                    System.ComponentModel.CancelEventArgs e = new System.ComponentModel.CancelEventArgs();
                    // The current control gets the new control, which may be null, and can veto
                    // the change. On a veto, focus stays where it was and the method returns
                    // false.
                    FocusedControl_.Leave(value, e);
                    if (e.Cancel)
                        return false;
                }
                // Null is allowed and means no control has focus. In that case Enter is skipped.
                FocusedControl_ = value;
                if (FocusedControl_ != null)
                    FocusedControl_.Enter();
            }
            finally
            {
                ConfigurationManager.EndWrite();
            }
            return true;
        }

        private static bool DoCloseFramework = false;
        private static bool FrameworkClosing = false;
        private static Thread SplashThread = null;
        private static AutoResetEvent SplashSynchronization = new AutoResetEvent(false);

        /// <summary>
        /// Initiates closedown of the application framework. Note that this function can return before closing is complete.
        /// </summary>
        public static void InitiateCloseFramework()
        {
            // The guard makes repeated calls do nothing. The flag is set before the work starts,
            // so a call made again during the close also returns at once.
            if (DoCloseFramework)
                return;

            DoCloseFramework = true;

            ConfigurationManager.BeginWrite();
            try
            {
                // Clearing focus gives the focused control its Leave call. This method ignores the
                // return value, so a veto does not stop the close.
                SetFocusedControl(null);
                StatusPaneManager.CloseStatusPane();
            }
            finally
            {
                ConfigurationManager.EndWrite();
            }
        }

        /// <summary>
        /// Closes the framework and all framework servers.
        /// </summary>
        public static void CloseFramework()
        {
            // The initial close step always runs first. The FrameworkClosing guard then makes sure
            // the full close happens at most once.
            InitiateCloseFramework();
            if (FrameworkClosing)
                return;

            FrameworkClosing = true;
            // Plugins are closed before the configuration begins shutting down. They are finalized
            // only at the very end, after the threads and services are done.
            PluginManager.ClosePlugins();

            ConfigurationManager.BeginShutdown();
            // Supervised threads get up to 30000 ms, which is 30 seconds, to stop. Those still
            // running are aborted only after the configuration has shut down and the services have
            // been restarted.
            bool ok = ThreadSupervisor.Shutdown(30000);
            // The configuration is saved here only when SaveOnShutdown is true.
            ConfigurationManager.Shutdown(SaveOnShutdown);
            if (RestartServicesOnShutdown)
                RestartAllServices();
            
            if (!ok)
                ThreadSupervisor.Abort();

            PluginManager.FinalizePlugins();
            // The log factory is disposed last, so every earlier step can still write log entries.
            LogFactory.Dispose();
        }

        internal static void RestartAllServices()
        {
            // Only services marked as linked to the configuration are restarted. Other services
            // are left untouched.
            foreach (IService10 service in ServiceManager.Services)
            {
                if (service.IsLinkedToConfiguration)
                {
                    service.RestartService();
                }
            }
        }


        /// <summary>
        /// Looks the key up in the current plugin culture. Formatting runs only when arguments are
        /// given, so text without arguments may contain literal braces.
        /// </summary>
        internal static String GetLocalizedString(string Key, params object[] args)
        {
            string subject = LocalizedStrings.GetString(Key, FrameworkManagers.Culture);

            if (args != null && args.Length > 0)
            {
                subject = String.Format(subject, args);
            }

            return subject;
        }

        /// <summary>
        /// Uses the folder named by the XmlSerializationTempPath value under
        /// HKLM\SOFTWARE\SurveillanceSystem. If the key or the value is missing, nothing happens.
        /// </summary>
        public static void CreateNewTempFolder()
        {
            try
            {
                string tempPath = "";
                using (var key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey( @"SOFTWARE\SurveillanceSystem"))
                {
                    var pathKey = key == null ? null : key.GetValue("XmlSerializationTempPath");
                    tempPath = pathKey == null ? null : pathKey.ToString();
                }
                // An existing folder is emptied of files, while its subfolders are kept. A missing
                // folder is created.
                if (!string.IsNullOrEmpty(tempPath))
                {
                        if (System.IO.Directory.Exists(tempPath))
                        {
                            foreach (var file in System.IO.Directory.GetFiles(tempPath))
                            {                                
                                System.IO.File.Delete(file); 
                            }
                        }
                        else
                        {
                            System.IO.DirectoryInfo dir = System.IO.Directory.CreateDirectory(tempPath);
                            System.Security.AccessControl.DirectorySecurity dirSec = dir.GetAccessControl();
                            // Authenticated users get full control of the new folder. The rule is
                            // inherited by the folder's direct children only, because of
                            // NoPropagateInherit.
                            dirSec.AddAccessRule(new System.Security.AccessControl.FileSystemAccessRule(new System.Security.Principal.SecurityIdentifier(System.Security.Principal.WellKnownSidType.AuthenticatedUserSid, null),
                                System.Security.AccessControl.FileSystemRights.FullControl,
                                System.Security.AccessControl.InheritanceFlags.ContainerInherit | System.Security.AccessControl.InheritanceFlags.ObjectInherit,
                                System.Security.AccessControl.PropagationFlags.NoPropagateInherit, System.Security.AccessControl.AccessControlType.Allow));
                            dir.SetAccessControl(dirSec);
                        }
                }
            }
            catch (Exception)
            {                
                
            }
        }
        /// <summary>
        /// Shows the setup splash screen.
        /// </summary>
        public static void ShowSplashScreen()
        {
            // Only one splash thread is ever started. Calling this a second time does nothing.
            if (SplashThread == null)
            {
                SplashThread = new Thread(Splash_ThreadMethod);
                SplashThread.Start();
                // Blocks until the splash form signals through SplashSynchronization. Once it has,
                // SplashForm has been assigned and can be read from this thread.
                SplashSynchronization.WaitOne();
                // The splash form acts as the top form until the main form replaces it.
                TopFrameworkForm = SplashForm;
            }
            
        }

        /// <summary>
        /// Hides the setup splash screen.
        /// </summary>
        public static void HideSplashScreen()
        {
            // The form is closed on the splash thread, which owns it, and that thread is then
            // joined. Without ShowSplashScreen first, SplashForm and SplashThread are null and
            // there is nothing to close; once closed, the thread has ended.
            if (SplashForm == null)
                return;
            if (SplashThread.IsAlive)
                SplashForm.Invoke(new MethodInvoker(SplashForm.Close));
            SplashThread.Join();
        }

        private static Forms.SplashScreen SplashForm = null;

        /// <summary>
        /// Runs on its own thread so that the splash form has its own message loop from ShowDialog.
        /// The thread ends when the form closes.
        /// </summary>
        private static void Splash_ThreadMethod()
        {
            SplashForm = new Forms.SplashScreen();
            System.Drawing.Image splashImage = null;
            // The app setting holds a file name relative to this assembly's folder. Any failure
            // to load or create the provider falls back to the built-in image.
            string splashImageProviderFileName = System.Configuration.ConfigurationManager.AppSettings["ISplashScreenImageProvider10"];
            if (splashImageProviderFileName != null)
            {
                try
                {
                    string assemblyFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                    Assembly splashImageProviderAssembly =
                        Assembly.LoadFile(Path.Combine(assemblyFolder, splashImageProviderFileName));

                    Type[] splashImageProviderTypes = splashImageProviderAssembly.GetTypes();
                    Type providerInterface = typeof (ISplashScreenImageProvider10);
                    foreach (Type type in splashImageProviderTypes)
                    {
                        // Only the first class that implements the interface is used. If it cannot
                        // be created, the search stops without trying the others.
                        if (type.IsClass && providerInterface.IsAssignableFrom(type))
                        {
                            var provider =
                                splashImageProviderAssembly.CreateInstance(type.FullName) as ISplashScreenImageProvider10;
                            if (provider == null)
                                break;

                            splashImage = provider.GetSplashScreenImage();
                            break;
                        }
                    }
                }
                catch (Exception)
                {
                }
            }

            SplashForm.BackgroundImage = (splashImage == null) ? BitmapResources.SplashScreenIcon : splashImage; 
            SplashForm.Text = ProductInfo.ApplicationName;
            // The form is handed the event that ShowSplashScreen is waiting on.
            SplashForm.SplashSynchronization = SplashSynchronization;
            SplashForm.ShowDialog();
        }

        /// <summary>
        /// Gets flag indicating if changes already done in the configuration
        /// should be automatically discarded before performing shutdown.
        /// </summary>
        public static bool AutoDiscardChanges { get; private set; }

        /// <summary>
        /// Gets flag indicating if changes already done in the configuration
        /// should be automatically saved. This request is independent of the <see cref="AutoDiscardChanges"/>.
        /// </summary>
        public static bool SaveOnShutdown { get; private set; }

        /// <summary>
        /// Gets flag indicating if configured running services should
        /// automatically be restarted after the system is shut down.
        /// </summary>
        public static bool RestartServicesOnShutdown { get; private set; }

        /// <summary>
        /// Gets flag indicating that the system is performing an automatic shutdown
        /// where the close event is triggered from another part of the system.
        /// </summary>
        public static bool ShuttingDown { get; private set; }

        /// <summary>
        /// Event that is fired when the system wants to trigger
        /// automatic shutdown without user intervention.
        /// </summary>
        public static event EventHandler TriggerShutdown;

        /// <summary>
        /// Shutdown the system without user intervention.
        /// This function is normally called from within the framework only,
        /// e.g. <see cref="ShutdownManager"/>. You should instead perform
        /// shutdown from the plugin using <see cref="ShutdownManager"/>.
        /// </summary>
        /// <param name="Save">Save all configuration changes before performing shutdown.</param>
        /// <param name="RestartServices">Restart configured running services after shutdown is completed.</param>
        public static void Shutdown(bool Save, bool RestartServices)
        {
            // The configuration is told first, then the flags are set. This lets the
            // TriggerShutdown handlers and CloseFramework read the requested mode.
            ConfigurationManager.StartingShutdown();
            AutoDiscardChanges = !Save;
            SaveOnShutdown = Save;
            RestartServicesOnShutdown = RestartServices;
            ShuttingDown = true;
            // If a handler is attached, it carries out the close, for example by closing the main
            // form. Without one, only the initial close step runs here.
            if (TriggerShutdown != null)
                TriggerShutdown(null, EventArgs.Empty);
            else
                InitiateCloseFramework();
        }

        /// <summary>
        /// Event that is fired when the application layout is reset.
        /// </summary>
        public static event EventHandler ResetApplicationLayout;

        internal static void FireResetApplicationLayout()
        {
            if (ResetApplicationLayout != null)
                ResetApplicationLayout(null, EventArgs.Empty);
        }

        /// <summary>
        /// Shows a shutdown dialog that allow possibility to save or discard
        /// all changes already done in the current configuration and restart
        /// all running configured services.
        /// </summary>
        public static void Shutdown(System.Windows.Forms.FormClosingEventArgs e)
        {
            // An automatic shutdown that is already running skips the question dialog, so a form
            // closing caused by TriggerShutdown is not asked again.
            if (ShuttingDown)
                return;

            string result = QuestionDialogManager.ShowQuestionDialog("ExitApplication", new string[] {} );

            // The close is cancelled if the user cancels or if the status pane cannot be shown.
            if ((result == "Cancel") || (StatusPaneManager.ShowStatusPane("No status pane", null) == false))
            {
                e.Cancel = true;
                return;
            }
            else if (result == "Save")
            {
                FrameworkManagers.Shutdown(true, false);
            }
            else
            {
                FrameworkManagers.Shutdown(true, true);
            }
        }
    }

    /// <summary>
    /// Plugin interface IShutdown.
    /// Singleton object.
    /// </summary>
    public class ShutdownManager : IShutdown10
    {
        /// <summary>
        /// Shutdown the system without user intervention.
        /// </summary>
        /// <param name="Save">Save all configuration changes before performing shutdown.</param>
        /// <param name="RestartServices">Restart configured running services after shutdown is completed.</param>
        public void Shutdown(bool Save, bool RestartServices)
        {
            // When not saving, changes are discarded before the shutdown flags are set.
            if (!Save)
                FrameworkManagers.ConfigurationManager.DiscardChanges();
            FrameworkManagers.Shutdown(Save, RestartServices);
        }
    }

    /// <summary>
    /// Plugin interface wrapping xmldocument's load and save methods
    /// </summary>
    internal class XmlDocumentWrapper : VideoOS.Administrator.PluginInterfaces.IFile10
    {
        private XmlDocument _xmlDocument;
        /// <summary>
        /// Wraps the document without copying it, so loads and saves act on the caller's instance.
        /// </summary>
        public XmlDocumentWrapper(XmlDocument xmlDocument)
        {
            _xmlDocument = xmlDocument;
        }

        public void DoLoad(string path)
        {
            _xmlDocument.Load(path);
        }

        public void DoSave(string path)
        {
            _xmlDocument.Save(path);
        }
    }
}
