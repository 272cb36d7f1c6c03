/*
 * Holds the state of one shown property dialog: its form, dialog type, caption, context and tab
 * nodes. BuildTree walks the type's child node providers recursively from a starting id and
 * collects every visible tab node into Tabs, and Prepare then copies those into SortedTabs ordered
 * by priority. Tab selection, invalidation and show and hide notices go to the type and its
 * providers, locking goes to the form, and Dispose closes every collected tab.
 */
using System.Collections.Generic;
using VideoOS.Administrator.PluginInterfaces;
using VideoOS.Administrator.Framework.Tree;
using System;
using System.Windows.Forms;
using VideoOS.Administrator.Framework.QuestionDialogs;
using VideoOS.Administrator.Framework;

namespace VideoOS.Administrator.Framework.PropertyDialogs
{
    /// <summary>
    /// Instance of a PropertyDialog
    /// </summary>
    public class PropertyDialogInstance : IDisposable
    {
        internal PropertyDialogForm Dialog;
        internal PropertyDialogType Type;
        internal string Caption;
        internal IContextIdentifier Context;

        /// <summary>
        /// Reads Tabs as it stands, so it has to run after BuildTree; SortedTabs is appended to
        /// rather than cleared, and List.Sort does not keep the order of equal priorities.
        /// </summary>
        internal void Prepare()
        {
            SortedTabs.AddRange( Tabs.Values );
            SortedTabs.Sort( new TabPriorityComparer() );
        }
        
        /// <summary>
        /// Selects the tab.
        /// </summary>
        /// <param name="TabId">This Tab Id.</param>
        /// <returns><c>true</c>if successfull, otherwise <c>false</c></returns>
        /// <exception cref="ArgumentException">If the tab could not be found and reload is not available</exception>
        internal bool SelectTab(string TabId)
        {
            BaseTreeNode<ITabTreeNode10> node = Type.RootNode.FindNode(TabId);
            if (node != null)
            {
                return Type.SelectNode(node);
            }
            else if (FrameworkManagers.ConfigurationManager.HasLock(true, true))
            {
                // With the configuration lock held, an unknown id clears the selection, and on
                // success the id is stored in OnReloadSelectNode before the type is invalidated;
                // the return value reports only that clearing, not that TabId was selected.
                bool selected = Type.TrySelectNode(null);
                if (selected)
                {
                    Type.OnReloadSelectNode = TabId;
                    Type.Invalidate();
                }
                return selected;
            }
            // Reached when the id is not in the tree and HasLock returns false.
            throw new ArgumentException("Tab not found.");
        }

        internal bool SelectTab(BaseTreeNode<ITabTreeNode10> Node)
        {
            return Type.SelectNode(Node);
        }

        internal bool HasTab(string TabId)
        {
            return Type.RootNode.HasTab(TabId);
        }

        internal void BuildTree(Dictionary<IPropertyDialogTabProvider10, List<ITabTreeNode10>> TabLists, string id, IContextIdentifier Context)
        {
            // Only ids with registered providers have children, so the recursion stops at any id
            // without an entry.
            if (Type.ChildNodeProviders.ContainsKey(id))
            {
                bool AllowProvidersToReloadParentTab;
                foreach (IPropertyDialogTabProvider10 provider in Type.ChildNodeProviders[id])
                {
                    List<ITabTreeNode10> thisObjectNodes = new List<ITabTreeNode10>();
                    provider.ListTreeNodeChildren(Context, thisObjectNodes, out AllowProvidersToReloadParentTab);
                    // Each provider with non-empty DisplayText overwrites Caption, so the last
                    // such provider visited wins.
                    if (!string.IsNullOrEmpty(provider.DisplayText))
                        Caption = provider.DisplayText;
                    foreach (ITabTreeNode10 node in thisObjectNodes)
                    {
                        // A node whose Values entry under "HideTab_" plus its Id equals "1" is
                        // skipped along with its whole subtree, because the recursive call below
                        // is never reached; below the top level, the Context checked is the parent
                        // node.
                        if (Context.Values.ContainsKey("HideTab_" + node.Id) && Context.Values["HideTab_" + node.Id] == "1")
                            continue;

                        // The node is its own key, so adding the same node twice makes
                        // Dictionary.Add throw.
                        Tabs.Add(node, node);
                        BuildTree(TabLists, node.Id, node);
                    }
                }
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Disposes the property dialog instance
        /// </summary>
        public void Dispose()
        {
            foreach (ITabTreeNode10 Node in Tabs.Values)
            {
                Node.Close();
            }
        }

        #endregion

        internal void AsynchroneUpdate()
        {
            Type.Invalidate();
        }

        /// <summary>
        /// Event message that a PropertyDialogInstance is shown.
        /// </summary>
        internal void OnShow()
        {
            // A provider registered under several ids is notified once for each list it appears
            // in.
            foreach (List<IPropertyDialogTabProvider10> providers in Type.ChildNodeProviders.Values)
            {
                foreach (IPropertyDialogTabProvider10 provider in providers)
                {
                    provider.OnShow();
                }
            }
        }

        /// <summary>
        /// Event message that a PropertyDialogInstance is hidden.
        /// </summary>
        internal void OnHide()
        {
            foreach (List<IPropertyDialogTabProvider10> providers in Type.ChildNodeProviders.Values)
            {
                foreach (IPropertyDialogTabProvider10 provider in providers)
                {
                    provider.OnHide();
                }
            }
        }

        internal void LockPropertyDialog()
        {
            Dialog.LockPropertyDialog();
        }

        internal void UnlockPropertyDialog()
        {
            Dialog.UnlockPropertyDialog();
        }

        internal Dictionary<IContextIdentifier, ITabTreeNode10> Tabs = new Dictionary<IContextIdentifier, ITabTreeNode10>();
        internal List<ITabTreeNode10> SortedTabs = new List<ITabTreeNode10>();
    }
}
