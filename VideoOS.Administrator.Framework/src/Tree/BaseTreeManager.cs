using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using VideoOS.Administrator.PluginInterfaces;

namespace VideoOS.Administrator.Framework.Tree
{
    /// <summary>
    /// Manage tree components of <see cref="VideoOS.Administrator.PluginInterfaces.IBaseTreeNode10"/> nodes.
    /// 
    /// Auto-refreshes, selection changes, UI exception handling.
    /// 
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class BaseTreeManager<T> : ManagerBase where T : IBaseTreeNode10
    {
        /// <summary>
        /// All <see cref="TreeNodeType{T}"/> used in the tree.
        /// 
        /// Key = Unique TreeNode Id (ITreeNodeDescription.TreeNodeId)
        /// Value = TreeNodeType object that defines type parameters.
        /// </summary>
        public Dictionary<string, TreeNodeType<T>> TreeNodeTypes = new Dictionary<string, TreeNodeType<T>>();

        /// <summary>
        /// Arguments passed on by the OnBuildTreeNode event.
        /// </summary>
        /// <param name="Node">Node to build (etc populate child nodes).</param>
        public delegate void BuildTreeNodeDelegate(BaseTreeNode<T> Node);
        /// <summary>
        /// Internal event raised when the <see cref="BaseTreeNode{T}"/> needs to be populated with child nodes.
        /// 
        /// Only called on nodes that are added to the tree.
        /// </summary>
        public event BuildTreeNodeDelegate OnBuildTreeNode;

        /// <summary>
        /// Inherited override to populate built nodes.
        /// </summary>
        /// <param name="Node"></param>
        protected virtual void DoBuildTreeNode(BaseTreeNode<T> Node)
        {
        }

        /// <summary>
        /// Raise the <see cref="OnBuildTreeNode"/> event.
        /// </summary>
        /// <param name="Node"></param>
        public void FireBuildTreeNode(BaseTreeNode<T> Node)
        {
            // The subclass override runs before external handlers, so handlers see the node as the
            // override left it.
            DoBuildTreeNode(Node);
            if (OnBuildTreeNode != null)
                OnBuildTreeNode(Node);
        }

        /// <summary>
        /// The Windows.Form object (tree control, listview, combobox, ...) used for Invoke/BeginInvoke.
        /// 
        /// Also if the owner object is removed/hidden then no handling of refresh would be done...
        /// 
        /// Will be used to synchronize refresh events/update of the tree.
        /// </summary>
        public Control Control { get; set; }

        /// <summary>
        /// True if node types other than the root are defined; false if the tree is actually used as a linear list.
        /// </summary>
        public bool IsTree
        {
            // Case-insensitive: a type keyed "root" or "ROOT" also counts as the root and does not
            // make this a tree.
            get
            {
                foreach (string id in TreeNodeTypes.Keys)
                {
                    if (string.Compare(id, "Root", true) != 0)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Arguments for listing the child nodes of a context.
        /// </summary>
        /// <param name="Context">Context to list children of.</param>
        /// <param name="NodeList">List receiving the child nodes.</param>
        public delegate void ListTreeNodeChildrenDelegate(IContextIdentifier Context, IList<T> NodeList);

        /// <summary>
        /// Tell the manager to start listen to events.
        /// 
        /// Tie in the tree control requestes into the background worker threads...
        /// Start to populate (build) the tree from the root node.
        /// </summary>
        public virtual void BuildTree()
        {
            // Activation comes first so configuration changes raised during the first build still
            // reach Invalidate.
            Activate();
            ActualBuild();
        }

        /// <summary>
        /// Signal the manager to stop listen to events.
        /// 
        /// Clears the tree of built nodes.
        /// </summary>
        public virtual void ReleaseTree()
        {
            // Only the root's children are cleared; the root node itself and its description stay
            // for the next BuildTree.
            DeActivate();
            RootNode.ChildNodes.Clear();
        }

        /// <summary>
        /// This is called by BeginInvoke of the ownering UI component object (tree, combobox, whatever) and executed 
        /// in the correct thread of that object.
        /// 
        /// Also the warning: (se remarks)
        /// 
        /// null parameter needed to satisfy BeginInvoke/Invoke.
        /// </summary>
        /// <param name="none"></param>
        /// <remarks>
        /// <para>ManagerInvalidated (...) should not be called from within Invoke or BeginInvoke in the control object for the tree.</para>
        /// 
        /// <para>If you call Invoke/BeginInvoke on the tree control object and fire off an event that results in the 
        /// current call to ManagerInvalidated - the method will defer to InvokeRequired (true) which will again result in a 
        /// call to BeginInvoke when run in the correct thread...</para>
        /// 
        /// <para>Root call is to Invalidate(nnn)...</para>
        /// </remarks>
        void InvalidateWorkerMethodInvoked(object none)
        {
            // A request that was already served by an earlier queued call finds the flag cleared
            // and returns without taking the write lock.
            if (!needsbuild)
                return;

            try
            {
                FrameworkManagers.ConfigurationManager.BeginWrite();
                try
                {
                    // Checked again under the write lock because another thread may have set or
                    // consumed the flag between the first test and BeginWrite.
                    if (needsbuild)
                    {
                        // Cleared before building so an Invalidate raised during the build sets it
                        // again and schedules one more rebuild instead of being lost.
                        needsbuild = false;
                        ActualBuild();
                    }

                    // Runs even when no rebuild happened here, so a pending reselect request is
                    // still honoured.
                    if (OnReloadSelectNode != null)
                    {
                        // An id that no longer exists falls back to the first top-level child;
                        // with no children nothing is selected, but the request is still cleared.
                        if (RootNode.FindNode(OnReloadSelectNode) != null)
                            SelectNode(RootNode.FindNode(OnReloadSelectNode));
                        else
                        {
                            // Find first node and select it...
                            foreach (BaseTreeNode<T> first in RootNode.ChildNodes.Values)
                            {
                                SelectNode(first);
                                break;
                            }
                        }
                        // The request is consumed once, whether or not the named node was found.
                        OnReloadSelectNode = null;
                    }
                }
                finally
                {
                    // The read-write lock is not re-entrant by the shape of this code: ActualBuild
                    // and SelectNode also call BeginWrite, so ConfigurationManager must allow
                    // nested writes from the same thread.
                    FrameworkManagers.ConfigurationManager.EndWrite();
                }

            }
            catch (InvalidOperationException) // invalid configuration is thrown...
            {
            }
        }

        /// <summary>
        /// Invalidate the state of manager with re-build of the tree.
        /// 
        /// NOTE! This may cause a BeginInvoke of the control object (re-building the tree in the correct thread) 
        /// so do not call during actions in tree - expect re-build sometime soon after returns!
        /// </summary>
        /// <param name="Synchronous"></param>
        void InvalidateWorkerMethod(bool Synchronous)
        {
            if (!needsbuild)
                return;

            // Invoke and BeginInvoke take an argument array; passing the null object gives the
            // WaitCallback its single null argument.
            object none = null;
            if (Synchronous)
            {
                // Synchronous path: the caller waits until the UI thread has finished the rebuild.
                Control.Invoke(new WaitCallback(InvalidateWorkerMethodInvoked), none);
            }
            else
            {
                // Asynchronous path: the rebuild is queued on the UI thread and this returns at
                // once.
                Control.BeginInvoke(new WaitCallback(InvalidateWorkerMethodInvoked), none);
            }
        }

        /// <summary>
        /// Callback for onReload select scenario.
        /// </summary>
        public string OnReloadSelectNode
        {
            // Read under the configuration lock because a non-UI thread may set it while the UI
            // thread consumes it.
            get
            {
                FrameworkManagers.ConfigurationManager.BeginRead();
                try
                {
                    return OnReloadSelectNode_;
                }
                finally
                {
                    FrameworkManagers.ConfigurationManager.EndRead();
                }
            }
            set
            {
                FrameworkManagers.ConfigurationManager.BeginWrite();
                try
                {
                    OnReloadSelectNode_ = value;
                }
                finally
                {
                    FrameworkManagers.ConfigurationManager.EndWrite();
                }
            }
        }

        /// <summary>
        /// Volatile because it is written from any calling thread and read on the UI thread without
        /// a lock.
        /// </summary>
        volatile bool needsbuild;
        string OnReloadSelectNode_;

        /// <summary>
        /// Ask the manager to re-build the state of the tree.
        /// </summary>
        public void Invalidate()
        {
            // Set before the handle check so a request made before the control exists is kept and
            // served by a later Invalidate.
            needsbuild = true;
            // Without a window handle Invoke/BeginInvoke would throw, so nothing is scheduled and
            // the tree is built only on the next call.
            if (Control.IsHandleCreated)
            {
                // external thread (should be the thread of the control object...
                if (Control.InvokeRequired)
                {
                    try
                    {
                        // Throws when the current thread cannot take configuration access itself;
                        // that case waits on the UI thread with Invoke, otherwise BeginInvoke is
                        // used so the caller does not block.
                        FrameworkManagers.ConfigurationManager.VerifyAccess(true, true);
                    }
                    catch (InvalidOperationException) // needs worker access
                    {
                        InvalidateWorkerMethod(true);
                        return;
                    }
                    InvalidateWorkerMethod(false);
                }
                else
                {
                    // Already on the UI thread: rebuild inline, which is why Invalidate must not
                    // be called while the tree is being iterated.
                    InvalidateWorkerMethodInvoked(null);
                }
            }
        }

        #region Implementation

        object UpdateLock = new object();
        object BuildTreeLock = new object();
        void ActualBuild()
        {
            // Begin/End update events are nested inside the configuration write lock and always
            // paired, even when a provider throws.
            FrameworkManagers.ConfigurationManager.BeginWrite();
            try
            {
                FireBeginUpdateEvent();
                try
                {
                    lock (UpdateLock)
                    {
                        // A fresh UniqueUpdateObject per pass marks every node seen in this build;
                        // nodes still holding an older one are removed.
                        BuildTreeNode(RootNode);
                    }
                }
                finally
                {
                    FireEndUpdateEvent();
                }
            }
            finally
            {
                FrameworkManagers.ConfigurationManager.EndWrite();
            }
        }
        protected override void ConfigurationChanged()
        {
            Invalidate();
        }

        private string ListContext(IContextIdentifier Context)
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, string> kv in Context.Values)
            {
                sb.AppendFormat("{0} = {1}, ", kv.Key, kv.Value);
            }
            return sb.ToString();
        }


        /// <summary>
        /// Observer on a object ref (<see cref="DeletingReferenceNode"/>) to identify where we would select instead...
        /// </summary>
        public bool DeletingSelectedNode
        {
            get
            {
                return DeletingSelectedNode_;
            }
            set
            {
                DeletingSelectedNode_ = value;
                // Setting true fires the event with the still-current SelectedNode, before
                // HandleDeleteSelectedNode sets it to null.
                if (DeletingSelectedNode)
                    FireDeleteSelectedTreeNodeEvent();
            }
        }

        void HandleDeleteSelectedNode(BaseTreeNode<T> Node, object uniqueupdateobject)
        {
            // Cleared first so that SelectNode below never compares equal to the node being
            // deleted and always fires selection.
            SelectedNode = null; // This avoids SelectGroup or remembering the selected guys....
            BaseTreeNode<T> survivorBeforeDeleted = null;
            bool deletedNodeFound = false;
            // Children are enumerated in dictionary order: the sibling that still exists and
            // follows the deleted reference node wins, else the nearest surviving sibling before
            // it, else the parent.
            foreach (BaseTreeNode<T> tn in Node.ChildNodes.Values)
            {
                if (tn.UniqueUpdateObject == uniqueupdateobject) // we may still be looking for the deleted guy
                {
                    if (deletedNodeFound)
                    {
                        DeletingSelectedNode = false;
                        DeletingReferenceNode = null;
                        SelectNode(tn);
                        return;
                    }
                    survivorBeforeDeleted = tn;
                }
                else
                {
                    if (DeletingReferenceNode == tn)
                        deletedNodeFound = true;
                }
            }
            if (survivorBeforeDeleted != null)
            {
                DeletingSelectedNode = false;
                DeletingReferenceNode = null;
                SelectNode(survivorBeforeDeleted);
            }
            else
            {   // Select the ParentGroup
                DeletingSelectedNode = false;
                DeletingReferenceNode = null;
                SelectNode(Node); // last option
            }
        }

        void BuildTreeNode(BaseTreeNode<T> Node)
        {
            // Compared by reference, so each new object is distinct from every earlier pass.
            uniqueupdateobject = new object();
            Changed = false;
            _BuildTreeNode(Node);
        }

        BaseTreeNode<T> DeletingReferenceNode;

        object uniqueupdateobject;

        void _BuildTreeNode(BaseTreeNode<T> Node)
        {
            bool isChildComplete = true;
            if (TreeNodeTypes.ContainsKey(Node.TreeNodeDescription.Id))
            {
                // Search - add ChildNodes from builds of nodes and fire the update...
                foreach (IBaseTreeChildNodeProvider10<T> prov in TreeNodeTypes[Node.TreeNodeDescription.Id].ChildNodeProviders)
                {
                    IList<T> childnodes = new List<T>();
                    bool isChildSubtreeComplete;
                    prov.ListTreeNodeChildren(Node.TreeNodeDescription, childnodes, out isChildSubtreeComplete);
                    // One incomplete provider makes the whole child list incomplete.
                    isChildComplete &= isChildSubtreeComplete;
                    foreach (T childnode in childnodes)
                    {
                        // A child whose id has "HideTab_<id>" set to exactly "1" in the root
                        // context is skipped, and so is later removed as stale if it existed.
                        if (RootNode.TreeNodeDescription is IContextIdentifier &&
                            ((IContextIdentifier)RootNode.TreeNodeDescription).Values.ContainsKey("HideTab_" + childnode.Id) &&
                            ((IContextIdentifier)RootNode.TreeNodeDescription).Values["HideTab_" + childnode.Id] == "1")
                        {
                            continue;
                        }
                        // Keyed by the description itself, so a provider must return descriptions
                        // that compare equal across passes to keep a node instead of re-adding it.
                        if (Node.ChildNodes.ContainsKey(childnode))
                        {
                            // Update
                            BaseTreeNode<T> BaseTreeNode;

                            BaseTreeNode = Node.ChildNodes[childnode];
                            BaseTreeNode.TreeNodeDescription = childnode;
                            BaseTreeNode.UniqueUpdateObject = uniqueupdateobject;
                            FireUpdateTreeNodeEvent(BaseTreeNode);
                            // Existing nodes are rebuilt recursively but FireBuildTreeNode is
                            // raised only for newly added nodes.
                            _BuildTreeNode(BaseTreeNode);
                        }
                        else
                        {
                            // Add
                            BaseTreeNode<T> BaseTreeNode = new BaseTreeNode<T>();

                            BaseTreeNode.TreeNodeDescription = childnode;
                            BaseTreeNode.UniqueUpdateObject = uniqueupdateobject;
                            Node.ChildNodes.Add(childnode, BaseTreeNode);
                            FireAddTreeChildNodeEvent(Node, BaseTreeNode);
                            _BuildTreeNode(BaseTreeNode);
                            // Raised after the subtree is built, so handlers see the node with its
                            // children.
                            FireBuildTreeNode(BaseTreeNode);
                        }
                    }
                }
                if (Node.IsChildListComplete != isChildComplete)
                {
                    Node.IsChildListComplete = isChildComplete;
                    FireUpdateTreeNodeEvent(Node);
                }
            }
            else
            {
                // A node whose type has no providers always reports a complete child list and is
                // updated every pass.
                Node.IsChildListComplete = true;
                FireUpdateTreeNodeEvent(Node);
            }
            List<BaseTreeNode<T>> nodesToRemove = new List<BaseTreeNode<T>>();
            foreach (BaseTreeNode<T> tn in Node.ChildNodes.Values)
            {
                if (tn.UniqueUpdateObject != uniqueupdateobject)
                {
                    // HasChildNode covers the selection lying anywhere below a stale node.
                    if (SelectedNode != null &&
                        (SelectedNode == tn || tn.HasChildNode(SelectedNode, int.MaxValue)))
                    {
                        // Handle select last (just before null)...
                        if (tn.TreeNodeDescription.SelectParentOnDelete)
                        {
                            SelectNode(Node);
                        }
                        else
                        {
                            DeletingReferenceNode = tn;
                            DeletingSelectedNode = true;
                        }
                    }
                    nodesToRemove.Add(tn);
                }
            }
            // Replacement selection is chosen before any stale node is removed, so the reference
            // node can still be found among the children.
            if (DeletingSelectedNode) // there has been a Select-null, and the reference node has been found...
                HandleDeleteSelectedNode(Node, uniqueupdateobject);
            foreach (BaseTreeNode<T> tn in nodesToRemove)
            {
                RecursiveDeleteNode(Node, tn);
            }
        }
        void RecursiveDeleteNode(BaseTreeNode<T> ParentNode, BaseTreeNode<T> Node)
        {
            // Copied to an array because the recursive calls remove entries from this dictionary
            // while it is enumerated.
            BaseTreeNode<T>[] BaseTreeNodes = new BaseTreeNode<T>[Node.ChildNodes.Count];
            Node.ChildNodes.Values.CopyTo(BaseTreeNodes, 0);
            foreach (BaseTreeNode<T> node in BaseTreeNodes)
            {
                RecursiveDeleteNode(Node, node);
            }
            // Children are removed before their parent, and each remove event fires while the node
            // is still in its parent's dictionary.
            FireRemoveTreeChildNodeEvent(ParentNode, Node);
            ParentNode.ChildNodes.Remove(Node.TreeNodeDescription);
        }

        #endregion

        /// <summary>
        /// The chosen default node. Will have precidence over the <see cref="RootNode"/>'s <see cref="TreeNodeDescription.Priority"/>.
        /// </summary>
        public BaseTreeNode<T> DefaultStartNode { get; set; }

        /// <summary>
        /// Delegate argument from <see cref="AddTreeChildNodeEvent"/>
        /// </summary>
        /// <param name="Parent">Parent node to the Child.</param>
        /// <param name="Child">Child to Parent node.</param>
        public delegate void AddTreeChildNodeDelegate(BaseTreeNode<T> Parent, BaseTreeNode<T> Child);

        /// <summary>
        /// Event raised when a child node is added to the tree.
        /// </summary>
        public event AddTreeChildNodeDelegate AddTreeChildNodeEvent;

        /// <summary>
        /// Raise the <see cref="AddTreeChildNodeEvent"/> event.
        /// </summary>
        /// <param name="Parent"></param>
        /// <param name="Child"></param>
        protected void FireAddTreeChildNodeEvent(BaseTreeNode<T> Parent, BaseTreeNode<T> Child)
        {
            if (AddTreeChildNodeEvent != null)
                AddTreeChildNodeEvent(Parent, Child);
        }

        /// <summary>
        /// Argument used for the <see cref="UpdateTreeNodeEvent"/>.
        /// </summary>
        /// <param name="Node">Node that has updated info (e.g. icon, name, description).</param>
        public delegate void UpdateTreeNodeDelegate(BaseTreeNode<T> Node);

        /// <summary>
        /// Event raised when a <see cref="BaseTreeNode{T}"/> has updated info.
        /// </summary>
        public event UpdateTreeNodeDelegate UpdateTreeNodeEvent;

        /// <summary>
        /// Raise the <see cref="UpdateTreeNodeEvent"/> event.
        /// </summary>
        /// <param name="Node"></param>
        protected void FireUpdateTreeNodeEvent(BaseTreeNode<T> Node)
        {
            if (UpdateTreeNodeEvent != null)
                UpdateTreeNodeEvent(Node);
        }

        /// <summary>
        /// Event raised by building new tree.
        /// </summary>
        public event EventHandler BeginUpdateEvent;

        /// <summary>
        /// Raise the <see cref="BeginUpdateEvent"/> event.
        /// </summary>
        protected void FireBeginUpdateEvent()
        {
            if (BeginUpdateEvent != null)
                BeginUpdateEvent(this, EventArgs.Empty);
        }

        /// <summary>
        /// Event raised when tree has been updated.
        /// </summary>
        public event EventHandler EndUpdateEvent;

        /// <summary>
        /// Raise the <see cref="EndUpdateEvent"/> event.
        /// </summary>
        protected void FireEndUpdateEvent()
        {
            if (EndUpdateEvent != null)
                EndUpdateEvent(this, EventArgs.Empty);
        }

        /// <summary>
        /// Arguments for the <see cref="RemoveTreeChildNodeEvent"/> event.
        /// </summary>
        /// <param name="Parent">Node for the child... If both root nodes are removed use (null Parent, <see cref="RootNode"/> is removed).</param>
        /// <param name="Child">Node to be removed.</param>
        public delegate void RemoveTreeChildNodeDelegate(BaseTreeNode<T> Parent, BaseTreeNode<T> Child);

        /// <summary>
        /// Event raised when a node is removed from the tree.
        /// </summary>
        public event RemoveTreeChildNodeDelegate RemoveTreeChildNodeEvent;

        /// <summary>
        /// Raise the <see cref="RemoveTreeChildNodeEvent"/> event.
        /// </summary>
        /// <param name="Parent"></param>
        /// <param name="Child"></param>
        protected void FireRemoveTreeChildNodeEvent(BaseTreeNode<T> Parent, BaseTreeNode<T> Child)
        {
            if (RemoveTreeChildNodeEvent != null)
                RemoveTreeChildNodeEvent(Parent, Child);
        }

        /// <summary>
        /// Arguments to the <see cref="SelectNode"/> call.
        /// </summary>
        /// <param name="Node">Node to be selected.</param>
        public delegate void SelectTreeNodeDelegate(BaseTreeNode<T> Node);

        /// <summary>
        /// Select a node and raise the <see cref="SelectTreeNodeEvent"/> event.
        /// </summary>
        /// <param name="Node"></param>
        public bool SelectNode(BaseTreeNode<T> Node)
        {
            Cursor oldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            FrameworkManagers.ConfigurationManager.BeginWrite();
            try
            {
                if (Node == null)
                {
                    // Select default node otherwise...
                    foreach (BaseTreeNode<T> btn in RootNode.ChildNodes.Values)
                    {
                        // With no explicit node, the top-level child with the lowest Priority
                        // value wins; ties keep the first in dictionary order.
                        if (Node == null)
                            Node = btn;
                        else
                        {
                            if (Node.TreeNodeDescription.Priority > btn.TreeNodeDescription.Priority)
                            {
                                Node = btn;
                            }
                        }
                    }
                }
                // Reselecting the current node returns true without asking DoSelectNode or raising
                // the event.
                if (Node != SelectedNode)
                {
                    bool success = TrySelectNode(Node);
                    // Raised even when the switch was refused, passing the unchanged selection so
                    // the view can reselect it.
                    FireSelectTreeNodeEvent(SelectedNode);
                    return success;
                }
                else
                {
                    return true;
                }
            }
            finally
            {
                FrameworkManagers.ConfigurationManager.EndWrite();
                Cursor.Current = oldCursor;
            }
        }

        // Handles view and selected node part of the selection of a tree-node (it would not select-back if disallowed to switch anyways...)
        public bool TrySelectNode(BaseTreeNode<T> Node)
        {
            BaseTreeNode<T> oldNode = SelectedNode;
            bool success = DoSelectNode(Node);
            if (success)
            {
                SelectedNode = Node;
            }
            else
            {
                // A refused switch keeps the previous node, including null.
                SelectedNode = oldNode;
            }
            return success;
        }

        /// <summary>
        /// Inherited public implementation of the Select action.
        /// </summary>
        /// <param name="Node">Node asked for selection.</param>
        /// <returns>Inherited must select node when asked and return true or return false indicating that the action should be aborted (e.g. render saved needed question).</returns>
        protected virtual bool DoSelectNode(BaseTreeNode<T> Node)
        {
            return true;
        }

        /// <summary>
        /// Event raised when a node is selected.
        /// </summary>
        public event SelectTreeNodeDelegate SelectTreeNodeEvent;

        /// <summary>
        /// Raise the <see cref="SelectTreeNodeEvent"/> event.
        /// </summary>
        /// <param name="Node"></param>
        protected void FireSelectTreeNodeEvent(BaseTreeNode<T> Node)
        {
            if (SelectTreeNodeEvent != null)
                SelectTreeNodeEvent(Node);
        }

        /// <summary>
        /// Request collapse of all top level nodes.
        /// </summary>
        public void CollapseTree()
        {
            foreach (BaseTreeNode<T> rootChildNode in RootNode.ChildNodes.Values)
                FireSetExpandedTreeNodeDelegate(rootChildNode, false);
        }

        void FireSetExpandedTreeNodeDelegate(BaseTreeNode<T> Node, bool Expanded)
        {
            if (SetExpandedNode != null)
                SetExpandedNode(Node, Expanded);
        }

        /// <summary>
        /// Callback for changeing value of expand state of <see cref="VideoOS.Administrator.Framework.Tree.BaseTreeNode&lt;T&gt;"/> objects
        /// in the user interface.
        /// </summary>
        /// <param name="Node"></param>
        /// <param name="Expanded"></param>
        public delegate void SetExpandedTreeNodeDelegate(BaseTreeNode<T> Node, bool Expanded);

        /// <summary>
        /// Request to expand or collapse a node (used with restoring state of expink when wizard completes...).
        /// </summary>
        public event SetExpandedTreeNodeDelegate SetExpandedNode;

        /// <summary>
        /// The root node. In fact a <see cref="BaseTreeNode{T}"/>.
        /// </summary>
        public BaseTreeNode<T> RootNode { get; protected set; }
        /// <summary>
        /// The currently selected node.
        /// </summary>
        public BaseTreeNode<T> SelectedNode { get; protected set; }

        bool DeletingSelectedNode_;

        /// <summary>
        /// Arguments to the <see cref="DeleteSelectedTreeNodeEvent"/> event.
        /// </summary>
        /// <param name="Node">Selected node.</param>
        public delegate void DeleteSelectedTreeNodeDelegate(BaseTreeNode<T> Node);

        /// <summary>
        /// Event raised when the selected node is being deleted.
        /// </summary>
        public event DeleteSelectedTreeNodeDelegate DeleteSelectedTreeNodeEvent;

        /// <summary>
        /// Raise the <see cref="DeleteSelectedTreeNodeEvent"/> event.
        /// </summary>
        protected void FireDeleteSelectedTreeNodeEvent()
        {
            if (DeleteSelectedTreeNodeEvent != null)
                DeleteSelectedTreeNodeEvent(SelectedNode);
        }
    }
}
