// Stand-in for SourceGrid's cell controllers (outside library that no registry serves): the objects a cell
// hands its mouse events and value changes to.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SourceGrid.Cells;

namespace SourceGrid.Cells.Controllers
{
    public interface IController
    {
        void OnMouseEnter(CellContext sender, EventArgs e);

        void OnMouseLeave(CellContext sender, EventArgs e);

        void OnClick(CellContext sender, EventArgs e);

        void OnDoubleClick(CellContext sender, EventArgs e);

        void OnValueChanged(CellContext sender, EventArgs e);
    }

    /// <summary>
    /// A controller that does nothing until a subclass overrides its methods.
    /// </summary>
    public class ControllerBase : IController
    {
        public virtual void OnMouseEnter(CellContext sender, EventArgs e)
        {
        }

        public virtual void OnMouseLeave(CellContext sender, EventArgs e)
        {
        }

        public virtual void OnClick(CellContext sender, EventArgs e)
        {
        }

        public virtual void OnDoubleClick(CellContext sender, EventArgs e)
        {
        }

        public virtual void OnValueChanged(CellContext sender, EventArgs e)
        {
        }
    }

    /// <summary>
    /// A cell's controllers, called in the order they were added.
    /// </summary>
    public class ControllerContainer : ControllerBase
    {
        private readonly List<IController> _controllers = new List<IController>();

        public void AddController(IController controller)
        {
            _controllers.Add(controller);
        }

        public override void OnMouseEnter(CellContext sender, EventArgs e)
        {
            foreach (IController controller in _controllers.ToArray())
                controller.OnMouseEnter(sender, e);
        }

        public override void OnMouseLeave(CellContext sender, EventArgs e)
        {
            foreach (IController controller in _controllers.ToArray())
                controller.OnMouseLeave(sender, e);
        }

        public override void OnClick(CellContext sender, EventArgs e)
        {
            foreach (IController controller in _controllers.ToArray())
                controller.OnClick(sender, e);
        }

        public override void OnDoubleClick(CellContext sender, EventArgs e)
        {
            foreach (IController controller in _controllers.ToArray())
                controller.OnDoubleClick(sender, e);
        }

        public override void OnValueChanged(CellContext sender, EventArgs e)
        {
            foreach (IController controller in _controllers.ToArray())
                controller.OnValueChanged(sender, e);
        }
    }

    /// <summary>
    /// Shows the cell's ToolTipText below the cell while the mouse is over the cell.
    /// </summary>
    public class ToolTipText : ControllerBase
    {
        public override void OnMouseEnter(CellContext sender, EventArgs e)
        {
            ICell cell = sender.Cell as ICell;
            if (cell != null && !string.IsNullOrEmpty(cell.ToolTipText))
            {
                Rectangle area = sender.Grid.PositionToRectangle(sender.Position);
                sender.Grid.ToolTip.Show(cell.ToolTipText, sender.Grid, area.Left + 8, area.Bottom + 2);
            }
        }

        public override void OnMouseLeave(CellContext sender, EventArgs e)
        {
            sender.Grid.ToolTip.Hide(sender.Grid);
        }
    }

    /// <summary>
    /// Raises ValueChanged, with the CellContext as sender, when the cell's value is changed.
    /// </summary>
    public class CustomEvents : ControllerBase
    {
        public event EventHandler ValueChanged;

        public override void OnValueChanged(CellContext sender, EventArgs e)
        {
            if (ValueChanged != null)
                ValueChanged(sender, e);
        }
    }

    /// <summary>
    /// Raises Executed, with the CellContext as sender, when the cell is clicked.
    /// </summary>
    public class Button : ControllerBase
    {
        public event EventHandler Executed;

        public override void OnClick(CellContext sender, EventArgs e)
        {
            if (Executed != null)
                Executed(sender, e);
        }
    }

    /// <summary>
    /// Gives the grid a cursor while the mouse is over the cell.
    /// </summary>
    public class MouseCursor : ControllerBase
    {
        public static readonly MouseCursor Default = new MouseCursor(Cursors.Default);

        private readonly Cursor _cursor;

        public MouseCursor(Cursor cursor)
        {
            _cursor = cursor;
        }

        public override void OnMouseEnter(CellContext sender, EventArgs e)
        {
            sender.Grid.Cursor = _cursor;
        }

        public override void OnMouseLeave(CellContext sender, EventArgs e)
        {
            sender.Grid.Cursor = Cursors.Default;
        }
    }
}
