/*
 * Manages property dialogs: plugins register tab providers grouped by dialog id and provider id,
 * and ShowPropertyDialog builds a tree of tabs for a context and shows it modally. Dialogs can
 * nest: each open dialog sits on ActiveDialogs, and VisibleDialog tracks the form on screen for
 * SelectTab and for owning the next form. A show runs inside a configuration BeginWrite/EndWrite
 * pair, keeps the main tree frozen while open, and afterwards reloads the parent dialog's
 * previously selected tab. AsyncUpdate, LockPropertyDialog and UnlockPropertyDialog act only when
 * the topmost dialog has the given id.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

using VideoOS.Administrator.PluginInterfaces;
using VideoOS.Administrator.Framework.Tree;
using VideoOS.Administrator.Framework.QuestionDialogs;

namespace VideoOS.Administrator.Framework.PropertyDialogs
{
	public class PropertyDialogManager : IPropertyDialogServer10, IFocusableControl
	{
		/// <summary>
		/// Dialogs currently open, innermost on top; ActiveDialog peeks it and returns null when
		/// empty.
		/// </summary>
		internal Stack<PropertyDialogInstance> ActiveDialogs = new Stack<PropertyDialogInstance>();

		/// <summary>
		/// Form now on screen; set back to the parent's form when a nested dialog closes.
		/// </summary>
		internal PropertyDialogForm VisibleDialog = null;

		/// <summary>
		/// Registered dialog types keyed by dialog id.
		/// </summary>
		private Dictionary<string, PropertyDialogType> TreeNodeTypes = new Dictionary<string, PropertyDialogType>();

		internal PropertyDialogInstance ActiveDialog
		{
			get
			{
				if (ActiveDialogs.Count == 0)
					return null;
				return ActiveDialogs.Peek();
			}
		}

		#region IPropertyDialogServer10 Members

		/// <summary>
		/// The dialog type is created the first time its DialogId is seen, then the provider is
		/// filed twice: in the per-Id provider list and in the TreeNodeType for that Id. Providers
		/// sharing an Id add to one list, and registering the same provider twice adds it twice.
		/// </summary>
		void IPropertyDialogServer10.RegisterPropertyDialog(IPropertyDialogTabProvider10 Provider)
		{
			if (!TreeNodeTypes.ContainsKey(Provider.DialogId))
			{
				PropertyDialogType type = new PropertyDialogType(this, Provider.DialogId);
				TreeNodeTypes.Add(Provider.DialogId, type);
			}
			if (!TreeNodeTypes[Provider.DialogId].ChildNodeProviders.ContainsKey(Provider.Id))
			{
				TreeNodeTypes[Provider.DialogId].ChildNodeProviders.Add(Provider.Id, new List<IPropertyDialogTabProvider10>());
			}
			TreeNodeTypes[Provider.DialogId].ChildNodeProviders[Provider.Id].Add(Provider);

			if (!TreeNodeTypes[Provider.DialogId].TreeNodeTypes.ContainsKey(Provider.Id))
			{
				TreeNodeType<ITabTreeNode10> nodeType = new TreeNodeType<ITabTreeNode10>();
				TreeNodeTypes[Provider.DialogId].TreeNodeTypes.Add(Provider.Id, nodeType);
			}
			TreeNodeTypes[Provider.DialogId].TreeNodeTypes[Provider.Id].ChildNodeProviders.Add(Provider);
		}

		/// <summary>
		/// Returns false when id is unknown, the parent dialog refuses to deselect, the user
		/// cancels, focus cannot be taken or no tab is built; otherwise returns the form's
		/// ShowDialog result.
		/// </summary>
		public bool ShowPropertyDialog(string id, IContextIdentifier Context)
		{
			Cursor currentCursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			FrameworkManagers.ConfigurationManager.BeginWrite();
			try
			{
				bool RetVal = false;
				if (!TreeNodeTypes.ContainsKey(id))
					return RetVal;

				// Kept so the parent dialog's selected tab can be reloaded once the nested dialog
				// closes.
				string SelectedNodePath = null;

				if (this.ActiveDialog != null)
				{
					BaseTreeNode<ITabTreeNode10> CurrentNode = this.ActiveDialog.Type.SelectedNode;
					if (CurrentNode != null)
					{
						SelectedNodePath = CurrentNode.TreeNodeDescription.NodeKey;
					}

					// The parent's node is deselected first so its tab can leave; if it refuses,
					// nothing is opened.
					if(!ActiveDialog.Type.TrySelectNode(null))
						return false;

					// Ask to save config changes by first level PropertyDialog
					if (FrameworkManagers.ConfigurationManager.HasChangedInThisRestorePointLevel())
					{
						// Save keeps the changes and goes on; Cancel reselects the earlier node
						// and aborts; Discard undoes the PropertyDialog restore point level first.
						// An answer matching no case goes on like Save.
						string answer = FrameworkManagers.QuestionDialogManager.ShowQuestionDialog("OpenAnotherDialog", null);
						ActiveDialog.Dialog.Refresh();
						switch(answer)
						{
							case "Save":
								break;
							case "Cancel":
								ActiveDialog.Type.SelectNode(CurrentNode);
								return false;
							case "Discard":
								ActiveDialog.Type.TrySelectNode(null);
								FrameworkManagers.ConfigurationManager.UndoRestorePointLevel("PropertyDialog");
								break;
						}
					}
				}

				// The main tree stays frozen while the dialog is open; Thaw runs in the finally
				// below.
				FrameworkManagers.TreeManager.Freeze();
				try
				{
					// Copied so adding the PropertyDialog key does not change the caller's
					// context.
					ContextIdentifier NewContext = new ContextIdentifier(Context);
					NewContext["PropertyDialog"] = id;
					if (!FrameworkManagers.SetFocusedControl(this))
						return RetVal;

					IApplicationStatistics10 applicationStatistics = FrameworkManagers.PluginManager.QueryInterface("IApplicationStatistics10") as IApplicationStatistics10;
					if (applicationStatistics != null)
						applicationStatistics.CountFeatureUsage("PropertyDialog", id);

					PropertyDialogType DialogType = TreeNodeTypes[id];
					using (PropertyDialogInstance NewDialog = new PropertyDialogInstance())
					{
						NewDialog.Context = NewContext;
						NewDialog.Dialog = new PropertyDialogForm();
						NewDialog.Type = DialogType;
						NewDialog.Caption = "";

						// Create root node to start with
						NewDialog.Type.RootNode.TreeNodeDescription = new TabTreeRootNode(NewContext);
						// One map is shared by the whole BuildTree walk that starts at the Root
						// node.
						Dictionary<IPropertyDialogTabProvider10, List<ITabTreeNode10>> AlreadyUsed = new Dictionary<IPropertyDialogTabProvider10, List<ITabTreeNode10>>();
						NewDialog.BuildTree(AlreadyUsed, "Root", NewContext);

						// No tabs means nothing to show: focus is released and false returned.
						if (NewDialog.Tabs.Count < 1)
						{
							FrameworkManagers.SetFocusedControl(null);
							return RetVal;
						}

						NewDialog.Prepare();
						// The instance is pushed before ShowDialog and popped after it, also when
						// it throws, so ActiveDialog always points to the dialog on screen.
						this.ActiveDialogs.Push(NewDialog);
						// Passed to ShowDialog as the previous form and restored after it closes.
						PropertyDialogForm PrevVisibleDialog = this.VisibleDialog;
						this.VisibleDialog = NewDialog.Dialog;

						try
						{
							RetVal = NewDialog.Dialog.ShowDialog(NewDialog, PrevVisibleDialog);
						}
						finally
						{
							ActiveDialogs.Pop();
							this.VisibleDialog = PrevVisibleDialog;
						}
					}
					// Focus is released only after the dialog has closed.
					FrameworkManagers.SetFocusedControl(null);
				}
				finally
				{
					FrameworkManagers.TreeManager.Thaw();

					// Reload tab that may have changed 
					if (this.ActiveDialog != null)
						this.ActiveDialog.Type.ReloadTab(ActiveDialog.Type.RootNode.FindNode(SelectedNodePath));
				}

				return RetVal;
			}
			finally
			{
				//If the ConfigManager cannot end write when there is an error, this is not a inter-working issue. 
				//But the task is to end writing in all cases, including when there is an error.
				try
				{
					FrameworkManagers.ConfigurationManager.EndWrite();
				}
				catch (InvalidOperationException)
				{ }
				// The cursor is restored last, after EndWrite, whether or not it failed.
				Cursor.Current = currentCursor;
			}
		}

		/// <summary>
		/// Throws InvalidOperationException when no dialog is on screen; otherwise the visible
		/// form's instance picks the tab.
		/// </summary>
		public bool SelectTab(string TabId)
		{
			if (this.VisibleDialog == null)
				throw new InvalidOperationException();
			return this.VisibleDialog.Instance.SelectTab(TabId);
		}
		#endregion

		/// <summary>
		/// Only the topmost dialog is updated, and only if its type matches id; parent dialogs
		/// further down the stack are left alone.
		/// </summary>
		public void AsyncUpdate(string id)
		{
			PropertyDialogInstance Dialog = this.ActiveDialog;
			if (Dialog != null && Dialog.Type.DialogId == id)
				Dialog.AsynchroneUpdate();
		}

		public void LockPropertyDialog(string id)
		{
			PropertyDialogInstance Dialog = this.ActiveDialog;
			if (Dialog != null && Dialog.Type.DialogId == id)
				Dialog.LockPropertyDialog();
		}

		public void UnlockPropertyDialog(string id)
		{
			PropertyDialogInstance Dialog = this.ActiveDialog;
			if (Dialog != null && Dialog.Type.DialogId == id)
				Dialog.UnlockPropertyDialog();
			}

		#region Implementation of IFocusableControl
		/// <summary>
		/// The manager holds focus only while a dialog is open, so these hooks do nothing and Leave
		/// never cancels.
		/// </summary>
		void IFocusableControl.Enter()
		{
		}

		void IFocusableControl.Leave(IFocusableControl NewFocusedControl, System.ComponentModel.CancelEventArgs Cancel)
		{
		}

		void IFocusableControl.ConfigurationChanged()
		{
			// There is nothing to do as far as I can see
		}
		#endregion

	}		
}
