/*
 * Runs the main window, which shows the framework's node tree beside a status pane, under a menu
 * and a toolbar. On load the form subscribes to the TreeManager events and then has the tree
 * built. Each add, remove, update, select and expand event is mirrored onto an Aga TreeModel
 * through a dictionary that maps each framework node to the child collection of its view node.
 * Tree actions go back to the framework managers: selection, right-click, double-click, Enter and
 * help. Window bounds and state are saved to application settings on close and restored on load,
 * and the splitter and resize handlers keep the status pane at its minimum width.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using VideoOS.Administrator.PluginInterfaces;
using VideoOS.Administrator.Framework;
using System.Drawing;
using System.Windows.Forms;
using Aga.Controls.Tree;
using VideoOS.Administrator.Framework.Tree;
using VideoOS.Administrator.Framework.PropertyDialogs;
using System.Configuration;

namespace VideoOS.Administrator.SoftwareManagerApplication
{
    using Properties = VideoOS.Administrator.SoftManagerApplication.Properties;

    public partial class AdministratorForm : Form
    {
        /// <summary>
        /// Maps a framework node to the Nodes collection of the view node built for it, so the
        /// collection's Owner is that view node. The top-level parent is mapped to the model's own
        /// Nodes instead. Entries are added by the add event and never removed here.
        /// </summary>
        Dictionary<BaseTreeNode<ITreeNode10>, Aga.Controls.Tree.Node.NodeCollection> FrameTreeNodeToNode = new Dictionary<BaseTreeNode<ITreeNode10>, Aga.Controls.Tree.Node.NodeCollection>();
        /// <summary>
        /// Created in Load before BuildTree, because the add handler falls back to its Nodes for
        /// the first parent it sees.
        /// </summary>
        TreeModel AdministratorTreeModel;
        /// <summary>
        /// Set only by the manager's select event and cleared by its delete event; help requests
        /// read it instead of the tree control's selection.
        /// </summary>
        BaseTreeNode<ITreeNode10> SelectedNode;
        /// <summary>
        /// Tree width recorded once in Shown and restored when the layout is reset.
        /// </summary>
        int OriginalTreeListWidth;

        public AdministratorForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The order matters: the handlers and the model must exist before BuildTree, because
        /// building raises the add events that fill the view.
        /// </summary>
        private void AdministratorForm_Load(object sender, EventArgs e)
        {
            // Restores the bounds before the tree is built, so the window state is in place before
            // Shown measures widths.
            LoadFormPreferences();

            ProductInfo.Language = FrameworkManagers.PluginManager.Culture;
            UpdateCaption();

            FrameworkManagers.TreeManager.Control = TreeList;
            FrameworkManagers.TreeManager.AddTreeChildNodeEvent += TreeManager_AddTreeChildNodeEvent;
            FrameworkManagers.TreeManager.RemoveTreeChildNodeEvent += TreeManager_RemoveTreeChildNodeEvent;
            FrameworkManagers.TreeManager.UpdateTreeNodeEvent += TreeManager_UpdateTreeNodeEvent;
            FrameworkManagers.TreeManager.SelectTreeNodeEvent += TreeManager_SelectTreeNodeEvent;
            FrameworkManagers.TreeManager.BeginUpdateEvent += TreeManager_BeginUpdateEvent;
            FrameworkManagers.TreeManager.EndUpdateEvent += TreeManager_EndUpdateEvent;
            FrameworkManagers.TreeManager.SetExpandedNode += TreeManager_SetExpandedNode;

            // add event handlers
            FrameworkManagers.TriggerShutdown += FrameworkManagers_TriggerShutdown;
            FrameworkManagers.ResetApplicationLayout += FrameworkManagers_ResetApplicationLayout;
            FrameworkManagers.ContextMenuManager.ToolbarMenuItemClickEvent += new System.EventHandler(this.ItemClicked);

            // Hide Apply and Discard
            StatusPane.HideApplyAndDiscardButtons(true);

            // Hands the designer's pane to the status pane manager before the tree is built.
            FrameworkManagers.StatusPaneManager.StatusPaneControl = StatusPane;

            // Create Tree
            AdministratorTreeModel = new TreeModel();
            // The control draws from this model; the add handler inserts into its collections.
            TreeList.Model = AdministratorTreeModel;

            FrameworkManagers.TreeManager.DeleteSelectedTreeNodeEvent += TreeManager_DeleteSelectedTreeNodeEvent;

            // BeginWrite and EndWrite bracket the build and the menu fill; the finally block
            // ensures EndWrite runs even if building throws.
            FrameworkManagers.ConfigurationManager.BeginWrite();
            try
            {
                // build tree
                FrameworkManagers.TreeManager.BuildTree();
                // The toolbar and main menu are filled from the framework's context menu
                // definitions, keyed by these identifiers.
                FrameworkManagers.ContextMenuManager.FillToolbar(AdministratorToolbarManager.Items, "SoftwareManagerToolBar", new ContextIdentifier {Type = "SoftwareManagerToolBar"});
                FrameworkManagers.ContextMenuManager.FillMenu(MainMenu.Items, "SoftwareManagerMainMenu", new ContextIdentifier { Type = "SoftwareManagerMainMenu" });
            }
            finally
            {
                FrameworkManagers.ConfigurationManager.EndWrite();
            }

            // The last run did not shut down: the user chooses (or has chosen for good) to load its
            // last restore point or to discard it.
            if (FrameworkManagers.ConfigurationManager.ClosedDownIncorrectly)
            {
                // Any answer other than "Load", including an empty or cancelled result, discards
                // the recovery data.
                if (FrameworkManagers.QuestionDialogManager.ShowQuestionDialog("ClosedDownIncorrectly", null) == "Load")
                    RecoverCallBack(this);
                else
                    DiscardRecoveryCallBack(this);
            }

            Control.CheckForIllegalCrossThreadCalls = false;
            // Under Mono a click in the menu or the toolbar focuses it; like the other controls they
            // validate, so the pane that is left is validated at once and not kept pending.
            MainMenu.CausesValidation = true;
            // Together with ItemClicked, focusing these strips moves focus off the edited pane so
            // its validation runs.
            AdministratorToolbarManager.CausesValidation = true;

            this.Text = "Brightline Software Manager";
            TreeList.ColorScheme.HighlightBrush = Brushes.LightSteelBlue;
            TreeList.ColorScheme.InactiveBorderBrush = new SolidBrush(Color.FromArgb(196, 210, 230));
        }

        private void FrameworkManagers_ResetApplicationLayout(object sender, EventArgs e)
        {
            RestoreLayout();
        }

        private void FrameworkManagers_TriggerShutdown(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// The deleted node may be the one held in SelectedNode; clearing it stops help from
        /// looking up a node that is gone.
        /// </summary>
        void TreeManager_DeleteSelectedTreeNodeEvent(BaseTreeNode<ITreeNode10> Node)
        {
            SelectedNode = null;
        }

        void TreeManager_SetExpandedNode(BaseTreeNode<ITreeNode10> Node, bool Expanded)
        {
            // Node must already be mapped, or the indexer throws; the cast gives null for the
            // top-level entry, whose owner is not an AdministratorTreeNode.
            Aga.Controls.Tree.TreeNodeAdv TreeNode = TreeList.GetTreeNodeAdv(FrameTreeNodeToNode[Node].Owner as AdministratorTreeNode);
            // Expand(true) also expands all descendants, while Collapse(false) collapses only this
            // node.
            if (Expanded)
                TreeNode.Expand(true);
            else
                TreeNode.Collapse(false);
        }

        /// <summary>
        /// Paired with BeginUpdate so a batch of tree changes repaints once.
        /// </summary>
        void TreeManager_EndUpdateEvent(object sender, EventArgs e)
        {
            TreeList.EndUpdate();
        }

        void TreeManager_BeginUpdateEvent(object sender, EventArgs e)
        {
            TreeList.BeginUpdate();
        }

        public void UpdateCaption()
        {
            // Takes the name from ProductInfo, whose language is set from the plugin culture just
            // before this call.
            Text = ProductInfo.ApplicationName;
        }

        private void TreeManager_UpdateTreeNodeEvent(BaseTreeNode<ITreeNode10> Node)
        {
            // A node mapped to the top-level collection has an owner not created here, so the cast
            // can give null and nothing is updated. The root is mapped only once a child is added
            // under it; until then there is nothing to update.
            if (!FrameTreeNodeToNode.ContainsKey(Node))
                return;
            AdministratorTreeNode ExistingNode = FrameTreeNodeToNode[Node].Owner as AdministratorTreeNode;
            if (ExistingNode == null)
                return;

            // The view node takes the updated framework node before its position among siblings is
            // checked again.
            ExistingNode.FrameNode = Node;

            // The view node's parent's Nodes is the collection the node sits in, which is where it
            // gets reordered.
            Aga.Controls.Tree.Node.NodeCollection ParentCollection = ExistingNode.Parent.Nodes;
            UpdateTreeNode(ParentCollection, ExistingNode);
        }

        private void TreeManager_RemoveTreeChildNodeEvent(BaseTreeNode<ITreeNode10> Parent, BaseTreeNode<ITreeNode10> Child)
        {
            // Both nodes must already be mapped, or the indexer throws KeyNotFoundException.
            Aga.Controls.Tree.Node.NodeCollection parentCollection = FrameTreeNodeToNode[Parent];

            AdministratorTreeNode parentNode = parentCollection.Owner as AdministratorTreeNode;
            AdministratorTreeNode childNode = FrameTreeNodeToNode[Child].Owner as AdministratorTreeNode;

            // Clearing Parent detaches the view node, with its subtree, from the parent
            // collection; the dictionary entry for Child stays.
            childNode.Parent = null;
        }

        private void TreeManager_AddTreeChildNodeEvent(BaseTreeNode<ITreeNode10> Parent, BaseTreeNode<ITreeNode10> Child)
        {
            // The first parent seen with no entry is treated as top level and mapped to the
            // model's root collection.
            if (!FrameTreeNodeToNode.ContainsKey(Parent))
                FrameTreeNodeToNode.Add(Parent, AdministratorTreeModel.Nodes);

            Aga.Controls.Tree.Node.NodeCollection ParentCollection = FrameTreeNodeToNode[Parent];
            // The node's text is taken from the description at creation; later updates change
            // FrameNode, and only the node's position is rechecked.
            AdministratorTreeNode newNode = new AdministratorTreeNode(Child) { Text = Child.TreeNodeDescription.DisplayText };

            // Dictionary.Add throws if the same Child is added twice without being removed from
            // the map.
            FrameTreeNodeToNode.Add(Child, newNode.Nodes);

            AddTreeNode(ParentCollection, newNode);
        }

        /// <summary>
        /// Only the two neighbours are compared, which assumes the rest of the collection is still
        /// in order. If the node compares greater than the one before it, or less than the one
        /// after it, it is taken out and reinserted by AddTreeNode. A node that fits between them
        /// stays where it is.
        /// </summary>
        private void UpdateTreeNode(Aga.Controls.Tree.Node.NodeCollection ParentCollection, AdministratorTreeNode existingNode)
        {
            int existingNodeIndex = ParentCollection.IndexOf(existingNode);

            // Check down
            if (existingNodeIndex > 0)
            {
                int compareResult = existingNode.CompareTo(ParentCollection[existingNodeIndex - 1] as AdministratorTreeNode);
                if (compareResult > 0)
                {
                    ParentCollection.RemoveAt(existingNodeIndex);

                    // Now try and put it back in the correct position
                    AddTreeNode(ParentCollection, existingNode);

                    return;
                }
            }

            // Check Up
            if (existingNodeIndex < ParentCollection.Count - 1)
            {
                int compareResult = existingNode.CompareTo(ParentCollection[existingNodeIndex + 1] as AdministratorTreeNode);
                if (compareResult < 0)
                {
                    ParentCollection.RemoveAt(existingNodeIndex);

                    // Now try and put it back in the correct position
                    AddTreeNode(ParentCollection, existingNode);

                    return;
                }
            }
        }

        /// <summary>
        /// Binary search for the insertion point in a collection already ordered by CompareTo. The
        /// node goes before the first item it compares greater than, and after items it compares
        /// less than or equal to, so ties keep their insertion order. For example, with three items
        /// giving comparisons of ≤, ≤ and &gt;, the search runs min 0, max 3; mid 1 gives min 2;
        /// mid 2 gives max 2, so the node is inserted at 2. An empty collection inserts at 0.
        /// </summary>
        private void AddTreeNode(Aga.Controls.Tree.Node.NodeCollection ParentCollection, AdministratorTreeNode newNode)
        {
            int min = 0;
            int max = ParentCollection.Count;

            while (min < max)
            {
                int mid = (max + min) / 2;
                AdministratorTreeNode midItem = ParentCollection[mid] as AdministratorTreeNode;
                int compareResult = newNode.CompareTo(midItem);

                if (compareResult > 0)
                    max = mid;
                else // Is Less than or equalTo
                    min = mid + 1;
            }

            ParentCollection.Insert(min, newNode);
        }

        #region Tree Events

        /// <summary>
        /// Pushes a selection made in the view to the framework. TempNode is not null-checked, so
        /// each row's Tag is expected to be an AdministratorTreeNode.
        /// </summary>
        private void TreeList_SelectionChanged(object sender, EventArgs e)
        {
            if (TreeList.SelectedNode != null)
            {
                AdministratorTreeNode TempNode = TreeList.SelectedNode.Tag as AdministratorTreeNode;
                FrameworkManagers.TreeManager.SelectNode(TempNode.FrameNode);
            }
        }

        /// <summary>
        /// Only a right click on a row opens a menu. The event's X and Y are relative to the tree
        /// control, so PointToScreen turns them into screen coordinates for the popup.
        /// </summary>
        private void TreeList_NodeMouseClick(object sender, TreeNodeAdvMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right && e.Node != null)
                FrameworkManagers.ContextMenuManager.ShowContextMenu((e.Node.Tag as AdministratorTreeNode).FrameNode.TreeNodeDescription.ContextMenuId, (e.Node.Tag as AdministratorTreeNode).FrameNode.TreeNodeDescription, TreeList.PointToScreen(new System.Drawing.Point(e.X, e.Y)));
        }

        /// <summary>
        /// Double-click opens the node's property dialog; the designer turns off
        /// ExpandOnDoubleClick, so the double-click does not also toggle the node.
        /// </summary>
        private void TreeList_NodeMouseDoubleClick(object sender, TreeNodeAdvMouseEventArgs e)
        {
            if (e.Node != null)
            {
                AdministratorTreeNode tempNode = e.Node.Tag as AdministratorTreeNode;
                if (tempNode != null)
                    FrameworkManagers.PropertyDialogManager.ShowPropertyDialog(tempNode.FrameNode.TreeNodeDescription.PropertyDialogId, tempNode.FrameNode.TreeNodeDescription);
            }
        }

        /// <summary>
        /// Enter does the same as a double-click on the selected row, and Handled stops the tree
        /// from processing the key further.
        /// </summary>
        private void TreeList_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter && TreeList.SelectedNode != null)
            {
                AdministratorTreeNode tempNode = TreeList.SelectedNode.Tag as AdministratorTreeNode;
                if (tempNode != null)
                {
                    FrameworkManagers.PropertyDialogManager.ShowPropertyDialog(tempNode.FrameNode.TreeNodeDescription.PropertyDialogId, tempNode.FrameNode.TreeNodeDescription);
                    e.Handled = true;
                }
            }
        }
        #endregion

        void TreeManager_SelectTreeNodeEvent(BaseTreeNode<ITreeNode10> Node)
        {
            if (Node != null)
            {
                SelectedNode = Node;
                // The node must already be mapped, since the dictionary indexer throws for an
                // unknown key.
                TreeList.SelectedNode = TreeList.GetTreeNodeAdv((FrameTreeNodeToNode[SelectedNode].Owner as AdministratorTreeNode));
            }
        }

        /// <summary>
        /// Shutdown is called only when the framework is not already shutting down.
        /// </summary>
        private void AdministratorForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!FrameworkManagers.ShuttingDown)
            {
                FrameworkManagers.Shutdown(false, false);
            }
        }

        private void RecoverCallBack(object Sender)
        {
            FrameworkManagers.ConfigurationManager.Recover();
        }

        private void DiscardRecoveryCallBack(object Sender)
        {
            FrameworkManagers.ConfigurationManager.DiscardRecovery();
        }

        /// <summary>
        /// Keeps the splitter from moving to the right past a certain point.
        /// </summary>
        private void AdministratorFormSplitter_SplitterMoving(object sender, SplitterEventArgs e)
        {
            // Clamps the split so the space right of the splitter never drops below the status
            // pane's minimum width. For example, with a 1200-wide panel, a 4-wide splitter and the
            // 800 minimum, a drag to 500 gives 500 + 800 > 1196, so SplitX becomes 396.
            if (e.SplitX + StatusPane.MinimumSize.Width > (sender as Control).Parent.Width - (sender as Control).Width)
            {
                e.SplitX = (sender as Control).Parent.Width - (sender as Control).Width - StatusPane.MinimumSize.Width;
            }
        }

        /// <summary>
        /// Shrinks the tree list so the status pane stays within the panel.
        /// </summary>
        private void AdministratorForm_Resize(object sender, EventArgs e)
        {
            // Only in the Normal state: once the status pane's right edge passes the panel, the
            // tree gives up the width. For example, a 1000 panel, an 800 pane and a 4 splitter
            // leave the tree 196 wide.
            if (WindowState == FormWindowState.Normal && StatusPane.Right > AdministratorPanel.Width)
            {
                TreeList.Width = AdministratorPanel.Width - StatusPane.Width - AdministratorFormSplitter.Width;
            }
        }

        /// <summary>
        /// Builds a path of ids from the selected node up to the root, prepending each one, so root
        /// "a" over child "b" gives "a/b/". Nodes with no id are skipped, and with no selection the
        /// path stays empty.
        /// </summary>
        private void TreeList_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            string FullId = "";
            // Iterate through tree nodes and create full path id
            AdministratorTreeNode treeNode = SelectedNode != null ? FrameTreeNodeToNode[SelectedNode].Owner as AdministratorTreeNode : null;
            while (treeNode != null)
            {
                if (treeNode.FrameNode != null && treeNode.FrameNode.TreeNodeDescription != null &&
                    treeNode.FrameNode.TreeNodeDescription.Id != null)
                    FullId = treeNode.FrameNode.TreeNodeDescription.Id + "/" + FullId;
                treeNode = treeNode.Parent as AdministratorTreeNode;
            }
            FrameworkManagers.HelpManager.ShowHelp(sender as Control, "Application/", FullId);
        }

        private void AdministratorForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Preferences are saved before the framework closes.
            SaveFormPreferences();
            FrameworkManagers.CloseFramework();
        }

        /// <summary>
        /// Runs once the form is first shown, when the layout sizes are final.
        /// </summary>
        private void AdministratorForm_Shown(object sender, EventArgs e)
        {
            // Make sure splash screen (if any) is closed
            FrameworkManagers.HideSplashScreen();

            //Get initial width of treelist and ensure at least 22% for it
            TreeList.Width = System.Math.Max(TreeList.Width, Width * 22 / 100);

            // Widening the tree can push the status pane past the panel; the tree then shrinks, as
            // in the resize handler.
            if (StatusPane.Right > AdministratorPanel.Width)
                TreeList.Width = AdministratorPanel.Width - StatusPane.Width - AdministratorFormSplitter.Width;
            OriginalTreeListWidth = TreeList.Width;
            FrameworkManagers.PluginManager.FireStartingMainform();
        }

        /// <summary>
        /// Restores panels to their original size.
        /// </summary>
        private void RestoreLayout()
        {
            // Resets the size to MinimumSize and the state to its settings default, then the tree
            // width recorded in Shown.
            ResetFormPreferences();
            // reset TreeList width
            TreeList.Width = OriginalTreeListWidth;
        }

        private void ItemClicked(object sender, EventArgs e)
        {
            // If apply button is active and some item is checked and user does not manually click on apply button
            // this function will validate the data before doing changes to the toolbox, elementlist or properties panel.
            Validate();

            // Set focus on the sender control
            // Resolves issue where textboxes such as tag isn't validated correctly
            if (sender is Control)
            {
                (sender as Control).Focus();
            }
        }


        #region preferences

        /// <summary>
        /// Saved bounds are used only if they are not empty and fit wholly inside one screen. A
        /// saved Minimized state, or bounds on no screen, fall back to the default window state.
        /// </summary>
        private void LoadFormPreferences()
        {
            bool visibleOnAnyScreen = Properties.Settings.Default.MainFormBounds.IsEmpty == false &&
                                      Screen.AllScreens.Any(s => s.Bounds.Contains(Properties.Settings.Default.MainFormBounds));
            if (visibleOnAnyScreen)
            {
                DesktopBounds = Properties.Settings.Default.MainFormBounds;
            }
            if (visibleOnAnyScreen && Properties.Settings.Default.MainFormWindowState != FormWindowState.Minimized)
            {
                WindowState = Properties.Settings.Default.MainFormWindowState;
            }
            else
            {
                WindowState = GetDefaultMainFormWindowState();
            }
        }

        /// <summary>
        /// When maximized or minimized, RestoreBounds is stored so the next Normal window gets its
        /// normal-size bounds.
        /// </summary>
        private void SaveFormPreferences()
        {
            if (WindowState == FormWindowState.Normal)
            {
                Properties.Settings.Default.MainFormBounds = DesktopBounds;
            }
            else
            {
                Properties.Settings.Default.MainFormBounds = RestoreBounds;
            }

            Properties.Settings.Default.MainFormWindowState = WindowState;
            Properties.Settings.Default.Save();
        }

        private void ResetFormPreferences()
        {
            WindowState = GetDefaultMainFormWindowState();
            Size = MinimumSize;
        }

        /// <summary>
        /// Enum.Parse throws if the default text is not a FormWindowState name.
        /// </summary>
        private FormWindowState GetDefaultMainFormWindowState()
        {
            string defaultValue = GetDefaultSettingsValue("MainFormWindowState");
            return (FormWindowState)Enum.Parse(typeof(FormWindowState), defaultValue);
        }

        /// <summary>
        /// Reads the default declared on the settings property through its
        /// DefaultSettingValueAttribute, not its current value. An unknown property name or a
        /// missing attribute leads to a null dereference.
        /// </summary>
        private string GetDefaultSettingsValue(string propertyName)
        {
            PropertyDescriptorCollection settingsProperties = TypeDescriptor.GetProperties(Properties.Settings.Default);
            AttributeCollection attrCollection = settingsProperties[propertyName].Attributes;
            DefaultSettingValueAttribute defaultValueAttribute =
                (DefaultSettingValueAttribute)attrCollection[typeof(DefaultSettingValueAttribute)];
            return defaultValueAttribute.Value;
        }

        #endregion
    }
}
