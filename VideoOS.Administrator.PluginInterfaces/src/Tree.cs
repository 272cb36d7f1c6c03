using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace VideoOS.Administrator.PluginInterfaces
{
    /// <summary>
    /// The description of a node in a framework tree (the main tree or a property dialog's tab tree).
    /// The node is its own context: children are listed for it, and it is the key of its tree node.
    /// </summary>
    public interface IBaseTreeNode10 : IContextIdentifier
    {
        /// <summary>
        /// Gets the text shown for the node.
        /// </summary>
        string DisplayText { get; }

        /// <summary>
        /// Gets the key that finds the node in its tree.
        /// </summary>
        string NodeKey { get; }

        /// <summary>
        /// Gets the icon shown for the node.
        /// </summary>
        Image NodeIcon { get; }

        /// <summary>
        /// Gets the priority; nodes are ordered by it.
        /// </summary>
        int Priority { get; }

        /// <summary>
        /// Gets the node type id: the providers registered under this id list its children.
        /// </summary>
        string Id { get; }

        /// <summary>
        /// Gets whether the node shows a check box.
        /// </summary>
        bool CheckBox { get; }

        /// <summary>
        /// Gets or sets the state of the check box.
        /// </summary>
        CheckState CheckState { get; set; }

        /// <summary>
        /// Gets whether the parent is selected when the node is deleted while selected.
        /// </summary>
        bool SelectParentOnDelete { get; }
    }

    /// <summary>
    /// A node of the main tree.
    /// </summary>
    public interface ITreeNode10 : IBaseTreeNode10
    {
        /// <summary>
        /// Gets the id of the node's context menu.
        /// </summary>
        string ContextMenuId { get; }

        /// <summary>
        /// Gets the id of the status pane shown when the node is selected.
        /// </summary>
        string StatusPaneId { get; }

        /// <summary>
        /// Gets the id of the property dialog opened for the node.
        /// </summary>
        string PropertyDialogId { get; }

        /// <summary>
        /// Gets whether the node is selected when the tree is built.
        /// </summary>
        bool DefaultStartNode { get; }
    }

    /// <summary>
    /// A tab (node of the tab tree) of a property dialog.
    /// </summary>
    public interface ITabTreeNode10 : IBaseTreeNode10
    {
        /// <summary>
        /// Gets the control shown as the tab's content.
        /// </summary>
        Control TabControl { get; }

        /// <summary>
        /// Gets the control shown in the tab's button area.
        /// </summary>
        Control TabButtonControl { get; }

        /// <summary>
        /// Writes the tab's controls to the configuration; set Cancel to stay on the tab.
        /// </summary>
        void SaveConfigData(CancelEventArgs Cancel);

        /// <summary>
        /// Fills the tab's controls from the configuration.
        /// </summary>
        void LoadConfigData();

        /// <summary>
        /// Called when the property dialog is closed.
        /// </summary>
        void Close();
    }

    /// <summary>
    /// Lists the children of the nodes of one node type.
    /// </summary>
    /// <typeparam name="T">The node type of the tree.</typeparam>
    public interface IBaseTreeChildNodeProvider10<T> where T : IBaseTreeNode10
    {
        /// <summary>
        /// Gets the id of the node type whose children this provider lists.
        /// </summary>
        string Id { get; }

        /// <summary>
        /// Lists the children of a node.
        /// </summary>
        /// <param name="Context">The parent node.</param>
        /// <param name="NodeList">Receives the child nodes.</param>
        /// <param name="IsChildListComplete">False while children are still being collected.</param>
        void ListTreeNodeChildren(IContextIdentifier Context, IList<T> NodeList, out bool IsChildListComplete);
    }

    /// <summary>
    /// Lists children of the main tree.
    /// </summary>
    public interface ITreeChildNodeProvider10 : IBaseTreeChildNodeProvider10<ITreeNode10>
    {
    }

    /// <summary>
    /// The main tree ("ITreeServer10").
    /// </summary>
    public interface ITreeServer10
    {
        /// <summary>
        /// Registers a provider of child nodes; several providers may share a node type id.
        /// </summary>
        void RegisterTreeChildNodeProvider(ITreeChildNodeProvider10 Provider);
    }

    /// <summary>
    /// Lists the tabs of a property dialog.
    /// </summary>
    public interface IPropertyDialogTabProvider10 : IBaseTreeChildNodeProvider10<ITabTreeNode10>
    {
        /// <summary>
        /// Gets the id of the property dialog the tabs belong to.
        /// </summary>
        string DialogId { get; }

        /// <summary>
        /// Gets the caption of the dialog, or null or empty to keep it.
        /// </summary>
        string DisplayText { get; }

        /// <summary>
        /// Called when the dialog has been shown.
        /// </summary>
        void OnShow();

        /// <summary>
        /// Called when the dialog is hidden.
        /// </summary>
        void OnHide();
    }

    /// <summary>
    /// The property dialogs ("IPropertyDialogServer10").
    /// </summary>
    public interface IPropertyDialogServer10
    {
        /// <summary>
        /// Registers a provider of tabs.
        /// </summary>
        void RegisterPropertyDialog(IPropertyDialogTabProvider10 Provider);

        /// <summary>
        /// Shows a property dialog; true when it was closed with OK.
        /// </summary>
        bool ShowPropertyDialog(string id, IContextIdentifier Context);

        /// <summary>
        /// Selects a tab of the visible property dialog.
        /// </summary>
        bool SelectTab(string TabId);
    }

    /// <summary>
    /// A status pane: the content shown beside the tree for the selected node.
    /// </summary>
    public interface IStatusPane10
    {
        /// <summary>
        /// Gets the id the tree nodes name as their StatusPaneId.
        /// </summary>
        string Id { get; }

        /// <summary>
        /// Creates the pane's control for a context.
        /// </summary>
        void PreparePane(IContextIdentifier Context, out Control Panel);

        /// <summary>
        /// Writes the pane's changes to the configuration; set Cancel to keep the pane.
        /// </summary>
        void SaveConfigData(IContextIdentifier Context, Control Panel, CancelEventArgs Cancel);

        /// <summary>
        /// Fills the pane from the configuration.
        /// </summary>
        void LoadConfigData(IContextIdentifier Context, Control Panel);

        /// <summary>
        /// Closes the pane; the control is not used afterwards.
        /// </summary>
        void ClosePane(IContextIdentifier Context, Control Panel);

        /// <summary>
        /// Called when the configuration has changed.
        /// </summary>
        void ConfigDataChanged(IContextIdentifier Context, Control Panel);
    }

    /// <summary>
    /// The status panes ("IStatusPaneServer10").
    /// </summary>
    public interface IStatusPaneServer10
    {
        /// <summary>
        /// Registers a status pane; false when its id is taken.
        /// </summary>
        bool RegisterStatusPane(IStatusPane10 Pane);
    }
}
