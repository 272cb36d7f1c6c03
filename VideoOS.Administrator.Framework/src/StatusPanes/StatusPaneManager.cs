/*
 * Keeps a registry of status panes by Id and shows at most one of them at a time inside a
 * StatusPaneControl, tracking whether its edits are unsaved. ShowStatusPane first closes the
 * current pane, asking the "Navigate" question if that pane is dirty, and then prepares the new
 * pane on the UI thread, either directly or through the thread pool. The active pane, its control
 * and its context are kept together and passed to every pane callback. As an IFocusableControl the
 * manager reloads on Enter and offers save or discard on Leave. StatusPaneControl must be assigned
 * before a pane is shown, because the show path uses it without a null check.
 */
using System;
using System.Windows.Forms;
using VideoOS.Administrator.Framework.QuestionDialogs;
using VideoOS.Administrator.Framework.Tree;
using VideoOS.Administrator.PluginInterfaces;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;

namespace VideoOS.Administrator.Framework.StatusPanes
{
	public class StatusPaneManager : IStatusPaneServer10, IFocusableControl
	{
        private StatusPaneControl StatusPaneControl_;
		/// <summary>
		/// Gets or sets the status pane control.
		/// </summary>
		/// <value>The status pane control.</value>
		public StatusPaneControl StatusPaneControl
		{
			get
			{
				return StatusPaneControl_;
			}
			// Unhooks all three handlers from the old control before hooking the new one, so a
			// replaced control stops getting dirty changes and Enter calls. Assigning the same
			// control again nets one subscription, and assigning null leaves none.
			set
			{
				if(StatusPaneControl_ != null)
				{
					StatusPaneDirtyChange -= StatusPaneControl_.SetContentDirty;
					StatusPaneControl_.Enter -= StatusPaneControl__Enter;
                    FrameworkManagers.ConfigurationManager.ConfigurationChanged -= ConfigurationManager_ConfigurationChanged;
                }
				StatusPaneControl_ = value;
				if(StatusPaneControl_ != null)
				{
					StatusPaneDirtyChange += StatusPaneControl_.SetContentDirty;
					StatusPaneControl_.Enter += StatusPaneControl__Enter;
                    FrameworkManagers.ConfigurationManager.ConfigurationChanged += ConfigurationManager_ConfigurationChanged;
				}

			}
		}

        private delegate void ChangeConfigDataActiveStatusPaneDelegate();
        /// <summary>
        /// Required for async/invoke operation (but private because user should use the ConfigurationChanged event on the plugin)
        /// </summary>
        private void ChangeConfigDataActiveStatusPane()
        {
            // Off the UI thread, the call queues itself onto the control's thread and returns at
            // once, so the pane callback runs later on the UI thread.
            if (StatusPaneControl_.InvokeRequired)
            {
                StatusPaneControl_.BeginInvoke(new ChangeConfigDataActiveStatusPaneDelegate(ChangeConfigDataActiveStatusPane));
                return;
            }
            // The finally block makes sure EndWrite runs even if the pane's callback throws. A
            // queued call finds no pane when the pane was closed meanwhile.
            FrameworkManagers.ConfigurationManager.BeginWrite();
            try
            {
                if (ActiveStatusPane != null)
                    ActiveStatusPane.ConfigDataChanged(ActiveContext, ActiveControl);
            }
            finally
            {
                FrameworkManagers.ConfigurationManager.EndWrite();
            }
        }
        /// <summary>
        /// Checks for an active pane before marshalling; the queued call checks again because the
        /// pane may close before it runs.
        /// </summary>
        private void ConfigurationManager_ConfigurationChanged(object sender, EventArgs e)
        {
            if (ActiveStatusPane != null)
            {
                ChangeConfigDataActiveStatusPane();
	        }
        }

		/// <summary>
		/// Makes the manager the focused control when the user enters the pane control; the check
		/// avoids setting it again when it already has focus.
		/// </summary>
		private void StatusPaneControl__Enter(object sender, EventArgs e)
		{
            if (FrameworkManagers.FocusedControl != this)
            {
                FrameworkManagers.SetFocusedControl(this);
            }
		}

		/// <summary>
		/// Panes keyed by Id; RegisterStatusPane rejects a second pane with an Id that is already
		/// present.
		/// </summary>
		private Dictionary<string, IStatusPane10> StatusPanes = new Dictionary<string, IStatusPane10>();

        /// <summary>
        /// These three values belong together: PreparePane fills ActiveControl for ActiveContext,
        /// and all three are passed to every pane callback.
        /// </summary>
        IStatusPane10 ActiveStatusPane = null;
        Control ActiveControl = null;
        IContextIdentifier ActiveContext = null;
        /// <summary>
        /// CloseStatusPane hands the outgoing pane, context and control to this object instead of
        /// calling ClosePane itself.
        /// </summary>
        private StatusPaneCloser _statusPaneCloser;

		public StatusPaneManager()
		{
			_statusPaneCloser = new StatusPaneCloser();
            // Deleting the selected tree node clears the dirty flag without saving or asking.
            FrameworkManagers.TreeManager.DeleteSelectedTreeNodeEvent += TreeManager_DeleteSelectedTreeNodeEvent;
		}

        void TreeManager_DeleteSelectedTreeNodeEvent(BaseTreeNode<ITreeNode10> Node)
        {
            SetStatusPaneDirty(false);
        }

        internal Control GetStatusPaneControl()
		{
			return ActiveControl;
		}

        /// <summary>
        /// Needs an active pane. The pane may set Cancel to refuse; then no restore point is made
        /// and the flag stays dirty.
        /// </summary>
        public void Save(CancelEventArgs Cancel)
		{
                ActiveStatusPane.SaveConfigData(ActiveContext, ActiveControl, Cancel);
                if (!Cancel.Cancel)
                {
                    FrameworkManagers.ConfigurationManager.MakeRestorePoint("STATUSPANE");
                    SetStatusPaneDirty(false);
                }
		}
        public void Load()
		{
            if (ActiveStatusPane != null)
            {
                    ActiveStatusPane.LoadConfigData(ActiveContext, ActiveControl);
            }
		}
		/// <summary>
		/// Returns false and keeps the existing entry when the Id is already registered; as an
		/// explicit implementation it is reachable only through IStatusPaneServer10.
		/// </summary>
		bool IStatusPaneServer10.RegisterStatusPane(IStatusPane10 Pane)
		{
			if(StatusPanes.ContainsKey(Pane.Id))
				return false;
			StatusPanes.Add(Pane.Id, Pane);
			return true;
		}

        /// <summary>
        /// Closes the status pane
        /// </summary>
        /// <returns>True is user clicked No or Save. False if user clicked Cancel</returns>
        public bool CloseStatusPane()
        {
            if(ActiveStatusPane != null)
            {
                // Returns false when the user cancels or the save is cancelled, and the finally
                // block still runs EndWrite on those early returns. Any other answer ends with the
                // flag cleared.
                if (IsActiveDirty)
                {
                    FrameworkManagers.ConfigurationManager.BeginWrite();
                    try
                    {
                        // "Discard" clears the flag without saving; "Cancel" (the dialog closed)
                        // keeps the pane and its edits.
                        string answer = FrameworkManagers.QuestionDialogManager.ShowQuestionDialog("Navigate", null);
                        if (answer == "Cancel")
                            return false;
                        if (answer == "Save")
                        {
                            CancelEventArgs cancelEventArgs = new CancelEventArgs();
                            Save(cancelEventArgs);
                            if (cancelEventArgs.Cancel)
                            {
                                return false;
                            }
                        }
                        SetStatusPaneDirty(false);
                    }
                    finally
                    {
                        FrameworkManagers.ConfigurationManager.EndWrite();
                    }
                }
				// ActiveControl and ActiveContext keep their old values here; only
				// ActiveStatusPane is cleared.
				_statusPaneCloser.AddStatusPane(ActiveStatusPane, ActiveContext, ActiveControl);
                ActiveStatusPane = null;
                StatusPaneControl.StatusPaneContent.Enabled = false;
			}
			// NOTE: This seems to be the only way to force the unmanaged handles used by the webbrowser 
			// control to be released fast enough.
			GC.Collect();
            return true;
        }

        /// <summary>
        /// Runs on a thread-pool thread and unpacks the {id, Context} array built by
        /// ShowStatusPaneAsync.
        /// </summary>
        private void ShowStatusPaneWorkItem(object args)
        {
            object[] argArray = args as object[];
            string id = argArray[0] as string;
            IContextIdentifier Context = argArray[1] as IContextIdentifier;
            // Invoke blocks this pool thread until the UI thread has finished showing the pane.
            StatusPaneControl.StatusPaneContent.Invoke(new ShowStatusPaneInvokeDelegate(ShowStatusPaneInvoke), new object[] { id, Context });
        }

        private delegate void ShowStatusPaneInvokeDelegate(string id, IContextIdentifier Context);
        /// <summary>
        /// Must run on the UI thread, since it adds controls to the panel.
        /// </summary>
        private void ShowStatusPaneInvoke(string id, IContextIdentifier Context)
        {
            FrameworkManagers.ConfigurationManager.BeginWrite();
            try
            {
                // A pane still active at this point is removed and closed directly, with no dirty
                // check or question.
                if (ActiveStatusPane != null)
                {
                    StatusPaneControl.IdentificationPanel.Controls.Remove(ActiveControl);
                    ActiveStatusPane.ClosePane(ActiveContext, ActiveControl);
                    ActiveStatusPane = null;
                }
                if (StatusPanes.ContainsKey(id))
                {
                    ActiveStatusPane = StatusPanes[id];
                    ActiveContext = Context;

                    // The pane supplies the control to display through the out parameter, which
                    // overwrites ActiveControl.
                    ActiveStatusPane.PreparePane(ActiveContext, out ActiveControl);

                    FrameworkManagers.SetFocusedControl(this);

                    ActiveControl.Dock = DockStyle.Fill;
                    ActiveControl.Show();
                    StatusPaneControl.IdentificationPanel.Name = id;
                    StatusPaneControl.IdentificationPanel.Controls.Add(ActiveControl);
                    StatusPaneControl.Show();
                    StatusPaneControl.StatusPaneContent.Enabled = true;
                }
                else
                {
                    // For an unregistered id no pane becomes active and StatusPaneContent is not
                    // enabled again, but the control is still shown.
                    ActiveStatusPane = null;
                    StatusPaneControl.Show();
                }
            }
            finally
            {
                FrameworkManagers.ConfigurationManager.EndWrite();
            }
        }

        public bool ShowStatusPane(string id, IContextIdentifier Context)
        {
            bool success = true;
            // Nothing happens when the same pane is already shown for the same context object; for
            // example, active "A" with context X makes ("A", X) a no-op returning true, while
            // ("A", Y) closes and reopens.
            if (ActiveStatusPane == null || ActiveStatusPane.Id != id || Context != ActiveContext)
            {
                // Close the opened status pane before opening a new one
                success = CloseStatusPane();
                if (success)
                {
                    // Off the UI thread the pane is shown asynchronously, so true can be returned
                    // before it appears.
                    if (StatusPaneControl.InvokeRequired)
                    {
                        ShowStatusPaneAsync(id, Context);
                    }
                    else
                    {
                        ShowStatusPaneInvoke(id, Context);
                    }
                }
            }
            return success;
        }

        /// <summary>
        /// Only queues the show; it does not close the current pane or check for unsaved edits
        /// first.
        /// </summary>
        public void ShowStatusPaneAsync(string id, IContextIdentifier Context)
        {
            ThreadPool.QueueUserWorkItem(new WaitCallback(ShowStatusPaneWorkItem), new object[] { id, Context });
        }

        /// <summary>
        /// Whether the active pane holds unsaved edits; it changes only through SetStatusPaneDirty.
        /// </summary>
        private bool IsActiveDirty;
        /// <summary>
        /// Set while SetStatusPaneDirty(true) takes focus, so that Enter does not reload and clear
        /// the flag being set.
        /// </summary>
        private bool IgnoreEnter_;

        /// <summary>
        /// Silent version
        /// </summary>
        /// <param name="Dirty"></param>
        public void SetStatusPaneDirty(bool Dirty)
        {
            // Acts only on a real change, so the event fires once per transition. Marking dirty
            // takes focus first and then sets the flag, while clearing releases focus only if this
            // manager holds it.
            if (IsActiveDirty != Dirty)
            {
                if (Dirty)
                {
                    IgnoreEnter_ = true;
                    FrameworkManagers.SetFocusedControl(this);
                    IgnoreEnter_ = false;
                    IsActiveDirty = Dirty;
                    FireStatusPaneDirtyChange(Dirty);
                }
                else
                {
                    IsActiveDirty = Dirty;
                    if (FrameworkManagers.FocusedControl == this)
                    {
                        FrameworkManagers.SetFocusedControl(null);
                    }
                    FireStatusPaneDirtyChange(Dirty);
                }
            }
        }

        public delegate void StatusPaneDirtyChangeDelegate(bool Dirty);

        /// <summary>
        /// Receives the new dirty value; the StatusPaneControl setter subscribes the control's
        /// SetContentDirty.
        /// </summary>
        public event StatusPaneDirtyChangeDelegate StatusPaneDirtyChange;

        private void FireStatusPaneDirtyChange(bool Dirty)
        {
            if (StatusPaneDirtyChange != null)
            {
                StatusPaneDirtyChange(Dirty);
            }
        }

        /// <summary>
        /// Reloads the active pane's data and clears the flag, unless SetStatusPaneDirty(true) is
        /// in the middle of taking focus.
        /// </summary>
        void IFocusableControl.Enter()
        {
            if (IgnoreEnter_)
            {
                return;
            }
            Load();
            SetStatusPaneDirty(false);
        }

        void IFocusableControl.Leave(IFocusableControl NewFocusedControl, CancelEventArgs Cancel)
        {
            if (ActiveStatusPane != null)
            {
                // With AutoDiscardChanges the flag is cleared without asking, resetting or
                // reloading, so the question below is skipped.
                if (FrameworkManagers.AutoDiscardChanges && IsActiveDirty)
                {
                    SetStatusPaneDirty(false);
                }
                if (IsActiveDirty)
                {
                    string answer = FrameworkManagers.QuestionDialogManager.ShowQuestionDialog("Navigate", null);
                    // "Cancel" (the dialog closed) keeps the focus, the pane and its edits.
                    if (answer == "Cancel")
                        Cancel.Cancel = true;
                    else if (answer == "Save")
                    {
                        Save(Cancel);
                        if (!Cancel.Cancel)
                        {
                            FrameworkManagers.ConfigurationManager.MakeRestorePoint("STATUSPANE");
                            SetStatusPaneDirty(false);
                        }
                    }
                    else
                    {
                        // Any answer other than "Cancel" or "Save" resets the configuration,
                        // clears the flag and reloads the pane.
                        FrameworkManagers.ConfigurationManager.Reset();
                        SetStatusPaneDirty(false);
                        Load();
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the ConfigurationChanged event handler, this calls the pane on the current thread
        /// without BeginWrite and EndWrite.
        /// </summary>
        void IFocusableControl.ConfigurationChanged()
        {
            if (ActiveStatusPane != null)
            {
                ActiveStatusPane.ConfigDataChanged(ActiveContext, ActiveControl);
            }
        }
    }
}
