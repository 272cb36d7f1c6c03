// Stand-in for Aga.Controls' NodeTextBox (outside library that no registry serves): the text part of a
// row.
using System.Drawing;
using System.Windows.Forms;

namespace Aga.Controls.Tree.NodeControls
{
    /// <summary>
    /// Shows the bound property as text in the tree's ColorScheme.WindowText.
    /// </summary>
    public class NodeTextBox : BindableControl
    {
        private const TextFormatFlags Format = TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.NoPrefix;

        /// <summary>
        /// Editing in place is not offered; both callers leave it off.
        /// </summary>
        public bool EditEnabled { get; set; }

        /// <summary>
        /// When set, typing letters in the tree selects the next row whose text starts with them.
        /// </summary>
        public bool IncrementalSearchEnabled { get; set; }

        internal string GetText(TreeNodeAdv node)
        {
            object value = GetValue(node);
            return value != null ? value.ToString() : "";
        }

        internal override int GetWidth(TreeNodeAdv node)
        {
            return TextRenderer.MeasureText(GetText(node), Parent.Font, Size.Empty, Format).Width + 2;
        }

        internal override void Draw(TreeNodeAdv node, Graphics g, Rectangle bounds)
        {
            TextRenderer.DrawText(g, GetText(node), Parent.Font, bounds, Parent.ColorScheme.WindowText, Format);
        }
    }
}
