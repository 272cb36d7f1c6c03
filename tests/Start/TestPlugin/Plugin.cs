using System.Globalization;
using VideoOS.Administrator.PluginInterfaces;

namespace StartTestPlugin
{
    /// <summary>
    /// A test plugin: keeps the culture that the framework hands it, as the program's plugins do.
    /// </summary>
    public class Plugin : IPlugin
    {
        public static CultureInfo Culture { get; private set; }

        void IPlugin.RegisterInterfaces(IPluginServer Server)
        {
        }

        void IPlugin.InitializePlugin(IPluginServer Server)
        {
            Culture = Server.Culture;
        }

        void IPlugin.ClosePlugin()
        {
        }

        void IPlugin.FinalizePlugin()
        {
        }

        string IPlugin.PluginName
        {
            get { return "Start test plugin"; }
        }

        string IPlugin.PluginVersion
        {
            get { return "1.0.0"; }
        }
    }
}
