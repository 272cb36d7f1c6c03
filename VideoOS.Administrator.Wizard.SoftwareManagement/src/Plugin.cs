/*
 * Entry point through which the administrator host loads this wizard. The host constructs the
 * plugin, then calls InitializePlugin. That method stores the server, applies the server's culture
 * to the calling thread, builds the resource managers and fetches each host service into a static
 * property. The rest of the wizard then reaches these through Plugin without passing references
 * around. Initialization ends by registering the SoftwareManagement wizard, and FinalizePlugin
 * clears only the server reference.
 */
using System.Reflection;
using System.Resources;
using System.Globalization;
using System.Threading;
using VideoOS.Administrator.PluginInterfaces;

namespace VideoOS.Administrator.Wizard.SoftwareManagement
{
    public class Plugin : IPlugin
    {
        /// <summary>
        /// These are set only by InitializePlugin; before that call they read as null.
        /// </summary>
        public static IPluginServer PluginServer { get; private set; }
        public static ITreeServer10 TreeServer { get; private set; }
        public static IStatusPaneServer10 StatusPaneServer { get; private set; }
        public static IQuestionDialogServer10 QuestionDialogServer { get; private set; }
        public static IPropertyDialogServer10 PropertyDialogServer { get; private set; }
        public static IContextMenuServer10 ContextMenuServer { get; private set; }
        public static IConfiguration10 ConfigurationServer { get; private set; }
        public static IHelpServer10 HelpManager { get; private set; }
        public static IWizardServer10 WizardServer { get; private set; }
        public static ICommandLineServer10 CommandLineServer { get; private set; }

        /// <summary>
        /// The help topic ids
        /// </summary>
        public static ResourceManager HelpTopicIds { get; private set; }
        /// <summary>
        /// The string translation
        /// </summary>
        public static ResourceManager LocalizedStrings { get; private set; }
        /// <summary>
        /// The bitmap resources
        /// </summary>
        public static BitmapResourceManager BitmapResources { get; private set; }
        public static CultureInfo Culture { get; private set; }

        /// <summary>
        /// Each construction overwrites this, so it holds the most recently created plugin.
        /// </summary>
        static Plugin Instance_;
        /// <summary>
        /// Plugin constructor
        /// </summary>
        public Plugin()
        {
            Instance_ = this;
            // No event-subscription necessary here.    
        }

        void IPlugin.RegisterInterfaces(IPluginServer Server)
        {
        }

        void IPlugin.InitializePlugin(IPluginServer Server)
        {
            PluginServer = Server;
            Culture = PluginServer.Culture;
            // Only the calling thread's UI culture changes, so resource lookups without an
            // explicit culture use the host's culture on this thread alone.
            Thread.CurrentThread.CurrentUICulture = Culture;

            Assembly executingAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            string assemblyName = executingAssembly.GetName().Name;

            BitmapResources = new BitmapResourceManager();
            // Resource names are the assembly name plus a fixed suffix; an assembly named Wizard
            // would read Wizard.OEM.Localized.LocalizedStrings.
            LocalizedStrings = new ResourceManager(assemblyName + ".OEM.Localized.LocalizedStrings", executingAssembly);
            HelpTopicIds = new ResourceManager(assemblyName + ".OEM.Localized.HelpTopicIds", executingAssembly);

            // Get interface to server's DynamicTreeControl
            TreeServer = Server.QueryInterface("ITreeServer10") as ITreeServer10;
            // Each service is requested by its interface name, and the as cast leaves a property
            // null when the returned object does not implement that interface.
            StatusPaneServer = Server.QueryInterface("IStatusPaneServer10") as IStatusPaneServer10;
            QuestionDialogServer = Server.QueryInterface("IQuestionDialogServer10") as IQuestionDialogServer10;
            PropertyDialogServer = Server.QueryInterface("IPropertyDialogServer10") as IPropertyDialogServer10;
            ContextMenuServer = Server.QueryInterface("IContextMenuServer10") as IContextMenuServer10;
            WizardServer = Server.QueryInterface("IWizardServer10") as IWizardServer10;
            ConfigurationServer = Server.QueryInterface("IConfiguration10") as IConfiguration10;
            CommandLineServer = Server.QueryInterface("ICommandLineServer10") as ICommandLineServer10;
            HelpManager = Server.QueryInterface("IHelpServer10") as IHelpServer10;

            // Registration comes last because it uses WizardServer, which is assigned just above.
            WizardServer.RegisterWizard(new SoftwareManagement());
        }

        void IPlugin.ClosePlugin()
        {
        }

        void IPlugin.FinalizePlugin()
        {
            // The other static properties keep their references after finalization.
            PluginServer = null;
        }

        string IPlugin.PluginName
        {
            // Fixed name and version are reported to the host.
            get { return "Software Management Wizard"; }
        }

        string IPlugin.PluginVersion
        {
            get { return "1.0.0"; }
        }
    }
}
