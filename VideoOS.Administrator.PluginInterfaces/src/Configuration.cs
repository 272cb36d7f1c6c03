using System;
using System.Collections.Generic;
using System.Globalization;

namespace VideoOS.Administrator.PluginInterfaces
{
    /// <summary>
    /// A node of the configuration tree: holds either a text value or child nodes.
    /// </summary>
    public interface IConfigurationNode10
    {
        /// <summary>
        /// Gets the node at a path ("a/b", "/a/b" from the top, ".." for the parent), creating it if missing.
        /// </summary>
        IConfigurationNode10 this[string index] { get; }

        /// <summary>
        /// Creates a child named by a format with a free number as {0}.
        /// </summary>
        IConfigurationNode10 CreateNamedNode(string nameformat);

        /// <summary>
        /// Gets the children that hold a value somewhere below.
        /// </summary>
        IEnumerable<IConfigurationNode10> Children { get; }

        /// <summary>
        /// Gets the name; a node without a value ends in "/".
        /// </summary>
        string NodeName { get; }

        /// <summary>
        /// Gets the path from the top.
        /// </summary>
        string NodePath { get; }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        string Value { get; set; }

        /// <summary>
        /// Gets whether the node holds a value.
        /// </summary>
        bool HasValue { get; }

        /// <summary>
        /// Gets whether a child exists.
        /// </summary>
        bool HasNode(string nodeid);
    }

    /// <summary>
    /// The configuration store ("IConfiguration10"): the tree, its locks and its change event.
    /// </summary>
    public interface IConfiguration10
    {
        /// <summary>
        /// Gets the top node of the configuration.
        /// </summary>
        IConfigurationNode10 RootNode { get; }

        /// <summary>
        /// Takes the read lock (nests).
        /// </summary>
        void BeginRead();

        /// <summary>
        /// Releases the read lock.
        /// </summary>
        void EndRead();

        /// <summary>
        /// Takes the write lock (nests).
        /// </summary>
        void BeginWrite();

        /// <summary>
        /// Releases the write lock.
        /// </summary>
        void EndWrite();

        /// <summary>
        /// Raised when the configuration has changed.
        /// </summary>
        event EventHandler ConfigurationChanged;
    }

    /// <summary>
    /// The kind of a configuration change.
    /// </summary>
    public enum ChangeTypes
    {
        /// <summary>
        /// A value was added.
        /// </summary>
        Added,
        /// <summary>
        /// A value was changed.
        /// </summary>
        Modified,
        /// <summary>
        /// A value was removed.
        /// </summary>
        Removed
    }

    /// <summary>
    /// One difference between two configuration trees ("IConfigurationChange10").
    /// </summary>
    public interface IConfigurationChange10
    {
        /// <summary>
        /// Gets the kind of change.
        /// </summary>
        ChangeTypes ChangeType { get; }

        /// <summary>
        /// Gets the path of the changed node.
        /// </summary>
        string NodePath { get; }

        /// <summary>
        /// Gets the node before the change, or null.
        /// </summary>
        IConfigurationNode10 OldNode { get; }

        /// <summary>
        /// Gets the node after the change, or null.
        /// </summary>
        IConfigurationNode10 NewNode { get; }
    }

    /// <summary>
    /// Formats the log line of a change.
    /// </summary>
    /// <param name="Description">The descriptor whose Regex matched.</param>
    /// <param name="ChangeType">The kind of change.</param>
    /// <param name="Culture">The culture of the text.</param>
    /// <param name="Args">Old node, new node, then per regex group its text and old and new subnodes.</param>
    public delegate string FormatStringDelegate10(IConfigurationChangedLogDescription10 Description, ChangeTypes ChangeType, CultureInfo Culture, List<object> Args);

    /// <summary>
    /// Describes the log line of the changes whose node path matches a regular expression.
    /// </summary>
    public interface IConfigurationChangedLogDescription10
    {
        /// <summary>
        /// Gets the regular expression matched against the node path.
        /// </summary>
        string Regex { get; }

        /// <summary>
        /// Gets a formatter used instead of the format strings, or null.
        /// </summary>
        FormatStringDelegate10 DoFormatString { get; }

        /// <summary>
        /// Gets the format of an added value.
        /// </summary>
        string GetAddedFormatString(CultureInfo Culture);

        /// <summary>
        /// Gets the format of a changed value.
        /// </summary>
        string GetModifiedFormatString(CultureInfo Culture);

        /// <summary>
        /// Gets the format of a removed value.
        /// </summary>
        string GetDeletedFormatString(CultureInfo Culture);
    }

    /// <summary>
    /// A saved state of the configuration that can be returned to.
    /// </summary>
    public interface IRestorePoint10
    {
        /// <summary>
        /// Gets when it was made.
        /// </summary>
        DateTime Timestamp { get; }

        /// <summary>
        /// Gets its description.
        /// </summary>
        string Description { get; }

        /// <summary>
        /// Returns the configuration to this state.
        /// </summary>
        void Restore();

        /// <summary>
        /// Gets the restore points made within this one's level.
        /// </summary>
        IEnumerable<IRestorePoint10> RestorePoints { get; }
    }

    /// <summary>
    /// The restore points of one run of the application.
    /// </summary>
    public interface IRestorePointSession10
    {
        /// <summary>
        /// Gets the restore points.
        /// </summary>
        IEnumerable<IRestorePoint10> RestorePoints { get; }
    }
}
