using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace VideoOS.Administrator.PluginInterfaces
{
    /// <summary>
    /// How a help topic is shown.
    /// </summary>
    public enum HelpType
    {
        /// <summary>
        /// A topic of an HTML help file, by the node's Context id.
        /// </summary>
        HtmlHelp,
        /// <summary>
        /// A PDF document.
        /// </summary>
        PdfHelp,
        /// <summary>
        /// The search page of the help file.
        /// </summary>
        Search,
        /// <summary>
        /// The table of contents of the help file.
        /// </summary>
        TOC
    }

    /// <summary>
    /// What asked for help.
    /// </summary>
    public enum CallerType
    {
        /// <summary>
        /// The F1 key.
        /// </summary>
        F1,
        /// <summary>
        /// A menu item.
        /// </summary>
        Menu,
        /// <summary>
        /// A button.
        /// </summary>
        Button
    }

    /// <summary>
    /// A node of the help topic tree; enumerating it gives its children.
    /// </summary>
    public interface IHelpNode10 : IEnumerable
    {
        /// <summary>
        /// Gets or sets a child by id; setting it makes the child's Id and ParentId match.
        /// </summary>
        IHelpNode10 this[string id] { get; set; }

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        string Id { get; set; }

        /// <summary>
        /// Gets or sets the id of the parent.
        /// </summary>
        string ParentId { get; set; }

        /// <summary>
        /// Gets or sets the regular expression that matches the node in a help path.
        /// </summary>
        string RegularExpressionFragment { get; set; }

        /// <summary>
        /// Gets how the topic is shown.
        /// </summary>
        HelpType HelpType { get; }

        /// <summary>
        /// Gets the id of the registered help location (file).
        /// </summary>
        string HelpLocationId { get; }

        /// <summary>
        /// Gets the topic id in the help file.
        /// </summary>
        int Context { get; }
    }

    /// <summary>
    /// The help ("IHelpServer10").
    /// </summary>
    public interface IHelpServer10
    {
        /// <summary>
        /// Gets the root of the help topic tree.
        /// </summary>
        IHelpNode10 RootNode { get; }

        /// <summary>
        /// Registers the location (file) of a help location id.
        /// </summary>
        void RegisterHelpLocation(string id, string location);

        /// <summary>
        /// Shows the help topic of a control.
        /// </summary>
        void ShowHelp(Control control, string prefix, string subpath, CallerType callertype);
    }

    /// <summary>
    /// A service that can be restarted from the Services menu.
    /// </summary>
    public interface IService10
    {
        /// <summary>
        /// Gets the id.
        /// </summary>
        string Id { get; }

        /// <summary>
        /// Gets the group; "Hidden" keeps it out of the menu.
        /// </summary>
        string Group { get; }

        /// <summary>
        /// Gets the name shown in the menu.
        /// </summary>
        string DisplayText { get; }

        /// <summary>
        /// Gets the priority; each 10000 makes a group of the menu.
        /// </summary>
        int Priority { get; }

        /// <summary>
        /// Gets whether the service is restarted when the configuration is saved with restart.
        /// </summary>
        bool IsLinkedToConfiguration { get; }

        /// <summary>
        /// Restarts the service.
        /// </summary>
        void RestartService();
    }

    /// <summary>
    /// The services ("IServiceServer10").
    /// </summary>
    public interface IServiceServer10
    {
        /// <summary>
        /// Registers a service.
        /// </summary>
        void RegisterService(IService10 service);
    }

    /// <summary>
    /// Checks a licence.
    /// </summary>
    public interface ILicenseValidator10
    {
        /// <summary>
        /// Gets the id.
        /// </summary>
        string Id { get; }
    }

    /// <summary>
    /// The licence validators ("ILicenseServer10").
    /// </summary>
    public interface ILicenseServer10
    {
        /// <summary>
        /// Registers a licence validator.
        /// </summary>
        void RegisterLicenseValidator(ILicenseValidator10 validator);

        /// <summary>
        /// Gets a licence validator by id.
        /// </summary>
        ILicenseValidator10 this[string id] { get; }
    }

    /// <summary>
    /// Called after all command line arguments have been matched.
    /// </summary>
    /// <param name="ReferenceData">The data given at registration.</param>
    /// <param name="Shutdown">Set to end the application.</param>
    public delegate void PostCommandLineDelegate10(object ReferenceData, out bool Shutdown);

    /// <summary>
    /// The arguments not yet matched, seen by a command line parser.
    /// </summary>
    public interface ICommandArguments10
    {
        /// <summary>
        /// Gets up to count arguments after those already peeked.
        /// </summary>
        string[] PeekArguments(int count);

        /// <summary>
        /// Gets all arguments after those already peeked.
        /// </summary>
        string[] PeekArguments();

        /// <summary>
        /// Gets the next argument, or null.
        /// </summary>
        string PeekArgument();

        /// <summary>
        /// Starts peeking from the first argument again.
        /// </summary>
        void PeekReset();
    }

    /// <summary>
    /// Handles one command line argument.
    /// </summary>
    public interface ICommandLineParser10
    {
        /// <summary>
        /// Gets the argument handled, e.g. "-recover".
        /// </summary>
        string Argument { get; }

        /// <summary>
        /// Gets the help text printed for unknown arguments.
        /// </summary>
        string Help { get; }

        /// <summary>
        /// Handles the argument.
        /// </summary>
        /// <param name="Arguments">The arguments that follow it.</param>
        /// <param name="MatchedArguments">The number of following arguments used.</param>
        void MatchCommandLine(ICommandArguments10 Arguments, out int MatchedArguments);
    }

    /// <summary>
    /// The command line ("ICommandLineServer10").
    /// </summary>
    public interface ICommandLineServer10
    {
        /// <summary>
        /// Registers a parser of an argument.
        /// </summary>
        void RegisterCommandLineParser(ICommandLineParser10 CommandLineParser);

        /// <summary>
        /// Registers a delegate called after the command line has been matched.
        /// </summary>
        void RegisterPostMatchingDelegate(PostCommandLineDelegate10 Delegate, object ReferenceData, bool ForceAutoRecovery);
    }

    /// <summary>
    /// Reports the ports a plugin uses into a validator instance.
    /// </summary>
    public delegate void ReportPortsDelegate10(IPortValidatorInstance10 instance);

    /// <summary>
    /// A port setting of a host.
    /// </summary>
    public interface IPortSetting10
    {
        /// <summary>
        /// Gets the name of the setting.
        /// </summary>
        string Setting { get; }

        /// <summary>
        /// Gets or sets the host.
        /// </summary>
        string Host { get; set; }

        /// <summary>
        /// Gets or sets the port.
        /// </summary>
        int Port { get; set; }
    }

    /// <summary>
    /// A port setting in a conflict report.
    /// </summary>
    public interface IReadOnlyPortSetting10
    {
        /// <summary>
        /// Gets the name of the setting.
        /// </summary>
        string Setting { get; }

        /// <summary>
        /// Gets the host.
        /// </summary>
        string Host { get; }

        /// <summary>
        /// Gets the port.
        /// </summary>
        int Port { get; }
    }

    /// <summary>
    /// The settings that share one port.
    /// </summary>
    public interface IPortConflict10
    {
        /// <summary>
        /// Gets the conflicting settings.
        /// </summary>
        ICollection<IReadOnlyPortSetting10> ConflictingSettings { get; }

        /// <summary>
        /// Gets the port.
        /// </summary>
        int Port { get; }
    }

    /// <summary>
    /// The port conflicts of a host.
    /// </summary>
    public interface IPortConflictList10
    {
        /// <summary>
        /// Gets the conflicts.
        /// </summary>
        ICollection<IPortConflict10> Conflicts { get; }

        /// <summary>
        /// Gets whether a port is in conflict.
        /// </summary>
        bool HasConflict(int Port);
    }

    /// <summary>
    /// The port settings reported by all port owners.
    /// </summary>
    public interface IPortValidatorInstance10
    {
        /// <summary>
        /// Gets a setting by name.
        /// </summary>
        IPortSetting10 this[string Setting] { get; }

        /// <summary>
        /// Validates the ports of a host and reports the conflicts.
        /// </summary>
        bool Validate(string Host, out IPortConflictList10 Conflicts);

        /// <summary>
        /// Validates the ports of a host.
        /// </summary>
        bool Validate(string Host);

        /// <summary>
        /// Adds a setting.
        /// </summary>
        IPortSetting10 Add(string Setting);

        /// <summary>
        /// Adds a setting with its host and port.
        /// </summary>
        IPortSetting10 Add(string Setting, string Host, int Port);

        /// <summary>
        /// Removes a setting.
        /// </summary>
        void Remove(IPortSetting10 Setting);
    }

    /// <summary>
    /// The port validator ("IPortValidatorServer10").
    /// </summary>
    public interface IPortValidatorServer10
    {
        /// <summary>
        /// Registers a port owner.
        /// </summary>
        void RegisterPortOwner(ReportPortsDelegate10 PortOwner);

        /// <summary>
        /// Unregisters a port owner.
        /// </summary>
        void UnregisterPortOwner(ReportPortsDelegate10 PortOwner);

        /// <summary>
        /// Gets an instance filled by all port owners.
        /// </summary>
        IPortValidatorInstance10 GetInstance();
    }

    /// <summary>
    /// A file that the file server loads or saves, asking the user to retry on errors.
    /// </summary>
    public interface IFile10
    {
        /// <summary>
        /// Loads from the path.
        /// </summary>
        void DoLoad(string path);

        /// <summary>
        /// Saves to the path.
        /// </summary>
        void DoSave(string path);
    }

    /// <summary>
    /// File operations that ask the user to retry on errors ("IFileServer10").
    /// </summary>
    public interface IFileServer10
    {
        /// <summary>
        /// Loads a file.
        /// </summary>
        bool TryLoad(IFile10 file, string path);

        /// <summary>
        /// Loads a file; with ignore set no question is asked.
        /// </summary>
        bool TryLoad(IFile10 file, string path, bool ignore);

        /// <summary>
        /// Saves a file.
        /// </summary>
        bool TrySave(IFile10 file, string path);

        /// <summary>
        /// Deletes a file.
        /// </summary>
        bool TryDeleteFile(string path);

        /// <summary>
        /// Creates a directory.
        /// </summary>
        bool TryCreateDirectory(string path);

        /// <summary>
        /// Deletes a directory.
        /// </summary>
        bool TryDeleteDirectory(string path);
    }

    /// <summary>
    /// Writes log lines of one caller to all log providers.
    /// </summary>
    public interface ILogger10
    {
        /// <summary>
        /// Writes a line.
        /// </summary>
        void WriteLine(string message);

        /// <summary>
        /// Gets the caller id the lines are written under.
        /// </summary>
        string CallerId { get; }
    }

    /// <summary>
    /// A log: receives the lines of all loggers.
    /// </summary>
    public interface ILogProvider10 : IDisposable
    {
        /// <summary>
        /// Gets the id.
        /// </summary>
        string Id { get; }

        /// <summary>
        /// Writes a line.
        /// </summary>
        void WriteLine(string callerId, string message);
    }

    /// <summary>
    /// The logs ("ILogFactory10").
    /// </summary>
    public interface ILogFactory10
    {
        /// <summary>
        /// Registers a log provider.
        /// </summary>
        void RegisterProvider(ILogProvider10 logProvider);

        /// <summary>
        /// Gets the registered providers.
        /// </summary>
        IEnumerable<ILogProvider10> Providers { get; }

        /// <summary>
        /// Gets a provider by id.
        /// </summary>
        ILogProvider10 this[string id] { get; }

        /// <summary>
        /// Gets a logger named after the calling assembly.
        /// </summary>
        ILogger10 GetLogger();

        /// <summary>
        /// Gets a logger with a caller id.
        /// </summary>
        ILogger10 GetLogger(string callerId);
    }
}
