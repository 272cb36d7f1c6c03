/*
 * Stands for the root of a plain tree. It implements the tree-node and context interfaces
 * explicitly, and its identity comes from constant values and from a ContextIdentifier tagged with
 * "Type" = "Root". It has only a parameterless constructor, so its context never comes from
 * outside.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using VideoOS.Administrator.PluginInterfaces;

namespace VideoOS.Administrator.Framework.Tree
{
    class TreeRootNode : ITreeNode10, IContextIdentifier
    {
        string IBaseTreeNode10.DisplayText
        {
            // The root shows an empty label and no icon.
            get { return ""; }
        }
        string IBaseTreeNode10.NodeKey
        {
            get { throw new NotImplementedException(); }
        }
        Image IBaseTreeNode10.NodeIcon
        {
            get { return null; }
        }
        int IBaseTreeNode10.Priority
        {
            get { throw new NotImplementedException(); }
        }
        string IBaseTreeNode10.Id
        {
            // Id is the constant "Root", matching the "Type" value written in the constructor.
            get { return "Root"; }
        }
        bool IBaseTreeNode10.CheckBox
        {
            get { return false; }
        }
        CheckState IBaseTreeNode10.CheckState
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }
        bool IBaseTreeNode10.SelectParentOnDelete
        {
            get { return false; }
        }
        string ITreeNode10.ContextMenuId
        {
            get { throw new NotImplementedException(); }
        }
        string ITreeNode10.StatusPaneId
        {
            get { throw new NotImplementedException(); }
        }

        string ITreeNode10.PropertyDialogId
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// The root is never chosen as the node where the tree starts.
        /// </summary>
        bool ITreeNode10.DefaultStartNode
        {
            get { return false; }
        }

        /// <summary>
        /// The field initializer runs before the constructor body, so the identifier already exists
        /// when "Type" is written.
        /// </summary>
        private ContextIdentifier Identifier = new ContextIdentifier();

        public TreeRootNode()
        {
            Identifier["Type"] = "Root";
        }

        string IContextIdentifier.Type
        {
            // Returns the "Type" entry that the constructor set.
            get { return Identifier["Type"]; }
        }

        IDictionary<String,String> IContextIdentifier.Values
        {
            get { return Identifier.Values; }
        }

    }
}
