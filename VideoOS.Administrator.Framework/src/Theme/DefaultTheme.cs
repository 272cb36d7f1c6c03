/*
 * Supplies the default dialog theme: a fixed Id and Priority plus six images read from the
 * framework bitmap resources on every access. Each of the two layout methods builds a new bar
 * control, gives it three of those images in order and docks it to fill its container.
 */
using VideoOS.Administrator.Framework.QuestionDialogs;
using System.Windows.Forms;
using VideoOS.Administrator.PluginInterfaces;
using System.Drawing;
using VideoOS.Administrator.OEM;

namespace VideoOS.Administrator.Framework.Theme
{
    class DefaultTheme : ITheme10
    {
        public string Id
        {
            get { return "Default"; }
        }

        public int Priority
        {
            get { return 1000; }
        }

        /// <summary>
        /// The left and center of the horizontal bar share the filler image; only the right end
        /// shows the logo.
        /// </summary>
        public Image HorizontalLeft
        {
            get
            {
                return FrameworkManagers.BitmapResources.DialogFillerIcon;
            }
        }

        public Image HorizontalCenter
        {
            get
            {
                return FrameworkManagers.BitmapResources.DialogFillerIcon;
            }
        }

        public Image HorizontalRight
        {
            get
            {
                return FrameworkManagers.BitmapResources.DialogLogoIcon;
            }
        }

        public Image VerticalTop
        {
            get
            {
                return FrameworkManagers.BitmapResources.VerticalTopIcon;
            }
        }

        public Image VerticalCenter
        {
            get
            {
                return FrameworkManagers.BitmapResources.VerticalCenterIcon;
            }
        }

        public Image VerticalBottom
        {
            get
            {
                return FrameworkManagers.BitmapResources.VerticalBottomIcon;
            }
        }

        public Control GetLayoutedHeader()
        {
            // A fresh control is created on every call, so callers never share one instance; the
            // images are passed in left, center, right order.
            DialogTopBar topBar = new DialogTopBar();
            topBar.SetGraphics(HorizontalLeft, HorizontalCenter, HorizontalRight);
            topBar.Dock = DockStyle.Fill;

            return topBar;
        }

        public Control GetLayoutedSideBar()
        {
            // Follows the same pattern as the header, using the three vertical images from top to
            // bottom.
            DialogLeftBar leftBar = new DialogLeftBar();
            leftBar.SetGraphics(VerticalTop, VerticalCenter, VerticalBottom);
            leftBar.Dock = DockStyle.Fill;

            return leftBar;
        }
    }
}
