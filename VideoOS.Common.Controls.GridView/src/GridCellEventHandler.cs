using System;
using SourceGrid;
using SourceGrid.Cells.Controllers;

namespace VideoOS.Common.Controls.GridView
{
    /// <summary>
    /// Reports a change of its cell's value to the GridViewControl's OnValueChanged
    /// </summary>
    public class GridCellEventHandler : ControllerBase
    {
        public override void OnValueChanged(CellContext sender, EventArgs e)
        {
            GridViewControl gridView = sender.Grid.Parent as GridViewControl;
            if (gridView != null)
            {
                gridView.RaiseValueChanged(sender, e);
            }
        }
    }

    /// <summary>
    /// Reports a click on its button cell to the GridViewControl's OnValueChanged
    /// </summary>
    public class ButtonEventHandler : ControllerBase
    {
        public override void OnClick(CellContext sender, EventArgs e)
        {
            GridViewControl gridView = sender.Grid.Parent as GridViewControl;
            if (gridView != null)
            {
                gridView.RaiseValueChanged(sender, e);
            }
        }
    }
}
