// Stand-in for Aga.Controls' NodeIcon (outside library that no registry serves): the image part of a
// row.
using System.Drawing;

namespace Aga.Controls.Tree.NodeControls
{
    /// <summary>
    /// Shows the bound property, an Image, at its own size or shrunk to the row height.
    /// </summary>
    public class NodeIcon : BindableControl
    {
        internal override int GetWidth(TreeNodeAdv node)
        {
            return GetSize(node).Width;
        }

        internal override void Draw(TreeNodeAdv node, Graphics g, Rectangle bounds)
        {
            Image image = GetValue(node) as Image;
            if (image != null)
            {
                Size size = GetSize(node);
                g.DrawImage(image, bounds.X, bounds.Y + (bounds.Height - size.Height) / 2, size.Width, size.Height);
            }
        }

        /// <summary>
        /// Example: a 32x32 image in 16-pixel rows is drawn 16x16.
        /// </summary>
        private Size GetSize(TreeNodeAdv node)
        {
            Image image = GetValue(node) as Image;
            if (image == null)
                return Size.Empty;
            if (image.Height <= Parent.RowHeight)
                return image.Size;
            return new Size(image.Width * Parent.RowHeight / image.Height, Parent.RowHeight);
        }
    }
}
