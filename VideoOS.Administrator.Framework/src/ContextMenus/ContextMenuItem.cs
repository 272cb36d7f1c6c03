using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using VideoOS.Administrator.PluginInterfaces;

namespace VideoOS.Administrator.Framework.ContextMenus
{
    /// <summary>
    /// ContextMenuItem, enables a framework plugin to share the Context Menu
    /// with the plugins.
    /// </summary>
    public class ContextMenuItem : IContextMenuItem10
    {
        /// <summary>
        /// Backing field for Id, kept separate so that setting Id can also fill in a missing
        /// DisplayText.
        /// </summary>
        private string Id_;

        #region IContextMenuItem Members
        /// <summary>
        /// Gets or sets the priority.
        /// </summary>
        /// <value>The priority.</value>
        public int Priority { get; set; }

        /// <summary>
        /// Gets or sets the display text.
        /// </summary>
        /// <value>The display text.</value>
        public string DisplayText { get; set; }

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        public string Id
        {
            get { return Id_; }
            set
            {
                Id_ = value;
                // DisplayText is looked up from the id only when it is still null or empty, so set
                // DisplayText before Id to keep a custom text. Setting Id again later does not
                // refresh a text that an earlier Id filled in.
                if (string.IsNullOrEmpty(DisplayText))
                    DisplayText = FrameworkManagers.ContextMenuStrings.GetString(value, FrameworkManagers.PluginManager.Culture);
            }
        }

        /// <summary>
        /// Gets or sets the image.
        /// </summary>
        /// <value>The image.</value>
        public Image Image { get; set; }

        /// <summary>
        /// Gets or sets the parent id.
        /// </summary>
        /// <value>The parent id.</value>
        public string ParentId { get; set; }

        /// <summary>
        /// Gets or sets the on click.
        /// </summary>
        /// <value>The on click.</value>
        public EventHandler OnClick { get; set; }

        /// <summary>
        /// Not part of the localisation path; Context is stored as given.
        /// </summary>
        public IContextIdentifier Context { get; set; }

        #endregion

    }
}
