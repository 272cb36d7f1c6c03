/*
 * Stands for the root of a tab-based tree. Its tree-node and context members are implemented
 * explicitly, so callers reach them only through the interface types. Its identity comes from
 * fixed values and from a ContextIdentifier whose "Type" entry each constructor sets to "Root".
 * One constructor starts from a fresh identifier; the other builds it from a context the caller
 * passes in.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using VideoOS.Administrator.PluginInterfaces;

namespace VideoOS.Administrator.Framework.Tree
{
    class TabTreeRootNode : ITabTreeNode10, IContextIdentifier
    {
        string IBaseTreeNode10.DisplayText
        {
            get { throw new NotImplementedException(); }
        }
        /// <summary>
        /// NodeKey and Id both return the same fixed "Root" string, whichever constructor was used.
        /// </summary>
        string IBaseTreeNode10.NodeKey
        {
            get { return "Root"; }
        }
        Image IBaseTreeNode10.NodeIcon
        {
            get { throw new NotImplementedException(); }
        }
        int IBaseTreeNode10.Priority
        {
            get { throw new NotImplementedException(); }
        }
        string IBaseTreeNode10.Id
        {
            get { return "Root"; }
        }
        bool IBaseTreeNode10.CheckBox
        {
            // The root offers no check box, and deleting it does not move selection to a parent.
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

        /// <summary>
        /// Set in both constructors before any IContextIdentifier member can read it.
        /// </summary>
        ContextIdentifier Identifier;

        public TabTreeRootNode()
        {
            Identifier = new ContextIdentifier();
            Identifier["Type"] = "Root";
        }

        /// <summary>
        /// Builds the identifier from the caller's context, then writes the root marker on top of
        /// whatever that context supplies.
        /// </summary>
        public TabTreeRootNode(IContextIdentifier Context)
        {
            Identifier = new ContextIdentifier(Context);
            Identifier["Type"] = "Root";
        }

        string IContextIdentifier.Type
        {
            // Reads the same "Type" key that both constructors write.
            get { return Identifier["Type"]; }
        }

        IDictionary<String, String> IContextIdentifier.Values
        {
            get { return Identifier.Values; }
        }

        Control ITabTreeNode10.TabControl
        {
            get { throw new NotImplementedException(); }
        }

        Control ITabTreeNode10.TabButtonControl
        {
            get { throw new NotImplementedException(); }
        }

        void ITabTreeNode10.SaveConfigData(CancelEventArgs Cancel)
        {
            throw new NotImplementedException();
        }

        void ITabTreeNode10.LoadConfigData()
        {
            throw new NotImplementedException();
        }

        void ITabTreeNode10.Close()
        {
            throw new NotImplementedException();
        }
    }
}
