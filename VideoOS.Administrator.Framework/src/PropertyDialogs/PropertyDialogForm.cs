using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Aga.Controls.Tree;
using VideoOS.Administrator.Framework.Tree;
using VideoOS.Administrator.Framework;
using NodeCollection = Aga.Controls.Tree.Node.NodeCollection;
using Aga.Controls.Tree.NodeControls;
using VideoOS.Administrator.PluginInterfaces;

namespace VideoOS.Administrator.Framework.PropertyDialogs
{
    public partial class PropertyDialogForm : Form
    {
        /// <summary>
        /// Data structure that matches Frameworks tree nodes to gui tree nodes
        /// </summary>
        Dictionary<BaseTreeNode<VideoOS.Administrator.PluginInterfaces.ITabTreeNode10>, NodeCollection> FrameTreeNodeToNode = new Dictionary<BaseTreeNode<VideoOS.Administrator.PluginInterfaces.ITabTreeNode10>, NodeCollection>();
        /// <summary>
        /// Locking
        /// </summary>
        private object LockObject = new object();

        /// <summary>
        /// The gui tree model
        /// </summary>
        private TreeModel AdministratorTreeModel;

        /// <summary>
        /// Default constructor
        /// </summary>
        public PropertyDialogForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// This dialog instance
        /// </summary>
        public PropertyDialogInstance Instance;

        /// <summary>
        /// External notification of a tree node data has been updated
        /// </summary>
        /// <param name="Node">The updated gui tree node</param>
        void TreeManager_UpdateTreeNodeEvent(VideoOS.Administrator.Framework.Tree.BaseTreeNode<VideoOS.Administrator.PluginInterfaces.ITabTreeNode10> Node)
        {
            PropertyTreeNode propertyTreeNode = null;
            NodeCollection nodeCollection;

            // A frame node that was never added to the gui tree is ignored.
            if (FrameTreeNodeToNode.TryGetValue(Node, out nodeCollection))
            {
                propertyTreeNode = nodeCollection.Owner as PropertyTreeNode;
            }
            if (propertyTreeNode == null)
                return; // could not find in dictionary so we return with no change

            propertyTreeNode.FrameNode = Node;
            propertyTreeNode.CheckState = Node.TreeNodeDescription.CheckState;

            // IsAlreadyExpanding mirrors whether the node is in the tree's expanding set, so
            // AddExpandingNode and RemoveExpandingNode are each called once. The indicator is
            // removed once the node becomes fully defined. It is shown again when a node that was
            // already expanded is no longer fully defined.
            if (propertyTreeNode.IsAlreadyExpanding)
            {
                if (propertyTreeNode.IsFullyDefined)
                {
                    propertyTreeNode.IsAlreadyExpanding = false;
                    TreeList.RemoveExpandingNode(TreeList.GetTreeNodeAdv(propertyTreeNode));
                }
            }
            else 
            {
                if(! propertyTreeNode.IsFullyDefined)
                {
                    TreeNodeAdv tnx = TreeList.GetTreeNodeAdv(propertyTreeNode);
                    if (tnx != null && tnx.IsExpandedOnce)
                    {
                        propertyTreeNode.IsAlreadyExpanding = true;
                        TreeList.AddExpandingNode(tnx);
                    }
                }
            }

            if (propertyTreeNode.IsLeaf)
            {
                TreeNodeAdv treeNodeAdv = TreeList.GetTreeNodeAdv(propertyTreeNode);
                if (treeNodeAdv != null)
                    treeNodeAdv.Expand();
            }

            // A changed text or check state may change the node's sort position among its
            // siblings.
            if (propertyTreeNode.Parent != null)
            {
                NodeCollection nodeCollectionParent = propertyTreeNode.Parent.Nodes;
                UpdateTreeNode(nodeCollectionParent, propertyTreeNode);
            }
            TreeList.Invalidate();
        }

        /// <summary>
        /// External notification of the removal of a tree node from a parent
        /// </summary>
        /// <param name="Parent">Parent tree node</param>
        /// <param name="Child">Child tree node to be removed</param>
        void TreeManager_RemoveTreeChildNodeEvent(BaseTreeNode<VideoOS.Administrator.PluginInterfaces.ITabTreeNode10> Parent, BaseTreeNode<VideoOS.Administrator.PluginInterfaces.ITabTreeNode10> Child)
        {
            // Both nodes must already be mapped; the dictionary indexer throws otherwise.
            NodeCollection parentNodes = FrameTreeNodeToNode[Parent];
            PropertyTreeNode childGuiNode = FrameTreeNodeToNode[Child].Owner as PropertyTreeNode;
            // Clearing Parent takes the gui node out of its parent's collection.
            childGuiNode.Parent = null;

            TreeList.Invalidate();
        }

        /// <summary>
        /// External notification of the addition of a tree node to a parent
        /// </summary>
        /// <param name="Parent"></param>
        /// <param name="Child"></param>
        void TreeManager_AddTreeChildNodeEvent(BaseTreeNode<VideoOS.Administrator.PluginInterfaces.ITabTreeNode10> Parent, BaseTreeNode<VideoOS.Administrator.PluginInterfaces.ITabTreeNode10> Child)
        {
            // A parent that has not been seen is taken to be the invisible root, so it maps to the
            // model's top-level collection.
            if(! FrameTreeNodeToNode.ContainsKey(Parent))
            {
                FrameTreeNodeToNode.Add(Parent, AdministratorTreeModel.Nodes);
            }
            NodeCollection parentNodes = FrameTreeNodeToNode[Parent];

            PropertyTreeNode childGuiNode = new PropertyTreeNode(Child) { Text = Child.TreeNodeDescription.DisplayText };
            childGuiNode.CheckState = Child.TreeNodeDescription.CheckState;

            // Each child frame node can be added only once; Dictionary.Add throws on a duplicate
            // key.
            FrameTreeNodeToNode.Add(Child, childGuiNode.Nodes);

            AddTreeNode(parentNodes, childGuiNode);
            TreeList.Invalidate();
        }

        /// <summary>
        /// Update sort order in tree view when a node has been updated
        /// </summary>
        /// <param name="newNode">Updated gui tree node</param>
        private void UpdateTreeNode(NodeCollection ParentCollection, PropertyTreeNode newNode)
        {
            // The node is moved only when it is out of order with an immediate neighbour. It is
            // removed and re-inserted through the binary search, which relies on the rest of the
            // collection still being sorted.
            int index = ParentCollection.IndexOf(newNode);

            if (index > 0)
            {
                int compare = newNode.CompareTo(ParentCollection[index - 1] as PropertyTreeNode);
                if (compare > 0)
                {
                    ParentCollection.RemoveAt(index);
                    AddTreeNode(ParentCollection, newNode);
                    return;
                }
            }

            if (index < ParentCollection.Count - 1)
            {
                int compare = newNode.CompareTo(ParentCollection[index + 1] as PropertyTreeNode);
                if (compare < 0)
                {
                    ParentCollection.RemoveAt(index);
                    AddTreeNode(ParentCollection, newNode);
                    return;
                }
            }

        }

        /// <summary>
        /// Add a new gui tree node to a parent in a sorted order
        /// </summary>
        /// <param name="Parent">The parent</param>
        /// <param name="newNode">The new gui tree node to add</param>
        private void AddTreeNode(NodeCollection ParentCollection, PropertyTreeNode newNode)
        {
            int lower = 0;
            int upper = ParentCollection.Count;
            // The collection is kept in descending CompareTo order: a node that compares greater
            // goes before the probed item, and an equal one goes after it. Example with 4 items,
            // where the new node is greater than items 1 to 3 but not item 0: i=2 gives upper=2,
            // i=1 gives upper=1, i=0 gives lower=1, so it is inserted at 1.
            while (lower < upper)
            {
                int i = (upper + lower) / 2;
                PropertyTreeNode probedNode = ParentCollection[i] as PropertyTreeNode;
                int r = newNode.CompareTo(probedNode);
                if(r > 0)
                {
                    upper = i;
                    continue;
                }
                lower = i + 1;
            }
            // If the item just before the insertion point has the same NodeKey, that item is
            // replaced rather than a duplicate being added.
            if (lower > 0)
            {
                PropertyTreeNode previousNode = ParentCollection[lower - 1] as PropertyTreeNode;
                if (previousNode != null && previousNode.NodeKey == newNode.NodeKey)
                {
                    ParentCollection[lower - 1] = newNode;
                    return;
                }
            }
            ParentCollection.Insert(lower, newNode);
        }

        /// <summary>
        /// External notification that a node in the gui tree has been selected
        /// </summary>
        /// <param name="sender">Originator</param>
        /// <param name="e">Eventargs</param>
        void TreeList_SelectionChanged(object sender, EventArgs e)
        {
            // While locked, any user selection is reverted to the node the tree manager holds as
            // selected. That node must be mapped, or the indexer throws.
            if (locked)
            {
                TreeList.SelectedNode = TreeList.GetTreeNodeAdv(FrameTreeNodeToNode[Instance.Type.SelectedNode].Owner as PropertyTreeNode);
                return;
            }
            else
            {
                TreeNodeAdv tn = TreeList.SelectedNode;
                if (tn != null)
                {
                    PropertyTreeNode selectedNode = tn.Tag as PropertyTreeNode;
                    // The selection is only passed to the tree manager; tab loading happens
                    // through its events, not here.
                    if (selectedNode != null)
                        Instance.Type.SelectNode(selectedNode.FrameNode);
                }
            }
        }

        /// <summary>
        /// Externel notification of a frame node has been selected
        /// </summary>
        /// <param name="Node">Selected frame node</param>
        void TreeManager_SelectTreeNodeEvent(BaseTreeNode<ITabTreeNode10> Node)
        {
            // A null node leaves the current selection unchanged. Any other node must already have
            // been added, or the indexer throws.
            if (Node != null)
                TreeList.SelectedNode = TreeList.GetTreeNodeAdv(FrameTreeNodeToNode[Node].Owner as PropertyTreeNode);
        }

        /// <summary>
        /// Overloaded ShowDialog method
        /// </summary>
        /// <param name="pdi">The PropertyDialogInstance with the content of this dialog</param>
        /// <returns>Boolean indicating true for DialogResult ok and false for DialogResult cancel</returns>
        internal bool ShowDialog(PropertyDialogInstance pdi, PropertyDialogForm SuppressedForm)
        {
            Cursor oldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {

                Instance = pdi;

                // Reading Handle forces the tree's native window to exist before BuildTree fills
                // it and before the form is shown; the value itself is unused.
                IntPtr dummy = TreeList.Handle;

                Instance.Type.Control = TreeList;

                // The content area starts from its designer size and only grows to the largest tab
                // minimum. Example: a 400x300 panel with tab minimums of 500x250 and 350x320 gives
                // 500x320, so the form grows by 100 wide and 20 high.
                Size maxMinimumContentSize = TabContentPanel.Size;
                Text = pdi.Caption;

                // Determine minimum size from all tabs
                foreach (PluginInterfaces.ITabTreeNode10 item in pdi.SortedTabs)
                {
                    // We first check if a minimum size have been set from the client.
                    // I not, we set the minimum size to the default size that has been set from the designer.
                    if (item.TabControl.MinimumSize.IsEmpty)
                        item.TabControl.MinimumSize = item.TabControl.Size;
                    if (item.TabControl.MinimumSize.Width > maxMinimumContentSize.Width)
                        maxMinimumContentSize.Width = item.TabControl.MinimumSize.Width;
                    if (item.TabControl.MinimumSize.Height > maxMinimumContentSize.Height)
                        maxMinimumContentSize.Height = item.TabControl.MinimumSize.Height;
                }

                // Grow the dialog form to accommodate the largest need from the active tab
                Size = new Size(Width + maxMinimumContentSize.Width - TabContentPanel.Width, Height + maxMinimumContentSize.Height - TabContentPanel.Height);

                // The form cannot be resized below the size that fits the largest tab.
                MinimumSize = Size;
                TabContentPanel.MinimumSize = maxMinimumContentSize;

                AdministratorTreeModel = new TreeModel();
                TreeList.Model = AdministratorTreeModel;

                // Register framework tree node external events
                pdi.Type.AddTreeChildNodeEvent += new VideoOS.Administrator.Framework.Tree.BaseTreeManager<VideoOS.Administrator.PluginInterfaces.ITabTreeNode10>.AddTreeChildNodeDelegate(TreeManager_AddTreeChildNodeEvent);
                pdi.Type.RemoveTreeChildNodeEvent += new VideoOS.Administrator.Framework.Tree.BaseTreeManager<VideoOS.Administrator.PluginInterfaces.ITabTreeNode10>.RemoveTreeChildNodeDelegate(TreeManager_RemoveTreeChildNodeEvent);
                pdi.Type.UpdateTreeNodeEvent += new VideoOS.Administrator.Framework.Tree.BaseTreeManager<VideoOS.Administrator.PluginInterfaces.ITabTreeNode10>.UpdateTreeNodeDelegate(TreeManager_UpdateTreeNodeEvent);
                pdi.Type.SelectTreeNodeEvent += new VideoOS.Administrator.Framework.Tree.BaseTreeManager<VideoOS.Administrator.PluginInterfaces.ITabTreeNode10>.SelectTreeNodeDelegate(TreeManager_SelectTreeNodeEvent);
                pdi.Type.DeleteSelectedTreeNodeEvent += new BaseTreeManager<PluginInterfaces.ITabTreeNode10>.DeleteSelectedTreeNodeDelegate(Type_DeleteSelectedTreeNodeEvent);
                pdi.Type.BeginUpdateEvent += new EventHandler(Type_BeginUpdateEvent);
                pdi.Type.EndUpdateEvent += new EventHandler(Type_EndUpdateEvent);

                bool res;
                try
                {
                    // Configure the tree according to single or multiple level display
                    if (pdi.Type.IsTree)
                    {
                        // A tree shows lines and plus/minus signs with 16-pixel rows. A flat list
                        // uses full-row selection and taller 24-pixel rows.
                        TreeList.FullRowSelect = false;
                        TreeList.ShowLines = true;
                        TreeList.ShowPlusMinus = true;
                        TreeList.RowHeight = 16;
                    }
                    else
                    {
                        TreeList.FullRowSelect = true;
                        TreeList.ShowLines = false;
                        TreeList.ShowPlusMinus = false;
                        TreeList.RowHeight = 24;
                    }
                    // The tree is built only after the handlers above are attached, because the
                    // gui tree is filled solely by the AddTreeChildNode notifications this raises.
                    pdi.Type.BuildTree();

                    // Activate or preselect default node
                    if (pdi.Context.Values.ContainsKey("Tab") && pdi.HasTab(pdi.Context.Values["Tab"]))
                        pdi.SelectTab(pdi.Context.Values["Tab"]);
                    else
                        pdi.SelectTab((BaseTreeNode<PluginInterfaces.ITabTreeNode10>)null);

                    // We suppress the property dialog form an potentially suppressed form as it is presented as a separate dialog rather than a window within.
                    if (SuppressedForm != null)
                    {
                        // Note: Suppressed form can be inherited in nested property dialogs
                        SuppressedForm.Hide();
                        // The dialog below is hidden while this one runs, so the form beneath it
                        // is refreshed in its place. Its restore point is then popped with false,
                        // which drops the point but keeps its modifications; that lets this
                        // dialog's own point sit directly on the stack.
                        if (SuppressedForm.OldTopForm != null)
                            SuppressedForm.OldTopForm.Refresh();

                        // We need to remove the configuration data from the suppressed form (that is also a property form), leaving its modified content since it does not have a writelock no longer present
                        FrameworkManagers.ConfigurationManager.PopRestorePoint(false);
                    }

                    // In order for the cancel button to cancel modifications form creation of the content tabs,
                    FrameworkManagers.ConfigurationManager.MakeRestorePoint("PREPROPERTYDIALOG");

                    // We push a restore point so that any configuration changes can be traced onto this dialog in order to be canceled.
                    FrameworkManagers.ConfigurationManager.PushRestorePoint("PropertyDialog");

                    // Release configuration write locks to enable external query of configuration
                    int NumberOfWriteLocksFound = FrameworkManagers.ConfigurationManager.ReleaseWriteLocks();

                    // While this dialog is open it is the top form, so a nested dialog opened from
                    // one of its tabs is owned by it and suppresses it.
                    OldTopForm = FrameworkManagers.TopFrameworkForm;
                    FrameworkManagers.TopFrameworkForm = this;
                    DialogResult dr;
                    try
                    {
                        // If a Wait cursor is inherited into this modal dialog it doesn't work well, so we default it before opening the dialog
                        Cursor.Current = Cursors.Default;
                        // The previous top form owns this dialog, so this dialog stays above it.
                        dr = ShowDialog(OldTopForm);
                        // unless it is of high value to maintain the mouse like Wait (which would have been nicer), we set it back to BusyCursor here again
                        Cursor.Current = Cursors.WaitCursor;
                        // The form beneath this dialog is repainted. For a nested dialog that is
                        // the form below the suppressed one, because the suppressed form is
                        // hidden.
                        if (SuppressedForm != null)
                        {
                            if (SuppressedForm.OldTopForm != null)
                                SuppressedForm.OldTopForm.Refresh();
                        }
                        else
                        {
                            if (OldTopForm != null)
                                OldTopForm.Refresh();
                        }

                    }
                    finally
                    {
                        // Both the top form and the write locks are restored even when ShowDialog
                        // throws. The count released earlier is handed back so the caller's lock
                        // state matches its state before the dialog opened.
                        FrameworkManagers.TopFrameworkForm = OldTopForm;
                        // Restore configuration write locks
                        FrameworkManagers.ConfigurationManager.RestoreWriteLocks(NumberOfWriteLocksFound);
                    }
                    // If the dialog result is false (e.g. the user pressed "Cancel") we remove all the content creation restore points as well.
                    // DialogResult == true leaves the restore points intact which will allow the changes in the content creation to be effective.
                    res = (dr == DialogResult.OK);
                    // Any result other than OK counts as a cancel and rolls this dialog's changes
                    // back.
                    FrameworkManagers.ConfigurationManager.PopRestorePoint(dr != DialogResult.OK);

                    FrameworkManagers.ConfigurationManager.TriggerConfigurationChanged();
                    if (SuppressedForm != null)
                    {
                        // This re-pushes the restore point popped from the suppressed form before
                        // this dialog opened, so that form's own OK or Cancel again has a point to
                        // pop. It must follow the pop at the end of this dialog so the two points
                        // are not swapped.
                        FrameworkManagers.ConfigurationManager.PushRestorePoint("PropertyDialog");
                        SuppressedForm.Show();
                        // This instance has closed, so a later SaveTab on it does nothing.
                        SelectedTab = null;
                    }
                }
                finally
                {
                    // Unregister framework tree node external events
                    pdi.Type.AddTreeChildNodeEvent -= new VideoOS.Administrator.Framework.Tree.BaseTreeManager<VideoOS.Administrator.PluginInterfaces.ITabTreeNode10>.AddTreeChildNodeDelegate(TreeManager_AddTreeChildNodeEvent);
                    pdi.Type.RemoveTreeChildNodeEvent -= new VideoOS.Administrator.Framework.Tree.BaseTreeManager<VideoOS.Administrator.PluginInterfaces.ITabTreeNode10>.RemoveTreeChildNodeDelegate(TreeManager_RemoveTreeChildNodeEvent);
                    pdi.Type.UpdateTreeNodeEvent -= new VideoOS.Administrator.Framework.Tree.BaseTreeManager<VideoOS.Administrator.PluginInterfaces.ITabTreeNode10>.UpdateTreeNodeDelegate(TreeManager_UpdateTreeNodeEvent);
                    pdi.Type.SelectTreeNodeEvent -= new VideoOS.Administrator.Framework.Tree.BaseTreeManager<VideoOS.Administrator.PluginInterfaces.ITabTreeNode10>.SelectTreeNodeDelegate(TreeManager_SelectTreeNodeEvent);
                    pdi.Type.DeleteSelectedTreeNodeEvent -= new BaseTreeManager<PluginInterfaces.ITabTreeNode10>.DeleteSelectedTreeNodeDelegate(Type_DeleteSelectedTreeNodeEvent);
                    pdi.Type.BeginUpdateEvent -= new EventHandler(Type_BeginUpdateEvent);
                    pdi.Type.EndUpdateEvent -= new EventHandler(Type_EndUpdateEvent);

                    // The tree is released only after the handlers are detached, so its teardown
                    // does not reach this form.
                    pdi.Type.ReleaseTree();
                }
                Instance = null;

                return res;
            }
            finally
            {
                // Release the wait cursor
                Cursor.Current = oldCursor;
            }
        }

        /// <summary>
        /// End tree update
        /// </summary>
        /// <param name="sender">Originator</param>
        /// <param name="e">Eventargs</param>
        void Type_EndUpdateEvent(object sender, EventArgs e)
        {
            // Each EndUpdate must match a BeginUpdate from the tree manager; FullUpdate then
            // redraws with all the batched changes.
            TreeList.EndUpdate();
            TreeList.FullUpdate();
        }

        /// <summary>
        /// Start tree changes
        /// </summary>
        /// <param name="sender">Originator</param>
        /// <param name="e">Eventargs</param>
        void Type_BeginUpdateEvent(object sender, EventArgs e)
        {
            TreeList.BeginUpdate();
        }

        /// <summary>
        /// External event for the notification of a deleted tree node
        /// </summary>
        /// <param name="Node"></param>
        void Type_DeleteSelectedTreeNodeEvent(BaseTreeNode<PluginInterfaces.ITabTreeNode10> Node)
        {
            // With the deleted node's tab dropped, the next selection change does not save it.
            SelectedTab = null;
        }

        /// <summary>
        /// Check that the current tab content is saved (writes gui data to framework config portion)
        /// </summary>
        internal void SaveTab(System.ComponentModel.CancelEventArgs Cancel)
        {
            // With no selected tab, nothing is saved and no restore point is made.
            if (SelectedTab != null)
            {
                SelectedTab.SaveConfigData(Cancel);
                if (Cancel.Cancel)
                    return;
                else
                {
                    this.Refresh();

                    // The restore point marks the state just saved and is made only when the tab
                    // did not cancel. The configuration-changed notice is also skipped on cancel.
                    FrameworkManagers.ConfigurationManager.MakeRestorePoint("SELECTTAB");
                }
                FrameworkManagers.ConfigurationManager.TriggerConfigurationChanged(); // post the changes done by save as this content will not be validated on exit of dialog
                GC.Collect();
            }
        }

        /// <summary>
        /// Select the initial tab or a tab from user interaction
        /// </summary>
        /// <param name="Tab">Selected tab</param>
        internal void LoadTab(PluginInterfaces.ITabTreeNode10 Tab)
        {
            // A null on either side counts as a change. A control shared by the old and new tab is
            // kept in place rather than removed and re-added.
            bool buttonChanged = SelectedTab == null || Tab == null || SelectedTab.TabButtonControl != Tab.TabButtonControl;
            bool contentChanged = SelectedTab == null || Tab == null || SelectedTab.TabControl != Tab.TabControl;

            if (buttonChanged)
                TabButtonPanel.Controls.Clear();

            if (contentChanged)
                TabContentPanel.Controls.Clear();

            SelectedTab = Tab;

            if (SelectedTab != null)
            {
                if(contentChanged)
                if (SelectedTab.TabControl != null)
                {
                    // New controls stay hidden while LoadConfigData fills them and are shown
                    // afterwards, so a half-loaded tab is never drawn.
                    TabContentPanel.Controls.Add(SelectedTab.TabControl);
                    SelectedTab.TabControl.Visible = false;
                }
                if(buttonChanged)
                if (SelectedTab.TabButtonControl != null)
                {
                    TabButtonPanel.Controls.Add(SelectedTab.TabButtonControl);
                    SelectedTab.TabButtonControl.Visible = false;
                }

                SelectedTab.LoadConfigData();

                SelectedTab.TabControl.Dock = DockStyle.Fill;

                if(contentChanged)
                if (SelectedTab.TabControl != null)
                    SelectedTab.TabControl.Visible = true;

                if(buttonChanged)
                if (SelectedTab.TabButtonControl != null)
                {
                    SelectedTab.TabButtonControl.Visible = true;
                }
            }

            OldSelectedTreeNode = TreeList.SelectedNode;
        }

        private Form OldTopForm;
        private TreeNodeAdv OldSelectedTreeNode;
        private PluginInterfaces.ITabTreeNode10 SelectedTab;

        internal void SelectTab(PluginInterfaces.ITabTreeNode10 Tab, System.ComponentModel.CancelEventArgs Cancel)
        {
            // A save that the tab cancels keeps the current tab loaded and skips the new one.
            SaveTab(Cancel);
            if (!Cancel.Cancel)
                LoadTab(Tab);
        }

        /// <summary>
        /// OK button handling
        /// </summary>
        /// <param name="sender">Originator</param>
        /// <param name="e">Eventargs</param>
        void OKButton_Click(object sender, EventArgs e)
        {
            if (locked)
                return;
            Ok();
        }

        /// <summary>
        /// Cancel button handling
        /// </summary>
        /// <param name="sender">Originator</param>
        /// <param name="e">Eventargs</param>
        void CancelButton_Click(object sender, EventArgs e)
        {
            if (locked)
                return;
            Cancel();
        }

        void PropertyDialogForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (locked)
            {
                e.Cancel = true;
                return;
            }
            // Closing without a result, for example from the title bar, takes the same path as
            // Cancel. While locked, closing is refused altogether.
            if(DialogResult == DialogResult.None)
                Cancel();
        }


        private void ClosePropertyDialog(CancelEventArgs Cancel)
        {
            SaveTab(Cancel);
            // The tree is released only when the save went through; a canceled save leaves the
            // dialog usable.
            if (!Cancel.Cancel)
                Instance.Type.ReleaseTree();

        }

        /// <summary>
        /// Request that the open dialog is cancelled, retaining the state before openening the dialog
        /// </summary>
        private void Cancel()
        {
            FrameworkManagers.ConfigurationManager.BeginWrite();
            try
            {
                // The tab is dropped before closing, so SaveTab skips it and its edits are never
                // written. The rollback itself happens when ShowDialog pops the restore point with
                // true.
                SelectedTab = null;
                ClosePropertyDialog(new CancelEventArgs());
                DialogResult = DialogResult.Cancel;
            }
            finally { FrameworkManagers.ConfigurationManager.EndWrite(); }
        }

        /// <summary>
        /// Request that the open dialog is accepted, saving the current tab
        /// </summary>
        private void Ok()
        {
            FrameworkManagers.ConfigurationManager.BeginWrite();
            try
            {
                CancelEventArgs Cancel = new CancelEventArgs();

                ClosePropertyDialog(Cancel);
                // If the tab refuses to save, DialogResult stays None and the dialog remains open
                // on that tab.
                if (!Cancel.Cancel)
                {

                    FrameworkManagers.ConfigurationManager.MakeRestorePoint("PROPERTYDIALOG"); // the final RP of the property dialog is to be set on exit from it as controlled this way

                    DialogResult = DialogResult.OK;
                }
            }
            finally { FrameworkManagers.ConfigurationManager.EndWrite(); }
        }

        /// <summary>
        /// Load of the dialog form will
        /// 1: Disable thread check of whether a GUI element is updated from a non GUI thread or not (solves bugs where plugins modify gui parameters very late causing an exception
        /// 2: Establish application bitmap resources that cover the header of the dialog as a graphical element
        /// 3: Add the check state event of the tree node check boxes
        /// 4: Position and size the inner components
        /// 5: Define color scheme for the treecontrol
        /// </summary>
        /// <param name="sender">Originator</param>
        /// <param name="e">Eventargs</param>
        void PropertyDialogForm_Load(object sender, EventArgs e)
        {
            Control.CheckForIllegalCrossThreadCalls = false; // Handle plugin controls not built within this framwork and thus can have other thread requirements for access to GUI
            TabCheckBox.CheckStateChanged += new EventHandler<TreePathEventArgs>(TabCheckBox_CheckStateChanged);
            HeaderRightIcon.Image = FrameworkManagers.BitmapResources.DialogLogoIcon;
            HeaderLeftIcon.BackgroundImage = FrameworkManagers.BitmapResources.DialogFillerIcon;
            HeaderLeftIcon.BackgroundImageLayout = ImageLayout.Tile;
            // The header is sized to the logo. The content panel sits below it and leaves room for
            // the button panel at the bottom.
            HeaderPanel.Height = HeaderRightIcon.Image.Height;
            ContentPanel.Bounds = new Rectangle(0, HeaderPanel.Height, ContentPanel.Width, ClientSize.Height - TabButtonPanel.Height - HeaderPanel.Height);

            // The tree-width rule is applied once at load, before any user resize.
            PropertyDialogForm_Resize(sender, e);

            // Override tree selection colors
            TreeList.ColorScheme.HighlightBrush = Brushes.LightSteelBlue;
            TreeList.ColorScheme.InactiveBorderBrush = new SolidBrush(Color.FromArgb(196, 210, 230)); // Light desaturated blue
        }

        /// <summary>
        /// Handle check of node check checkbox
        /// </summary>
        /// <param name="sender">Originator</param>
        /// <param name="e">Eventargs</param>
        void TabCheckBox_CheckStateChanged(object sender, TreePathEventArgs e)
        {
            // Did the user modify the node from Checked state?
            TreeNodeAdv tn = TreeList.FindNode(e.Path);
            PropertyTreeNode ptn = tn.Tag as PropertyTreeNode;
            // The node already holds the state the checkbox just set.
            System.Windows.Forms.CheckState newState = ptn.CheckState;

            // The new state is written to the frame node only if the tree manager accepts
            // selecting the node. Otherwise the checkbox is flipped back, and an indeterminate
            // state is left as it is.
            if(Instance.Type.SelectNode(ptn.FrameNode))
            {
                ptn.FrameNode.TreeNodeDescription.CheckState = newState;
            }
            else
            {
                if(newState == CheckState.Checked)
                    ptn.CheckState = CheckState.Unchecked;
                else if(newState == CheckState.Unchecked)
                    ptn.CheckState = CheckState.Checked;
            }

        }

        private bool NotifyShowOnNextPaint;

        /// <summary>
        /// OnShow is deferred to the first paint after the form becomes visible, so it runs once
        /// per show and only after the form has been drawn.
        /// </summary>
        private void PropertyDialogForm_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
                NotifyShowOnNextPaint = true;
            else
            {
                Instance.OnHide();
            }
        }

        private void PropertyDialogForm_Paint(object sender, PaintEventArgs e)
        {
            if (NotifyShowOnNextPaint)
            {
                NotifyShowOnNextPaint = false;
                Instance.OnShow();
            }
        }

        private void PropertyDialogSplitter_SplitterMoving(object sender, SplitterEventArgs e)
        {
            // The splitter is clamped so the content panel keeps its minimum width. Example:
            // parent 800 wide, splitter 4, minimum 500 gives a SplitX of at most 296.
            if (e.SplitX + TabContentPanel.MinimumSize.Width > ((Control)sender).Parent.Width - ((Control)sender).Width)
                e.SplitX = ((Control)sender).Parent.Width - ((Control)sender).Width - TabContentPanel.MinimumSize.Width;
        }

        void PropertyDialogForm_Resize(object sender, EventArgs e)
        {
            // When the content panel sticks out past the right edge, the tree is narrowed so that
            // tree plus content fill the panel. Example: panel 700 and content 500 give a tree of
            // 200.
            if (TabContentPanel.Right > ContentPanel.Width)
                TreeList.Width = ContentPanel.Width - TabContentPanel.Width;
        }

        void HeaderPanel_Resize(object sender, EventArgs e)
        {
            if (HeaderRightIcon.Image != null)
            {
                // The logo is pinned to the right edge at its own size, and the tiled filler
                // covers the rest of the header.
                HeaderRightIcon.Bounds = new Rectangle(HeaderPanel.Width - HeaderRightIcon.Image.Width, 0, HeaderRightIcon.Image.Width, HeaderRightIcon.Image.Height);
                HeaderLeftIcon.Bounds = new Rectangle(0, 0, HeaderPanel.Width - HeaderRightIcon.Image.Width, HeaderRightIcon.Image.Height);
                HeaderPanel.Update();
            }
        }

        void TreeList_StartReadingChildren(object sender, EventArgs e)
        {
            TreeNodeAdv tn = sender as TreeNodeAdv;

            if (tn.Parent == null) // This is the invisible root node and we never ask for childrens on this node
                return;

            PropertyTreeNode node = tn.Tag as PropertyTreeNode;
            // The flag keeps a node from being added to the expanding set twice.
            if (!node.IsAlreadyExpanding)
            {
                node.IsAlreadyExpanding = true;
                TreeList.AddExpandingNode(tn);
            }
        }

        void TreeList_StopReadingChildren(object sender, EventArgs e)
        {
            TreeNodeAdv tn = sender as TreeNodeAdv;

            if (tn.Parent == null) // This is the invisible root node and we never ask for childrens on this node
                return;

            PropertyTreeNode node = tn.Tag as PropertyTreeNode;
            if (node.IsAlreadyExpanding)
            {
                // A node that is not yet fully defined keeps its indicator; UpdateTreeNodeEvent
                // removes it once the node is complete.
                if (node.IsFullyDefined)
                {
                    node.IsAlreadyExpanding = false;
                    TreeList.RemoveExpandingNode(tn);
                }
            }
        }


        private void PropertyDialogForm_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // With no tab selected (none loaded yet, or its node deleted) the dialog's own help is
            // asked for.
            FrameworkManagers.HelpManager.ShowHelp(ActiveControl, "Framework/", SelectedTab == null ? "" : SelectedTab.Id);
        }

        /// <summary>
        /// While set, tree selection, OK, Cancel and closing the form are all blocked.
        /// </summary>
        bool locked = false;

        internal void LockPropertyDialog()
        {
            locked = true;
        }

        internal void UnlockPropertyDialog()
        {
            locked = false;
        }
    }
}
