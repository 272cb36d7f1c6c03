// Stand-in for Aga.Controls' node controls base classes (outside library that no registry serves): one
// part of a row (check box, icon, text, ...) that the TreeViewAdv stand-in lays out from left to right.
using System.Drawing;
using System.Reflection;

namespace Aga.Controls.Tree.NodeControls
{
    /// <summary>
    /// One part of every row, drawn after the parts before it in the tree's NodeControls.
    /// </summary>
    public abstract class NodeControl
    {
        /// <summary>
        /// The tree whose NodeControls hold this control.
        /// </summary>
        internal TreeViewAdv Parent;

        /// <summary>
        /// Space in pixels left free before this part.
        /// </summary>
        public int LeftMargin { get; set; }

        /// <summary>
        /// The tree shows no columns; the designer sets this to null.
        /// </summary>
        public object ParentColumn { get; set; }

        /// <summary>
        /// The width of this part in the node's row; 0 hides it.
        /// </summary>
        internal abstract int GetWidth(TreeNodeAdv node);

        internal abstract void Draw(TreeNodeAdv node, Graphics g, Rectangle bounds);

        /// <summary>
        /// A left mouse button press on this part of the node's row.
        /// </summary>
        internal virtual void MouseDown(TreeNodeAdv node)
        {
        }
    }

    /// <summary>
    /// A part that shows the value of the property of the node's model object named DataPropertyName.
    /// </summary>
    public abstract class BindableControl : NodeControl
    {
        public string DataPropertyName { get; set; }

        internal object GetValue(TreeNodeAdv node)
        {
            PropertyInfo property = GetProperty(node);
            return property != null ? property.GetValue(node.Tag, null) : null;
        }

        internal void SetValue(TreeNodeAdv node, object value)
        {
            PropertyInfo property = GetProperty(node);
            if (property != null)
                property.SetValue(node.Tag, value, null);
        }

        private PropertyInfo GetProperty(TreeNodeAdv node)
        {
            if (node.Tag == null || string.IsNullOrEmpty(DataPropertyName))
                return null;
            return node.Tag.GetType().GetProperty(DataPropertyName);
        }
    }
}
