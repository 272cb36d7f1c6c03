using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using VideoOS.Administrator.PluginInterfaces;

namespace VideoOS.Administrator.SoftwareManagerPlugin.Tree
{
    /// <summary>
    /// A node of the plugin's part of the main tree. Its id is its type (the child node providers registered
    /// under it list its children), its key, its status pane and its context menu; its text is the id's entry in
    /// TreeStrings. The context values (Type and whatever the provider adds) identify the node.
    /// </summary>
    public class TreeNode : ITreeNode10
    {
        private readonly Dictionary<string, string> _values = new Dictionary<string, string>();
        private readonly string _id;
        private readonly int _priority;
        private readonly Image _image;
        private CheckState _checkState;

        /// <summary>
        /// Initializes a new instance of the <see cref="TreeNode"/> class.
        /// </summary>
        /// <param name="id">The node's type, key, status pane and context menu</param>
        /// <param name="priority">Its place among its siblings</param>
        /// <param name="image">Its icon</param>
        public TreeNode(string id, int priority, Image image)
        {
            _id = id;
            _priority = priority;
            _image = image;
            _values["Type"] = id;
        }

        /// <summary>
        /// The context values of the node
        /// </summary>
        public IDictionary<string, string> Values
        {
            get { return _values; }
        }

        string IContextIdentifier.Type
        {
            get { return _values["Type"]; }
        }

        string IBaseTreeNode10.DisplayText
        {
            get { return Plugin.TreeStrings.GetString(_id, Plugin.Culture); }
        }

        string IBaseTreeNode10.NodeKey
        {
            get { return _id; }
        }

        Image IBaseTreeNode10.NodeIcon
        {
            get { return _image; }
        }

        int IBaseTreeNode10.Priority
        {
            get { return _priority; }
        }

        string IBaseTreeNode10.Id
        {
            get { return _id; }
        }

        bool IBaseTreeNode10.CheckBox
        {
            get { return false; }
        }

        CheckState IBaseTreeNode10.CheckState
        {
            get { return _checkState; }
            set { _checkState = value; }
        }

        bool IBaseTreeNode10.SelectParentOnDelete
        {
            get { return false; }
        }

        string ITreeNode10.ContextMenuId
        {
            get { return _id; }
        }

        string ITreeNode10.StatusPaneId
        {
            get { return _id; }
        }

        string ITreeNode10.PropertyDialogId
        {
            get { return null; }
        }

        bool ITreeNode10.DefaultStartNode
        {
            get { return false; }
        }
    }
}
