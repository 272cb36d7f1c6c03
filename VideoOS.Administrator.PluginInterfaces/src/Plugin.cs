using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;

namespace VideoOS.Administrator.PluginInterfaces
{
    /// <summary>
    /// Implemented by every plugin class; the framework creates one instance per plugin class found
    /// in the plugins folder.
    /// </summary>
    public interface IPlugin
    {
        /// <summary>
        /// Called on every plugin before any plugin is initialized, so a plugin can register the
        /// interfaces it offers to the other plugins.
        /// </summary>
        void RegisterInterfaces(IPluginServer Server);

        /// <summary>
        /// Called once all plugins have registered their interfaces.
        /// </summary>
        void InitializePlugin(IPluginServer Server);

        /// <summary>
        /// Called when the framework closes, before the configuration shuts down.
        /// </summary>
        void ClosePlugin();

        /// <summary>
        /// Called last, after the configuration and all threads are shut down.
        /// </summary>
        void FinalizePlugin();

        /// <summary>
        /// Gets the name of the plugin.
        /// </summary>
        string PluginName { get; }

        /// <summary>
        /// Gets the version of the plugin.
        /// </summary>
        string PluginVersion { get; }
    }

    /// <summary>
    /// The framework side handed to the plugins: gives access to the framework's servers by name.
    /// </summary>
    public interface IPluginServer
    {
        /// <summary>
        /// Gets the culture the user interface runs in.
        /// </summary>
        CultureInfo Culture { get; }

        /// <summary>
        /// Gets the version of the plugin server.
        /// </summary>
        int Version { get; }

        /// <summary>
        /// Gets a registered interface by its id (e.g. "ITreeServer10"), or null.
        /// </summary>
        object QueryInterface(string id);

        /// <summary>
        /// Registers an interface under an id, so that other plugins can query it.
        /// </summary>
        void RegisterInterface(string id, object obj);

        /// <summary>
        /// Creates an empty context identifier.
        /// </summary>
        IContextIdentifier CreateContextIdentifier();

        /// <summary>
        /// Gets the loaded plugins.
        /// </summary>
        IEnumerable<IPlugin> GetPluginInfos();

        /// <summary>
        /// Raised when the main form has been shown.
        /// </summary>
        event EventHandler StartingMainForm;
    }

    /// <summary>
    /// Identifies an object (a tree node, a menu, a dialog) by a set of named values.
    /// </summary>
    public interface IContextIdentifier
    {
        /// <summary>
        /// Gets the type of the context, the value named "Type".
        /// </summary>
        string Type { get; }

        /// <summary>
        /// Gets all the values of the context.
        /// </summary>
        IDictionary<string, string> Values { get; }
    }

    /// <summary>
    /// Counts how often features are used; registered as "IApplicationStatistics10" when present.
    /// </summary>
    public interface IApplicationStatistics10
    {
        /// <summary>
        /// Counts one use of a feature.
        /// </summary>
        void CountFeatureUsage(string Feature, string Detail);
    }

    /// <summary>
    /// Supplies the image of the splash screen; named by the "ISplashScreenImageProvider10" app setting.
    /// </summary>
    public interface ISplashScreenImageProvider10
    {
        /// <summary>
        /// Gets the splash screen image.
        /// </summary>
        Image GetSplashScreenImage();
    }

    /// <summary>
    /// A provider of logins to the managed system.
    /// </summary>
    public interface ILoginProvider10
    {
    }

    /// <summary>
    /// Shuts the application down without user intervention ("IShutdown10").
    /// </summary>
    public interface IShutdown10
    {
        /// <summary>
        /// Shuts the application down.
        /// </summary>
        /// <param name="Save">Save all configuration changes first.</param>
        /// <param name="RestartServices">Restart the configured services afterwards.</param>
        void Shutdown(bool Save, bool RestartServices);
    }
}
