using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SourceGrid;
using SourceGrid.Cells;
using SourceGrid.Cells.Editors;
using DevAge.Windows.Forms;
using TextBox = SourceGrid.Cells.Editors.TextBox;

namespace VideoOS.Common.Controls.GridView
{
    /// <summary>
    /// Tells of a change to a cell's value; sender is the changed cell
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public delegate void GridValueChangedEventHandler(CellContext sender, EventArgs e);

    /// <summary>
    /// A grid with a header row (row 0) and rows of GridCells. The grid is as large as its cells, so
    /// AutoScroll scrolls it.
    /// </summary>
    public class GridViewControl : UserControl
    {
        private readonly GridCellEventHandler _valueChangedHandler = new GridCellEventHandler();

        /// <summary>
        /// The grid holding the headers and cells
        /// </summary>
        public Grid grid;

        /// <summary>
        /// Instantiates a new one
        /// </summary>
        public GridViewControl()
        {
            grid = new Grid();
            grid.Location = new Point(0, 0);
            Controls.Add(grid);
        }

        /// <summary>
        /// Raised when a cell's value is changed in the grid: by its editor, a check box click or a button
        /// cell click
        /// </summary>
        public event GridValueChangedEventHandler OnValueChanged;

        /// <summary>
        /// Makes row 0 the headers, one column each. A GridHeader creates its header, a null entry hides its
        /// column, any other value is shown as a plain header.
        /// </summary>
        /// <param name="headers"></param>
        /// <param name="allowSort">whether a click on a header sorts the rows by its column</param>
        public void SetHeaders(object[] headers, bool allowSort)
        {
            grid.ColumnsCount = headers.Length;
            if (grid.RowsCount == 0)
            {
                grid.RowsCount = 1;
            }
            for (int col = 0; col < headers.Length; col++)
            {
                grid.Columns[col].Visible = headers[col] != null;
                grid[0, col] = null;
                if (headers[col] != null)
                {
                    GridHeader header = headers[col] as GridHeader ?? new GridHeader(headers[col], true, true);
                    header.CreateHeader(this, 0, col, allowSort);
                }
            }
        }

        /// <summary>
        /// Adds a row below the others. A GridCell creates its cell, any other value becomes an editable
        /// GridCell. A read-only GridCell's editor is not enabled.
        /// </summary>
        /// <param name="cells"></param>
        public void AddRow(object[] cells)
        {
            int row = grid.RowsCount;
            grid.RowsCount = row + 1;
            if (grid.ColumnsCount < cells.Length)
            {
                grid.ColumnsCount = cells.Length;
            }
            for (int col = 0; col < cells.Length; col++)
            {
                GridCell cell = cells[col] as GridCell ?? new GridCell(cells[col], false);
                cell.CreateCell(this, row, col);
                ICell created = grid[row, col];
                if (cell.Isreadonly && created.Editor != null)
                {
                    created.Editor.EnableEdit = false;
                }
                created.AddController(_valueChangedHandler);
            }
        }

        /// <summary>
        /// Removes the rows, and the headers too when clearHeaders
        /// </summary>
        /// <param name="clearHeaders"></param>
        public void Clear(bool clearHeaders)
        {
            grid.RowsCount = clearHeaders ? 0 : Math.Min(grid.RowsCount, 1);
        }

        /// <summary>
        /// A new text editor for each cell, so that each cell keeps its own read-only flag
        /// </summary>
        internal EditorBase DefaultTextEditor
        {
            get
            {
                TextBox editor = new TextBox(typeof(string));
                editor.Control.DoubleClick += Control_DoubleClick;
                return editor;
            }
        }

        /// <summary>
        /// A new whole number editor for each cell, checked by Control_Validating
        /// </summary>
        internal EditorBase DefaultIntEditor
        {
            get
            {
                TextBoxNumeric editor = new TextBoxNumeric(typeof(int));
                editor.Control.Validating += Control_Validating;
                editor.Control.DoubleClick += Control_DoubleClick;
                return editor;
            }
        }

        /// <summary>
        /// A double click in an editor selects all of its text.
        /// </summary>
        internal void Control_DoubleClick(object sender, EventArgs e)
        {
            if (sender is TextBoxBase)
            {
                ((TextBoxBase)sender).SelectAll();
            }
            else if (sender is System.Windows.Forms.ComboBox)
            {
                ((System.Windows.Forms.ComboBox)sender).SelectAll();
            }
        }

        /// <summary>
        /// Text that is no valid value for its editor (for a whole number editor: not a whole number, or
        /// outside the editor's minimum and maximum) goes back to the cell's value.
        /// </summary>
        internal void Control_Validating(object sender, CancelEventArgs e)
        {
            DevAgeTextBox box = sender as DevAgeTextBox;
            EditorControlBase editor = box == null ? null : box.Validator as EditorControlBase;
            if (editor != null && !editor.IsValidValue(editor.GetEditedValue()))
            {
                editor.UndoEditValue();
            }
        }

        internal void RaiseValueChanged(CellContext sender, EventArgs e)
        {
            if (OnValueChanged != null)
            {
                OnValueChanged(sender, e);
            }
        }
    }
}
