/*
 * Plugin is the entry object the Management Client calls. It publishes the host's services,
 * resource managers and culture through static properties so any code in the assembly can reach
 * them without holding a Plugin reference. InitializePlugin fills every one of these properties,
 * so it must run before any of them are read; until then they are null. FinalizePlugin clears only
 * PluginServer.
 */
using System.Runtime;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using System.Threading;
using System.Globalization;
using VideoOS.Administrator.PluginInterfaces;

namespace Administrator.SoftwareManagerApplication.Util
{
	/// <summary>
	/// This Plugin class implements the interface a Management Client calls to initalize and close the Plugin.
	/// </summary>
	public class Plugin : IPlugin
	{
		#region Class Members
		/// <summary>
		/// Each constructor call overwrites this, so it refers to the most recently created Plugin.
		/// </summary>
		private static Plugin Instance_;
		#endregion

		#region Constructors
		public Plugin()
		{
			Instance_ = this;
		}
		#endregion
		
		#region Class Properties
		/// <summary>
		/// Set only in InitializePlugin and null before it; PluginServer is reset to null again by
		/// FinalizePlugin.
		/// </summary>
		public static IPluginServer PluginServer
		{
			get;
			private set;
		}
		
		public static ITreeServer10 TreeServer
		{
			get;
			private set;
		}
		
		public static IStatusPaneServer10 StatusPaneServer
		{
			get;
			private set;
		}

		public static IQuestionDialogServer10 QuestionDialogServer
		{
			get;
			private set;
		}

		public static IPropertyDialogServer10 PropertyDialogServer
		{
			get;
			private set;
		}

		public static IContextMenuServer10 ContextMenuServer
		{
			get;
			private set;
		}
		
		public static IConfiguration10 ConfigurationServer
		{
			get;
			private set;
		}

		public static IWizardServer10 WizardServer
		{
			get;
			private set;
		}

		public static ICommandLineServer10 CommandLineServer
		{
			get;
			private set;
		}

		public static IHelpServer10 HelpManager
		{
			get;
			private set;
		}
		
		public static ResourceManager HelpTopicIds
		{
			get;
			private set;
		}

		public static ResourceManager LocalizedStrings
		{
			get;
			private set;
		}
		
		public static BitmapResourceManager BitmapResources
		{
			get;
			private set;
		}

		public static CultureInfo Culture
		{
			get;
			private set;
		}
		#endregion

		#region IPlugin interface
		/// <summary>
		/// All setup happens in InitializePlugin; this hook is left empty.
		/// </summary>
		void IPlugin.RegisterInterfaces(IPluginServer Server)
		{
		}

		void IPlugin.InitializePlugin(IPluginServer Server)
		{
			PluginServer = Server;
			
			Culture = PluginServer.Culture;
			// Only the thread calling InitializePlugin gets the host culture; other threads keep
			// their own. A host without a culture leaves the thread's culture as it is.
			if (Culture != null)
				Thread.CurrentThread.CurrentUICulture = Culture;
			
			Assembly asm = Assembly.GetExecutingAssembly();
			// Resource names are built from the assembly's simple name: an assembly named Foo
			// looks for Foo.OEM.Localized.LocalizedStrings. A ResourceManager finds its resources
			// only when a value is first looked up, so a wrong name fails then and not here.
			string baseName = asm.GetName().Name;
			BitmapResources = new BitmapResourceManager();
			LocalizedStrings = new ResourceManager(baseName + ".OEM.Localized.LocalizedStrings", asm);
			HelpTopicIds = new ResourceManager(baseName + ".OEM.Localized.HelpTopicIds", asm);
			
			// The "as" cast leaves a property null when the host returns null or an object of
			// another type, so callers must check each service before use.
			TreeServer = Server.QueryInterface("ITreeServer10") as ITreeServer10;
			StatusPaneServer = Server.QueryInterface("IStatusPaneServer10") as IStatusPaneServer10;
			QuestionDialogServer = Server.QueryInterface("IQuestionDialogServer10") as IQuestionDialogServer10;
			PropertyDialogServer = Server.QueryInterface("IPropertyDialogServer10") as IPropertyDialogServer10;
			ContextMenuServer = Server.QueryInterface("IContextMenuServer10") as IContextMenuServer10;

			WizardServer = Server.QueryInterface("IWizardServer10") as IWizardServer10;

			ConfigurationServer = Server.QueryInterface("IConfiguration10") as IConfiguration10;

			CommandLineServer = Server.QueryInterface("ICommandLineServer10") as ICommandLineServer10;

			HelpManager = Server.QueryInterface("IHelpServer10") as IHelpServer10;
		}

		void IPlugin.ClosePlugin()
		{
		}

		void IPlugin.FinalizePlugin()
		{
			// The other service properties keep their last values after this.
			PluginServer = null;
		}

		string IPlugin.PluginName
		{
			get { return "User Access Configuration"; }
		}

		string IPlugin.PluginVersion
		{
			get { return "1.0.0"; }
		}
		#endregion
	}
}
