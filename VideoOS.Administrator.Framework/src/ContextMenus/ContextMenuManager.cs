/*
 * Keeps plugin item providers grouped by a string menu id and, on request, asks every provider
 * registered under an id to add items for a given context, then turns those items into WinForms
 * entries. ShowContextMenu builds and shows a popup, FillMenu rebuilds the entries of an existing
 * menu, and FillToolbar fills a flat toolbar. All three group items by ParentId, with null meaning
 * the top level, and order each level with MenuItemPriorityComparer. A click runs the item's
 * OnClick inside a configuration write and then makes a restore point. The popup takes the
 * framework focus while it is in use and releases it when it hides.
 */
using System;
using System.Collections.Generic;
using VideoOS.Administrator.PluginInterfaces;
using System.Windows.Forms;
using VideoOS.Administrator.Configuration;
using Aga.Controls.Tree;
using System.Drawing;

namespace VideoOS.Administrator.Framework.ContextMenus
{
	public class ContextMenuManager : IContextMenuServer10, IFocusableControl
	{
		/// <summary>
		/// Maps a menu id to the providers registered for it; for an id never registered, the show
		/// and fill methods return without building anything.
		/// </summary>
		private Dictionary<string, ContextMenuType> ContextMenuTypes = new Dictionary<string, ContextMenuType>();

		/// <summary>
		/// One popup is reused by every ShowContextMenu call; its items are cleared and rebuilt
		/// each time.
		/// </summary>
		ContextMenuStrip Menu = new ContextMenuStrip();

		public ContextMenuManager()
		{
			// Hooked once here so that hiding the popup by any route releases the focus taken in
			// ShowContextMenu.
			Menu.VisibleChanged +=new EventHandler(Menu_VisibleChanged);
		}

		#region IContextMenuServer Members

		/// <summary>
		/// Registering under an existing id appends to the same list, so providers are asked in
		/// registration order; nothing stops the same provider being added twice, and it is then
		/// asked twice per build.
		/// </summary>
		public void RegisterContextMenuType(VideoOS.Administrator.PluginInterfaces.IContextMenuItemProvider10 ContextMenuItemProvider)
		{
			if (!ContextMenuTypes.ContainsKey(ContextMenuItemProvider.Id))
			{
				ContextMenuType ContextMenuType = new ContextMenuType();
				ContextMenuTypes.Add(ContextMenuItemProvider.Id, ContextMenuType);
			}
			ContextMenuTypes[ContextMenuItemProvider.Id].MenuItemProviders.Add(ContextMenuItemProvider);
		}

		public void ShowContextMenu(string id, VideoOS.Administrator.PluginInterfaces.IContextIdentifier Context, Point Position)
		{
            // Find focus in legacy UIs

            foreach (Form SomeForm in Application.OpenForms)
            {
                // Position is used in screen coordinates, as Menu.Show expects; only the first
                // top-level form is tried, and the break ends the search even when no child
                // control lies under the point.
                if (SomeForm.TopLevel)
                {
                    Control Focus = SomeForm.GetChildAtPoint(SomeForm.PointToClient(Position));
                    if (Focus != null)
                        Focus.Focus();
                    break;
                }
            }

            // The focus step above runs even when the id turns out to be unknown.
            if (!ContextMenuTypes.ContainsKey(id))
				return;

			ContextIdentifier MenuContext = new ContextIdentifier(Context);

			// Providers can read the menu id under the key "ContextMenu", so one provider
			// registered under several ids can tell which menu is being built.
			MenuContext.Values["ContextMenu"] = id;
			// build the menu from the context menu providers

			Menu.Items.Clear();

			ContextMenuType ContextMenuType = ContextMenuTypes[id];

			// first collect all items from all providers in a dictionary of ParentIds and a list of child items
			Dictionary<string, List<IContextMenuItem10>> ContextMenuItems = new Dictionary<string, List<IContextMenuItem10>>();

			// The finally block makes EndWrite run even when a provider throws or when the early
			// return below leaves the method.
			FrameworkManagers.ConfigurationManager.BeginWrite();
			try
			{

				foreach (IContextMenuItemProvider10 ContextMenuItemProvider in ContextMenuType.MenuItemProviders)
				{
					List<IContextMenuItem10> menuItems = new List<IContextMenuItem10>();
					ContextMenuItemProvider.SetupContextMenuEvent(MenuContext, menuItems);
					foreach (IContextMenuItem10 Item in menuItems)
					{
						string ParentId = Item.ParentId;
						if (ParentId == null)
							ParentId = "";
						if (!ContextMenuItems.ContainsKey(ParentId))
							ContextMenuItems.Add(ParentId, new List<IContextMenuItem10>());
						ContextMenuItems[ParentId].Add(Item);
					}
				}

				// With no top-level items (none at all, or only child items) there is no menu to
				// show, and BuildMenu below would throw, because it looks up the "" key without
				// checking it. An item whose ParentId names no item is never shown, since only ids
				// reachable from "" are visited.
				if (!ContextMenuItems.ContainsKey(""))
					return;

				// Focus is taken only once a menu is certain to be shown; Menu_VisibleChanged
				// gives it back.
				FrameworkManagers.SetFocusedControl(this);

				BuildMenu(Menu.Items, ContextMenuItems, "");

			}
			finally
			{
				FrameworkManagers.ConfigurationManager.EndWrite();
			}

		    // The popup is shown only after EndWrite, outside the write section.
		    Menu.Show(Position);
		}

		void Menu_VisibleChanged(object sender, EventArgs e)
		{
			// Focus is cleared only if this manager still holds it, so a control that took focus
			// in the meantime keeps it.
			if (!Menu.Visible)
				if (FrameworkManagers.FocusedControl == this)
					FrameworkManagers.SetFocusedControl(null);
		}

		/// <summary>
		/// Only entries with a Tag are removed, which are the ones BuildMenu creates for items;
		/// entries the caller added without a Tag stay in place.
		/// </summary>
		public void FillMenu(ToolStripItemCollection menu, string id, IContextIdentifier Context)
		{
			// Entries are gathered first because removing from the collection while enumerating it
			// would invalidate the enumerator.
			List<ToolStripItem> ToRemove = new List<ToolStripItem>();
			foreach (ToolStripItem Item in menu)
			{
				if (Item.Tag != null)
					ToRemove.Add(Item);
			}
			foreach (ToolStripItem Item in ToRemove)
			{
				menu.Remove(Item);
			}

			if (!ContextMenuTypes.ContainsKey(id))
				return;

			ContextIdentifier MenuContext = new ContextIdentifier(Context);

			MenuContext.Values["ContextMenu"] = id;

			ContextMenuType ContextMenuType = ContextMenuTypes[id];

			// first collect all items from all providers in a dictionary of ParentIds and a list of child items
			Dictionary<string, List<IContextMenuItem10>> ContextMenuItems = new Dictionary<string, List<IContextMenuItem10>>();

			foreach (IContextMenuItemProvider10 ContextMenuItemProvider in ContextMenuType.MenuItemProviders)
			{
				List<IContextMenuItem10> menuItems = new List<IContextMenuItem10>();
				ContextMenuItemProvider.SetupContextMenuEvent(MenuContext, menuItems);
				foreach (IContextMenuItem10 Item in menuItems)
				{
					string ParentId = Item.ParentId;
					if (ParentId == null)
						ParentId = "";
					if (!ContextMenuItems.ContainsKey(ParentId))
						ContextMenuItems.Add(ParentId, new List<IContextMenuItem10>());
					ContextMenuItems[ParentId].Add(Item);
				}
			}

			// With no top-level items the menu stays empty.
			if (ContextMenuItems.ContainsKey(""))
				BuildMenu(menu, ContextMenuItems, "");
		}

		/// <summary>
		/// Builds one level, then recurses into each item whose Id is itself a ParentId key.
		/// Example: A (ParentId null), "-" (ParentId null) and B (ParentId "A") give {"": [A, "-"],
		/// "A": [B]}; the top level gets A and a separator in priority order, and A's drop-down
		/// gets B. The lists are sorted in place.
		/// </summary>
		private void BuildMenu(ToolStripItemCollection menuItemCollection, Dictionary<string, List<IContextMenuItem10>> ContextMenuItems, string ParentId)
		{
			List<IContextMenuItem10> Items = ContextMenuItems[ParentId];
			Items.Sort(new MenuItemPriorityComparer());
			foreach (IContextMenuItem10 I in Items)
			{
				if (I.DisplayText == "-")
				{
					menuItemCollection.Add(new ToolStripSeparator());
				}
				else
				{
					ToolStripMenuItem mi = new ToolStripMenuItem(I.DisplayText, I.Image, MenuItemClick);
					mi.Tag = I;
					if (ContextMenuItems.ContainsKey(I.Id))
					{
						BuildMenu(mi.DropDownItems, ContextMenuItems, I.Id);
					}
					menuItemCollection.Add(mi);
				}
			}
		}

		/// <summary>
		/// Clicks are ignored during shutdown or when focus cannot be taken. The restore point is
		/// made only if OnClick returns normally, while EndWrite and the cursor are restored in
		/// every case.
		/// </summary>
		void MenuItemClick(object Sender, EventArgs args)
		{
            if (FrameworkManagers.ShuttingDown)
                return;
            if (!FrameworkManagers.SetFocusedControl(this))
                return;

			ToolStripMenuItem Item = Sender as ToolStripMenuItem;
			IContextMenuItem10 I = Item.Tag as IContextMenuItem10;
			if (I.OnClick != null)
			{
				Cursor previousCursor = Cursor.Current;
				Cursor.Current = Cursors.WaitCursor;
				FrameworkManagers.ConfigurationManager.BeginWrite();
				try
				{
					I.OnClick(I, args);

					FrameworkManagers.ConfigurationManager.MakeRestorePoint("CONTEXTMENU");
				}
				finally
				{
					FrameworkManagers.ConfigurationManager.EndWrite();
					Cursor.Current = previousCursor;
				}
			}
		}
		#endregion
	
		#region IFocusableControl Members
		void IFocusableControl.Enter()
		{
		}

		void IFocusableControl.Leave(IFocusableControl NewFocusedControl, System.ComponentModel.CancelEventArgs Cancel)
		{
		}

		void IFocusableControl.ConfigurationChanged()
		{
		}
		#endregion

		/// <summary>
		/// Gives code in this assembly access to the shared popup.
		/// </summary>
		internal Control GetContextMenu()
		{
			return Menu;
		}

		#region IContextMenuServer10 Members

		/// <summary>
		/// Enumerates lazily over every id and its providers; registering a provider while a caller
		/// is still iterating changes the collections under the enumerator, which makes it throw.
		/// </summary>
		public IEnumerable<IContextMenuItemProvider10> ContextMenuProviders
		{
			get 
            { 
				foreach (ContextMenuType Type in ContextMenuTypes.Values)
				{
					foreach (IContextMenuItemProvider10 Provider in Type.MenuItemProviders)
					{
						yield return Provider;
					}
				}
			}
		}

		#endregion

		/// <summary>
		/// Unlike FillMenu, every existing toolbar item is removed, including those the caller
		/// added.
		/// </summary>
		public void FillToolbar(ToolStripItemCollection toolbar, string id, ContextIdentifier Context)
		{
			List<ToolStripItem> ToRemove = new List<ToolStripItem>();
			foreach (ToolStripItem Item in toolbar)
			{
				ToRemove.Add(Item);
			}
			foreach (ToolStripItem Item in ToRemove)
			{
				toolbar.Remove(Item);
			}

			if (!ContextMenuTypes.ContainsKey(id))
				return;

			ContextIdentifier MenuContext = new ContextIdentifier(Context);

			MenuContext.Values["ContextMenu"] = id;

			ContextMenuType ContextMenuType = ContextMenuTypes[id];

			// first collect all items from all providers in a dictionary of ParentIds and a list of child items
			Dictionary<string, List<IContextMenuItem10>> ContextMenuItems = new Dictionary<string, List<IContextMenuItem10>>();

			foreach (IContextMenuItemProvider10 ContextMenuItemProvider in ContextMenuType.MenuItemProviders)
			{
				List<IContextMenuItem10> menuItems = new List<IContextMenuItem10>();
				ContextMenuItemProvider.SetupContextMenuEvent(MenuContext, menuItems);
				foreach (IContextMenuItem10 Item in menuItems)
				{
					string ParentId = Item.ParentId;
					if (ParentId == null)
						ParentId = "";
					if (!ContextMenuItems.ContainsKey(ParentId))
						ContextMenuItems.Add(ParentId, new List<IContextMenuItem10>());
					ContextMenuItems[ParentId].Add(Item);
				}
			}

			// With no top-level items the toolbar stays empty.
			if (ContextMenuItems.ContainsKey(""))
				BuildToolbar(toolbar, ContextMenuItems, "");
		}

        /// <summary>
        /// Only the top level is built, so items with a ParentId are collected but never appear.
        /// Buttons show just the image, carry the text as their tooltip and take the item Id as
        /// their Name.
        /// </summary>
        private void BuildToolbar(ToolStripItemCollection toolbar, Dictionary<string, List<IContextMenuItem10>> ContextMenuItems, string ParentId)
		{
			List<IContextMenuItem10> Items = ContextMenuItems[ParentId];
			Items.Sort(new MenuItemPriorityComparer());
			foreach (IContextMenuItem10 I in Items)
			{
				if (I.DisplayText == "-")
				{
					toolbar.Add(new ToolStripSeparator());
				}
				else
				{
					ToolStripButton mi = new ToolStripButton(I.DisplayText, I.Image, ToolBarMenuItemClick, I.Id);
					mi.ToolTipText = I.DisplayText;
					mi.DisplayStyle = ToolStripItemDisplayStyle.Image;
					mi.Tag = I;
					toolbar.Add(mi);
				}
			}
		}

        /// <summary>
        /// Raised for every toolbar button click, with the button as sender, before focus is
        /// checked and before OnClick runs.
        /// </summary>
        public event EventHandler ToolbarMenuItemClickEvent;

		void ToolBarMenuItemClick(object Sender, EventArgs args)
		{
            if (ToolbarMenuItemClickEvent != null)
                ToolbarMenuItemClickEvent(Sender, args);

            if (!FrameworkManagers.SetFocusedControl(this))
                return;

			ToolStripButton Item = Sender as ToolStripButton;
			IContextMenuItem10 I = Item.Tag as IContextMenuItem10;
			if (I.OnClick != null)
			{
                Cursor previousCursor = Cursor.Current;
                Cursor.Current = Cursors.WaitCursor;
                FrameworkManagers.ConfigurationManager.BeginWrite();

				try
				{
					// If shutdown began during OnClick, no restore point is made and EndWrite is
					// skipped, but the cursor is still restored.
					I.OnClick(I, args);
                    if (FrameworkManagers.ShuttingDown)
                        return;

					FrameworkManagers.ConfigurationManager.MakeRestorePoint("CONTEXTMENU");
				}
				finally
				{
                    if (!FrameworkManagers.ShuttingDown)
                        FrameworkManagers.ConfigurationManager.EndWrite();
                    Cursor.Current = previousCursor;
                }
			}
		}
	}
}
