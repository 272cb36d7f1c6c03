// Stand-in for Aga.Controls' NodeCheckBox (outside library that no registry serves): the check box part
// of a row.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Aga.Controls.Tree.NodeControls
{
    /// <summary>
    /// Shows the bound property, a CheckState. A click sets it (Checked becomes Unchecked, any other
    /// state Checked) and then raises CheckStateChanged with the node's path.
    /// </summary>
    public class NodeCheckBox : BindableControl
    {
        private const int BoxSize = 13;

        public event EventHandler<TreePathEventArgs> CheckStateChanged;

        internal override int GetWidth(TreeNodeAdv node)
        {
            return BoxSize;
        }

        internal override void Draw(TreeNodeAdv node, Graphics g, Rectangle bounds)
        {
            Rectangle box = new Rectangle(bounds.X, bounds.Y + (bounds.Height - BoxSize) / 2, BoxSize, BoxSize);
            object value = GetValue(node);
            if (value is CheckState && (CheckState)value == CheckState.Indeterminate)
                ControlPaint.DrawMixedCheckBox(g, box, ButtonState.Checked | ButtonState.Flat);
            else if (value is CheckState && (CheckState)value == CheckState.Checked)
                ControlPaint.DrawCheckBox(g, box, ButtonState.Checked | ButtonState.Flat);
            else
                ControlPaint.DrawCheckBox(g, box, ButtonState.Normal | ButtonState.Flat);
        }

        internal override void MouseDown(TreeNodeAdv node)
        {
            object value = GetValue(node);
            SetValue(node, value is CheckState && (CheckState)value == CheckState.Checked ? CheckState.Unchecked : CheckState.Checked);
            if (CheckStateChanged != null)
                CheckStateChanged(this, new TreePathEventArgs(node.Path));
            Parent.Invalidate();
        }
    }
}
