// Stand-in for SourceGrid's grid control (outside library that no registry serves): a grid of rows and
// columns of cells that draws them, sizes them, sorts them by a column, starts and ends their editors and
// hands mouse events to their controllers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevAge.Drawing;
using SourceGrid.Cells;
using SourceGrid.Cells.Editors;
using SourceGrid.Cells.Virtual;
using ColumnHeader = SourceGrid.Cells.ColumnHeader;

namespace SourceGrid
{
    /// <summary>
    /// A cell's place in the grid; Empty is no cell.
    /// </summary>
    public struct Position
    {
        public static readonly Position Empty = new Position(-1, -1);

        public Position(int row, int column)
        {
            Row = row;
            Column = column;
        }

        public int Row { get; private set; }

        public int Column { get; private set; }

        public static bool operator ==(Position a, Position b)
        {
            return a.Row == b.Row && a.Column == b.Column;
        }

        public static bool operator !=(Position a, Position b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return obj is Position && (Position)obj == this;
        }

        public override int GetHashCode()
        {
            return Row * 397 ^ Column;
        }
    }

    /// <summary>
    /// A cell together with its grid and place: what views, editors and controllers work on.
    /// </summary>
    public struct CellContext
    {
        public CellContext(Grid grid, Position position)
            : this(grid, position, grid[position.Row, position.Column])
        {
        }

        public CellContext(Grid grid, Position position, ICellVirtual cell)
            : this()
        {
            Grid = grid;
            Position = position;
            Cell = cell;
        }

        public Grid Grid { get; private set; }

        public Position Position { get; private set; }

        public ICellVirtual Cell { get; private set; }

        /// <summary>
        /// The cell's value; setting a different value tells the cell's controllers (OnValueChanged).
        /// </summary>
        public object Value
        {
            get
            {
                ICell cell = Cell as ICell;
                return cell == null ? null : cell.Value;
            }
            set
            {
                ICell cell = Cell as ICell;
                if (cell == null || Equals(cell.Value, value))
                    return;
                cell.Value = value;
                Cell.Controller.OnValueChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Opens the cell's editor; false when the cell has none or it may not edit.
        /// </summary>
        public bool StartEdit()
        {
            return Grid != null && Grid.StartEdit(Position);
        }

        /// <summary>
        /// Closes the grid's open editor, keeping its value unless cancel.
        /// </summary>
        public void EndEdit(bool cancel)
        {
            if (Grid != null)
                Grid.EndEdit(cancel);
        }
    }

    /// <summary>
    /// How AutoSizeCells sizes a column: EnableAutoSize fits it to its cells, MinimumSize keeps it at least
    /// that wide, EnableStretch lets it share out the width left over.
    /// </summary>
    [Flags]
    public enum AutoSizeMode
    {
        None = 0,
        EnableAutoSize = 1,
        EnableStretch = 2,
        MinimumSize = 4,
        Default = EnableAutoSize | EnableStretch
    }

    /// <summary>
    /// The mouse actions that open an editor.
    /// </summary>
    [Flags]
    public enum EditableMode
    {
        None = 0,
        SingleClick = 1,
        DoubleClick = 2,
        Default = DoubleClick
    }

    /// <summary>
    /// A row: its height and its cells.
    /// </summary>
    public class RowInfo
    {
        private readonly Grid _grid;
        private int _height;
        internal ICell[] Cells;

        internal RowInfo(Grid grid, int columns)
        {
            _grid = grid;
            _height = grid.DefaultHeight;
            Cells = new ICell[columns];
        }

        public int Height
        {
            get { return _height; }
            set
            {
                _height = value;
                _grid.LayoutCells();
            }
        }
    }

    /// <summary>
    /// A column: its width, how it is sized, and whether it shows.
    /// </summary>
    public class ColumnInfo
    {
        private readonly Grid _grid;
        private int _width;
        private bool _visible = true;

        internal ColumnInfo(Grid grid)
        {
            _grid = grid;
            _width = grid.DefaultWidth;
            AutoSizeMode = AutoSizeMode.Default;
        }

        public int Width
        {
            get { return _width; }
            set
            {
                _width = value;
                _grid.LayoutCells();
            }
        }

        public AutoSizeMode AutoSizeMode { get; set; }

        public bool Visible
        {
            get { return _visible; }
            set
            {
                _visible = value;
                _grid.LayoutCells();
            }
        }
    }

    public class RowInfoCollection
    {
        private readonly List<RowInfo> _rows;

        internal RowInfoCollection(List<RowInfo> rows)
        {
            _rows = rows;
        }

        public RowInfo this[int row]
        {
            get { return _rows[row]; }
        }

        public int Count
        {
            get { return _rows.Count; }
        }
    }

    public class ColumnInfoCollection
    {
        private readonly List<ColumnInfo> _columns;

        internal ColumnInfoCollection(List<ColumnInfo> columns)
        {
            _columns = columns;
        }

        public ColumnInfo this[int column]
        {
            get { return _columns[column]; }
        }

        public int Count
        {
            get { return _columns.Count; }
        }
    }

    /// <summary>
    /// The grid control. It is as large as its cells (at least as large as its parent's client area),
    /// so a parent with AutoScroll scrolls it.
    /// </summary>
    public class Grid : Control
    {
        private readonly List<RowInfo> _rows = new List<RowInfo>();
        private readonly List<ColumnInfo> _columns = new List<ColumnInfo>();
        /// <summary>
        /// The grid keeps only this one focused cell. SourceGrid's grid also keeps a selection of
        /// cells, which this stub lacks.
        /// </summary>
        private Position _focus = Position.Empty;
        private Position _mouseCell = Position.Empty;
        private Position _mouseDown = Position.Empty;
        private int _resizeColumn = -1;
        private int _resizeStartX;
        private int _resizeStartWidth;
        private bool _splitCursor;
        private Control _parent;
        /// <summary>
        /// The editor that is open, if any.
        /// </summary>
        internal EditorControlBase Editor;

        /// <summary>
        /// This stub handles no keys, so arrow keys do not move the focus and typing does not open
        /// an editor, unlike SourceGrid, whose grid does both.
        /// </summary>
        public Grid()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint |
                     ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            BackColor = SystemColors.Window;
            DefaultHeight = 20;
            DefaultWidth = 80;
            Rows = new RowInfoCollection(_rows);
            Columns = new ColumnInfoCollection(_columns);
            ToolTip = new ToolTip();
        }

        public int DefaultHeight { get; set; }

        public int DefaultWidth { get; set; }

        public RowInfoCollection Rows { get; private set; }

        public ColumnInfoCollection Columns { get; private set; }

        /// <summary>
        /// Shows the cells' tool tip texts.
        /// </summary>
        public ToolTip ToolTip { get; private set; }

        public int RowsCount
        {
            get { return _rows.Count; }
            set
            {
                EndEdit(true);
                while (_rows.Count < value)
                    _rows.Add(new RowInfo(this, _columns.Count));
                if (_rows.Count > value)
                    _rows.RemoveRange(value, _rows.Count - value);
                // Added or removed rows leave the rows unsorted.
                foreach (ColumnHeader header in _rows.SelectMany(r => r.Cells).OfType<ColumnHeader>())
                    header.SortedAscending = null;
                _focus = _mouseCell = _mouseDown = Position.Empty;
                LayoutCells();
            }
        }

        public int ColumnsCount
        {
            get { return _columns.Count; }
            set
            {
                EndEdit(true);
                while (_columns.Count < value)
                    _columns.Add(new ColumnInfo(this));
                if (_columns.Count > value)
                    _columns.RemoveRange(value, _columns.Count - value);
                foreach (RowInfo row in _rows)
                    Array.Resize(ref row.Cells, value);
                LayoutCells();
            }
        }

        public ICell this[int row, int column]
        {
            get { return _rows[row].Cells[column]; }
            set
            {
                Cell cell = value as Cell;
                if (cell != null)
                    cell.Grid = this;
                _rows[row].Cells[column] = value;
                Invalidate();
            }
        }

        private ICell this[Position position]
        {
            get { return Contains(position) ? this[position.Row, position.Column] : null; }
        }

        private bool Contains(Position position)
        {
            return position.Row >= 0 && position.Row < _rows.Count && position.Column >= 0 && position.Column < _columns.Count;
        }

        /// <summary>
        /// The cell under a point of the grid, or Position.Empty.
        /// </summary>
        public Position PositionAtPoint(Point point)
        {
            int row = -1, column = -1;
            for (int y = 0, r = 0; r < _rows.Count; y += _rows[r].Height, r++)
            {
                if (point.Y >= y && point.Y < y + _rows[r].Height)
                    row = r;
            }
            for (int x = 0, c = 0; c < _columns.Count; c++)
            {
                if (!_columns[c].Visible)
                    continue;
                if (point.X >= x && point.X < x + _columns[c].Width)
                    column = c;
                x += _columns[c].Width;
            }
            return row < 0 || column < 0 ? Position.Empty : new Position(row, column);
        }

        /// <summary>
        /// Where a cell is drawn; empty for a hidden column.
        /// </summary>
        public Rectangle PositionToRectangle(Position position)
        {
            if (!Contains(position) || !_columns[position.Column].Visible)
                return Rectangle.Empty;
            int x = 0, y = 0;
            for (int c = 0; c < position.Column; c++)
            {
                if (_columns[c].Visible)
                    x += _columns[c].Width;
            }
            for (int r = 0; r < position.Row; r++)
                y += _rows[r].Height;
            return new Rectangle(x, y, _columns[position.Column].Width, _rows[position.Row].Height);
        }

        private Size ContentSize
        {
            get
            {
                return new Size(_columns.Where(c => c.Visible).Sum(c => c.Width), _rows.Sum(r => r.Height));
            }
        }

        /// <summary>
        /// Sizes the columns and rows to their cells, then lets the columns that may stretch share out the
        /// width left over in the parent.
        /// </summary>
        public void AutoSizeCells()
        {
            for (int c = 0; c < _columns.Count; c++)
            {
                ColumnInfo column = _columns[c];
                if (!column.Visible || (column.AutoSizeMode & (AutoSizeMode.EnableAutoSize | AutoSizeMode.MinimumSize)) == 0)
                    continue;
                int width = 0;
                for (int r = 0; r < _rows.Count; r++)
                    width = Math.Max(width, MeasureCell(r, c, Size.Empty).Width);
                column.Width = (column.AutoSizeMode & AutoSizeMode.EnableAutoSize) != 0 ? Math.Max(width, 10) : Math.Max(width, column.Width);
            }
            for (int r = 0; r < _rows.Count; r++)
            {
                int height = DefaultHeight;
                for (int c = 0; c < _columns.Count; c++)
                {
                    if (_columns[c].Visible)
                        height = Math.Max(height, MeasureCell(r, c, new Size(_columns[c].Width, 0)).Height);
                }
                _rows[r].Height = height;
            }
            Size content = ContentSize;
            Size available = Parent == null ? Size : Parent.ClientSize;
            int spare = available.Width - content.Width - (content.Height > available.Height ? SystemInformation.VerticalScrollBarWidth : 0);
            List<ColumnInfo> stretch = _columns.Where(c => c.Visible && (c.AutoSizeMode & AutoSizeMode.EnableStretch) != 0).ToList();
            for (int i = 0; spare > 0 && i < stretch.Count; i++)
                stretch[i].Width += spare / stretch.Count + (i < spare % stretch.Count ? 1 : 0);
        }

        private Size MeasureCell(int row, int column, Size maxSize)
        {
            ICell cell = this[row, column];
            return cell == null || cell.View == null ? Size.Empty : cell.View.Measure(new CellContext(this, new Position(row, column), cell), maxSize);
        }

        /// <summary>
        /// Sorts the rows from firstRow on by the values in a column, with comparer (or by the values' own
        /// order); rows that compare equal keep their order.
        /// </summary>
        public void SortRangeRows(int firstRow, int column, bool ascending, IComparer comparer)
        {
            EndEdit(false);
            if (comparer == null)
                comparer = new ValueComparer();
            Comparison<RowInfo> compare = (a, b) =>
            {
                ICell x = a.Cells[column], y = b.Cells[column];
                if (x == null || y == null)
                    return x == y ? 0 : x == null ? -1 : 1;
                int result = comparer.Compare(x.Value, y.Value);
                return ascending ? result : -result;
            };
            List<RowInfo> sorted = _rows.Skip(firstRow).OrderBy(r => r, Comparer<RowInfo>.Create(compare)).ToList();
            _rows.RemoveRange(firstRow, sorted.Count);
            _rows.AddRange(sorted);
            _focus = Position.Empty;
            Invalidate();
        }

        /// <summary>
        /// Values of one type by their own order, others by their text.
        /// </summary>
        private class ValueComparer : IComparer
        {
            public int Compare(object x, object y)
            {
                if (x is IComparable && x.GetType() == (y == null ? null : y.GetType()))
                    return ((IComparable)x).CompareTo(y);
                return string.Compare(Convert.ToString(x), Convert.ToString(y), StringComparison.CurrentCulture);
            }
        }

        internal bool StartEdit(Position position)
        {
            ICell cell = this[position];
            EditorControlBase editor = cell == null ? null : cell.Editor as EditorControlBase;
            if (editor == null || !editor.EnableEdit)
                return false;
            EndEdit(false);
            _focus = position;
            editor.BeginEdit(new CellContext(this, position, cell));
            return true;
        }

        internal void EndEdit(bool cancel)
        {
            if (Editor != null)
                Editor.EndEdit(cancel);
        }

        /// <summary>
        /// Gives the grid the size of its cells (at least its parent's client size) and redraws it.
        /// </summary>
        internal void LayoutCells()
        {
            Size content = ContentSize;
            if (Parent != null)
                Size = new Size(Math.Max(content.Width, Parent.ClientSize.Width), Math.Max(content.Height, Parent.ClientSize.Height));
            Invalidate();
        }

        protected override void OnParentChanged(EventArgs e)
        {
            if (_parent != null)
                _parent.ClientSizeChanged -= Parent_ClientSizeChanged;
            _parent = Parent;
            if (_parent != null)
                _parent.ClientSizeChanged += Parent_ClientSizeChanged;
            LayoutCells();
            base.OnParentChanged(e);
        }

        private void Parent_ClientSizeChanged(object sender, EventArgs e)
        {
            LayoutCells();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (GraphicsCache cache = new GraphicsCache(e.Graphics))
            {
                for (int y = 0, r = 0; r < _rows.Count && y < e.ClipRectangle.Bottom; y += _rows[r].Height, r++)
                {
                    if (y + _rows[r].Height < e.ClipRectangle.Top)
                        continue;
                    for (int x = 0, c = 0; c < _columns.Count; c++)
                    {
                        if (!_columns[c].Visible)
                            continue;
                        Rectangle area = new Rectangle(x, y, _columns[c].Width, _rows[r].Height);
                        ICell cell = _rows[r].Cells[c];
                        if (cell != null && cell.View != null && area.IntersectsWith(e.ClipRectangle))
                        {
                            e.Graphics.SetClip(Rectangle.Intersect(area, e.ClipRectangle));
                            cell.View.Draw(new CellContext(this, new Position(r, c), cell), cache, area);
                            e.Graphics.SetClip(e.ClipRectangle);
                        }
                        x += area.Width;
                    }
                }
                Rectangle focus = PositionToRectangle(_focus);
                if (Focused && Editor == null && !focus.IsEmpty)
                    ControlPaint.DrawFocusRectangle(e.Graphics, Rectangle.Inflate(focus, -1, -1));
            }
        }

        /// <summary>
        /// The column whose resizable header's right edge is at the point, or -1.
        /// </summary>
        private int ResizeColumnAt(Point point)
        {
            for (int x = 0, c = 0; c < _columns.Count; c++)
            {
                if (!_columns[c].Visible)
                    continue;
                x += _columns[c].Width;
                Position position = PositionAtPoint(new Point(Math.Max(0, x - 1), point.Y));
                ColumnHeader header = this[position] as ColumnHeader;
                if (Math.Abs(point.X - x) <= 3 && header != null && header.ResizeEnabled && position.Column == c)
                    return c;
            }
            return -1;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                _resizeColumn = ResizeColumnAt(e.Location);
                _resizeStartX = e.X;
                _resizeStartWidth = _resizeColumn < 0 ? 0 : _columns[_resizeColumn].Width;
                // Moving the focus to the grid validates and closes an open editor.
                Focus();
                EndEdit(false);
                _mouseDown = _resizeColumn < 0 ? PositionAtPoint(e.Location) : Position.Empty;
                if (!(this[_mouseDown] is ColumnHeader) && this[_mouseDown] != null)
                    _focus = _mouseDown;
                Invalidate();
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            Position position = PositionAtPoint(e.Location);
            ICell cell = this[position];
            if (e.Button == MouseButtons.Left && _resizeColumn < 0 && position == _mouseDown && cell != null)
            {
                CellContext context = new CellContext(this, position, cell);
                cell.Controller.OnClick(context, EventArgs.Empty);
                if (cell.Editor != null && (cell.Editor.EditableMode & EditableMode.SingleClick) != 0)
                    context.StartEdit();
            }
            _resizeColumn = -1;
            _mouseDown = Position.Empty;
            base.OnMouseUp(e);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            Position position = PositionAtPoint(e.Location);
            ICell cell = this[position];
            if (e.Button == MouseButtons.Left && cell != null && ResizeColumnAt(e.Location) < 0)
            {
                CellContext context = new CellContext(this, position, cell);
                cell.Controller.OnDoubleClick(context, EventArgs.Empty);
                if (cell.Editor != null && (cell.Editor.EditableMode & EditableMode.DoubleClick) != 0)
                    context.StartEdit();
            }
            base.OnMouseDoubleClick(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (_resizeColumn >= 0)
            {
                _columns[_resizeColumn].Width = Math.Max(8, _resizeStartWidth + e.X - _resizeStartX);
            }
            else
            {
                Position position = PositionAtPoint(e.Location);
                if (position != _mouseCell)
                {
                    MouseLeaveCell();
                    _mouseCell = position;
                    ICell cell = this[position];
                    if (cell != null)
                        cell.Controller.OnMouseEnter(new CellContext(this, position, cell), EventArgs.Empty);
                }
                bool split = ResizeColumnAt(e.Location) >= 0;
                if (split != _splitCursor)
                    Cursor = split ? Cursors.VSplit : Cursors.Default;
                _splitCursor = split;
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            MouseLeaveCell();
            _mouseCell = Position.Empty;
            base.OnMouseLeave(e);
        }

        private void MouseLeaveCell()
        {
            ICell cell = this[_mouseCell];
            if (cell != null)
                cell.Controller.OnMouseLeave(new CellContext(this, _mouseCell, cell), EventArgs.Empty);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            ScrollableControl parent = Parent as ScrollableControl;
            if (parent != null && parent.AutoScroll)
                parent.AutoScrollPosition = new Point(-parent.AutoScrollPosition.X, -parent.AutoScrollPosition.Y - e.Delta / 4);
            base.OnMouseWheel(e);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            Invalidate();
            base.OnGotFocus(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            Invalidate();
            base.OnLostFocus(e);
        }
    }
}
