/*
 * Discovers, instantiates and drives plugins, and acts as the server they talk to. LoadPlugins
 * scans the plugins folder from a temporary AppDomain, creates each found class in the current
 * domain and unloads the scan domain. It then calls every plugin's RegisterInterfaces before any
 * InitializePlugin, so interfaces registered by any plugin can be found with QueryInterface during
 * initialization. FinalizePlugins and ClosePlugins later call each loaded plugin in list order.
 */
using System;
using System.Collections.Generic;
using VideoOS.Administrator.PluginInterfaces;
using System.Runtime.Remoting;
using System.Reflection;
using System.Security.Policy;
using System.Security.Permissions;
using VideoOS.Administrator.Configuration;

namespace VideoOS.Administrator.Framework.Plugins
{
	public class PluginManager:IPluginServer
	{
		/// <summary>
		/// Interfaces published by plugins, keyed by id; each id can hold only one object.
		/// </summary>
		private Dictionary<string, object> InterfaceDictionary_ = new Dictionary<string,object>();

		private List<IPlugin> PluginList_ = new List<IPlugin>();

        #region IPluginServer Members

        public System.Globalization.CultureInfo Culture { get; set; }

        public IEnumerable<IPlugin> GetPluginInfos()
        {
            return PluginList_;
        }

        public void RegisterInterface(string id, object obj)
        {
			// Throws ArgumentException when the id is already registered.
			InterfaceDictionary_.Add(id, obj);
        }

        public IContextIdentifier CreateContextIdentifier()
        {
            return new ContextIdentifier();
        }
        #endregion

        /// <summary>
        /// Loads all the plugins found in the plugins folder ("/plugins/")
        /// </summary>
        public void LoadPlugins()
        {
            // Create a domain with permissions for loading all assemblies in the binpath
            AppDomainSetup domainSetup = new AppDomainSetup();
            // The scan domain resolves assemblies from the current directory and its "plugins"
            // subfolder, and may not download code.
            domainSetup.ApplicationBase = System.Environment.CurrentDirectory;
            domainSetup.DisallowBindingRedirects = false;
            domainSetup.DisallowCodeDownload = true;
            domainSetup.PrivateBinPath = "plugins";

            AppDomain domain = AppDomain.CreateDomain("ScannerDomain", null, domainSetup);

            try
            {
                // We need to create a plugin-scanner in the scanner domain identified by the domain variable
                Assembly frameworkAssembly = System.Reflection.Assembly.GetExecutingAssembly();
                // The scanner runs inside the scan domain; only the assembly and class names it
                // returns are used here.
                PluginScanner scanner = domain.CreateInstanceAndUnwrap(
                                                                frameworkAssembly.FullName,
                                                                typeof(PluginScanner).FullName)
                                                                as PluginScanner;

                // If the scanner cannot be created, no plugins load, but registration and
                // initialization still run over an empty list.
                if (scanner != null)
                {
                    // Scan the plugins folder for plugins
                    IList<PluginInfo> pluginInfos = scanner.Scan("plugins");

                    // Each plugin class is created from its assembly path in the current domain,
                    // so it outlives the scan domain. Objects that are not IPlugin are dropped.
                    foreach (PluginInfo pluginInfo in pluginInfos)
                    {
                        // Dynamical load the assemblies containing the plugins
                        ObjectHandle handle = Activator.CreateInstanceFrom(pluginInfo.AssemblyName,
                                                                            pluginInfo.ClassName);

                        IPlugin plugin = handle.Unwrap() as IPlugin;
                        if (plugin != null)
                        {
                            PluginList_.Add(plugin);
                        }
                    }
                }
            }
            finally
            {
                // Unloads the scan domain even when scanning or instantiation throws.
                AppDomain.Unload(domain);
            }
            RegisterPluginInterfaces();
            InitializePlugins();
        }

		/// <summary>
		/// Let the plugins regiser their available interfaces on the IPluginService object
		/// </summary>
        private void RegisterPluginInterfaces()
        {
            foreach (IPlugin plugin in PluginList_)
            {
                plugin.RegisterInterfaces(this);
            }
        }

		/// <summary>
		/// Initialize all the plugins
		/// </summary>
        private void InitializePlugins()
        {
            foreach (IPlugin plugin in PluginList_)
            {
                plugin.InitializePlugin(this);
            }
        }

        /// <summary>
        /// Finalize all the plugins
        /// </summary>
        internal void FinalizePlugins()
        {
            foreach (IPlugin plugin in PluginList_)
            {
                plugin.FinalizePlugin();
            }
        }

        #region IPluginService Members

        System.Globalization.CultureInfo IPluginServer.Culture
        {
            get { return Culture; }
        }

		int IPluginServer.Version
		{
			get { return 1; }
		}

		public object QueryInterface(string id)
		{
			// An unknown id gives null instead of throwing.
			if (!InterfaceDictionary_.ContainsKey(id))
				return null;
			return InterfaceDictionary_[id];
		}

		public event EventHandler StartingMainForm;

		public void FireStartingMainform()
		{
			// Skipped when nobody has subscribed.
			if (StartingMainForm != null)
			{
				StartingMainForm(this, new EventArgs());
			}
		}
        

        #endregion

        internal void ClosePlugins()
        {
            foreach (IPlugin plugin in PluginList_)
            {
                plugin.ClosePlugin();
            }
        }
    }
}
