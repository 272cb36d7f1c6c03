using System.Collections.Generic;
using VideoOS.Administrator.PluginInterfaces;
using System.Windows.Forms;

namespace VideoOS.Administrator.Framework.StatusPanes
{
    /// <summary>
    /// Helper class for delayed close of status panes.
    /// </summary>
    /// <remarks>
    /// If the status pane control (which implements IStatusPane) does not disabe the close function then when the windows
    /// form has been disposed the close function will exit and not call ClosePane (see method Close).
    /// 
    /// Therefore when the current status pane is deactivated we call AddStatusPane (this object). The status pane is then added to a list
    /// of panes. When this method is called again we run through this list. If a pane's Close method can close the pane then
    /// we remove it from the list and call ClosePane, otherwise we keep the pane in the list.
    /// 
    /// This is a hack to make it work without modifying the existing API. It would be better if IStatusPane still had a Close method and if
    /// status pane implementors should use the abstract class StatusPane which could close based on handle creation/destruction and not require
    /// a call to DisablePaneClosing.
    /// </remarks>
    class StatusPaneCloser
    {
        /// <summary>
        /// Keeps the arguments for ClosePane so the call can be made on a later pass.
        /// </summary>
        private class StatusPaneData
        {
            private IStatusPane10 _pane;
            private Control _control;
            private IContextIdentifier _context;

            internal StatusPaneData( IStatusPane10 pane, IContextIdentifier context, Control control )
            {
                _pane = pane;
                _context = context;
                _control = control;
            }

            /// <summary>
            /// Try to close the pane. Return false if the close was delayed
            /// </summary>
            /// <returns>
            /// false if we could not close the pane yet
            /// </returns>
            internal bool Close()
            {
                // ClosePane runs only once the control's window handle exists.
                if ( _control.IsHandleCreated )
                {
                    _pane.ClosePane( _context, _control );
                    return true;
                }
                else
                {
                    // A false result keeps the entry in _panes to be retried on the next
                    // AddStatusPane call.
                    return false;
                }
            }
        }

        private List<StatusPaneData> _panes;

        internal StatusPaneCloser()
        {
            _panes = new List<StatusPaneData>();
        }

        /// <summary>
        /// Add a status Pane to the close list and close all panes that can be closed.
        /// </summary>
        /// <param name="pane">
        /// The status pane to be closed
        /// </param>
        internal void AddStatusPane( IStatusPane10 pane, IContextIdentifier context, Control control )
        {
            // A null pane adds nothing but still retries every queued pane.
            if ( pane != null )
            {
                _panes.Add( new StatusPaneData( pane, context, control ) );
            }
            // Closed entries are removed after the loop, because removing from _panes while
            // enumerating it would throw.
            List<StatusPaneData> closedPanes = new List<StatusPaneData>();
            foreach ( StatusPaneData panedata in _panes )
            {
                // A closed entry is removed below, so ClosePane is called at most once per queued
                // pane.
                if ( panedata.Close() )
                {
                    closedPanes.Add( panedata );
                }
            }

            foreach ( StatusPaneData item in closedPanes )
            {
                _panes.Remove( item );
            }
        }
    }
}
