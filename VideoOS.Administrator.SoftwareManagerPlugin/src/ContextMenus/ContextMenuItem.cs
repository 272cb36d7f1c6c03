using VideoOS.Administrator.PluginInterfaces;
using System;

namespace VideoOS.Administrator.SoftwareManagerPlugin.ContextMenus
{
    /// <summary>
    /// Implements the IContextMenuItem10 interface
    /// </summary>
    public class ContextMenuItem : VideoOS.Administrator.PluginInterfaces.IContextMenuItem10
    {
        #region Private members
        /// <summary>
        /// The backing store for the Id given when an instance of this class is created.
        /// </summary>
        private string Id_;
        #endregion // Private members

        #region IContextMenuItem10 Members

        /// <summary>
        /// Gets or sets the priority (ie: the order they appear in the context menu).
        /// </summary>
        public int Priority { get; set; }

        /// <summary>
        /// Gets or sets the display text.
        /// </summary>
        public string DisplayText { get; set; }

        /// <summary>
        /// Gets or sets the id. Setting it fills in the display text from the context menu strings when none is set yet.
        /// </summary>
        public string Id
        {
            get
            {
                return Id_;
            }
            set
            {
                // If DisplayText is set before Id, it is kept; if set after, it overwrites the
                // looked-up text.
                Id_ = value;
                if (string.IsNullOrEmpty(DisplayText))
                {
                    // The resource key is the id itself, so ids need a matching entry in the
                    // context menu strings. A missing key leaves the text null, and the lookup
                    // uses Plugin.Culture rather than the thread culture.
                    DisplayText = Plugin.ContextMenuStrings.GetString(value, Plugin.Culture);
                }
            }
        }

        /// <summary>
        /// Gets or sets the image associated with the entry in the context menu.
        /// </summary>
        public System.Drawing.Image Image { get; set; }

        /// <summary>
        /// Gets or sets the id of the parent entry.
        /// </summary>
        /// <value>The id of the parent entry.</value>
        public string ParentId { get; set; }

        /// <summary>
        /// Gets or sets the handler called when the user clicks the entry.
        /// </summary>
        public EventHandler OnClick { get; set; }

        /// <summary>
        /// Provides a context to the menu option.  The plugin maintains context information in the menu to identify which tree node is associated with this menu option.
        /// </summary>
        public IContextIdentifier Context { get; set; }

        #endregion // IContextMenuItem10 Members
    }
}
