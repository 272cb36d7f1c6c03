// Stand-in for Aga.Controls' ExpandingIcon (outside library that no registry serves): the busy sign of
// a row whose children are still coming.
using System.Drawing;

namespace Aga.Controls.Tree.NodeControls
{
    /// <summary>
    /// Draws a small busy sign after the nodes handed to TreeViewAdv.AddExpandingNode, until
    /// RemoveExpandingNode; takes no space on other rows.
    /// </summary>
    public class ExpandingIcon : NodeControl
    {
        private const int IconSize = 12;

        internal override int GetWidth(TreeNodeAdv node)
        {
            return Parent.IsExpanding(node) ? IconSize + 2 : 0;
        }

        internal override void Draw(TreeNodeAdv node, Graphics g, Rectangle bounds)
        {
            Rectangle circle = new Rectangle(bounds.X + 1, bounds.Y + (bounds.Height - IconSize) / 2, IconSize - 1, IconSize - 1);
            using (Pen pen = new Pen(Parent.ColorScheme.GrayText, 2))
                g.DrawArc(pen, circle, 0, 270);
        }
    }
}
