// Stand-in for SourceGrid's cells (outside library that no registry serves): a cell holds a value and the
// view that draws it, the editor that edits it and the controllers that answer its mouse events.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using SourceGrid.Cells.Controllers;
using SourceGrid.Cells.Editors;
using SourceGrid.Cells.Virtual;

namespace SourceGrid.Cells.Virtual
{
    /// <summary>
    /// What draws, edits and answers for a cell.
    /// </summary>
    public interface ICellVirtual
    {
        Views.Cell View { get; set; }

        EditorBase Editor { get; set; }

        ControllerContainer Controller { get; }
    }
}

namespace SourceGrid.Cells
{
    /// <summary>
    /// A cell with its value.
    /// </summary>
    public interface ICell : ICellVirtual
    {
        object Value { get; set; }

        object Tag { get; set; }

        Image Image { get; set; }

        string ToolTipText { get; set; }

        /// <summary>
        /// The text the cell shows.
        /// </summary>
        string DisplayText { get; }

        void AddController(IController controller);
    }

    /// <summary>
    /// A cell that shows its value as text; ToString gives that text. With a type, it gets a text box
    /// editor for that type.
    /// </summary>
    public class Cell : ICell
    {
        private object _value;
        private Image _image;

        public Cell()
            : this(null)
        {
        }

        public Cell(object value)
        {
            _value = value;
            View = new Views.Cell();
            Controller = new ControllerContainer();
        }

        public Cell(object value, Type type)
            : this(value)
        {
            Editor = new Editors.TextBox(type);
        }

        /// <summary>
        /// The grid the cell is in; redrawn when the value changes.
        /// </summary>
        internal Grid Grid { get; set; }

        public object Value
        {
            get { return _value; }
            set
            {
                _value = value;
                if (Grid != null)
                    Grid.Invalidate();
            }
        }

        public object Tag { get; set; }

        public Image Image
        {
            get { return _image; }
            set
            {
                _image = value;
                if (Grid != null)
                    Grid.Invalidate();
            }
        }

        public string ToolTipText { get; set; }

        public Views.Cell View { get; set; }

        public EditorBase Editor { get; set; }

        public ControllerContainer Controller { get; private set; }

        public void AddController(IController controller)
        {
            Controller.AddController(controller);
        }

        public virtual string DisplayText
        {
            get { return Editor != null ? Editor.ValueToDisplayString(Value) : Value == null ? "" : Value.ToString(); }
        }

        public override string ToString()
        {
            return DisplayText;
        }
    }

    /// <summary>
    /// A check box with an optional caption; a click toggles it unless its editor may not edit.
    /// </summary>
    public class CheckBox : Cell
    {
        public CheckBox()
            : this(null, false)
        {
        }

        public CheckBox(string caption, bool value)
            : base(value)
        {
            Caption = caption;
            View = new Views.CheckBox();
            Editor = new EditorBase(typeof(bool));
            AddController(Toggle.Instance);
        }

        public string Caption { get; set; }

        public override string DisplayText
        {
            get { return Caption ?? ""; }
        }

        private class Toggle : ControllerBase
        {
            public static readonly Toggle Instance = new Toggle();

            public override void OnClick(CellContext sender, EventArgs e)
            {
                if (sender.Cell.Editor != null && sender.Cell.Editor.EnableEdit && sender.Value is bool)
                    sender.Value = !(bool)sender.Value;
            }
        }
    }

    /// <summary>
    /// A cell drawn as a push button.
    /// </summary>
    public class Button : Cell
    {
        public Button(object value)
            : base(value)
        {
            View = new Views.Button();
        }
    }

    /// <summary>
    /// A cell whose text is drawn as a link, with the hand cursor over it.
    /// </summary>
    public class Link : Cell
    {
        public Link(object value)
            : base(value)
        {
            View.ForeColor = Color.Blue;
            AddController(new MouseCursor(Cursors.Hand));
        }
    }

    /// <summary>
    /// A column's header; a click sorts the rows below it by the column (SortComparer compares the values
    /// when set), a second click the other way round.
    /// </summary>
    public class ColumnHeader : Cell
    {
        public ColumnHeader(object value)
            : base(value)
        {
            View = new Views.ColumnHeader();
            AutomaticSortEnabled = true;
            ResizeEnabled = true;
            AddController(Sort.Instance);
        }

        public bool AutomaticSortEnabled { get; set; }

        public bool ResizeEnabled { get; set; }

        public IComparer SortComparer { get; set; }

        /// <summary>
        /// Null while the rows are not sorted by this column; else whether they are in ascending order.
        /// </summary>
        public bool? SortedAscending { get; internal set; }

        private class Sort : ControllerBase
        {
            public static readonly Sort Instance = new Sort();

            public override void OnClick(CellContext sender, EventArgs e)
            {
                ColumnHeader header = (ColumnHeader)sender.Cell;
                if (!header.AutomaticSortEnabled)
                    return;
                bool ascending = header.SortedAscending != true;
                for (int c = 0; c < sender.Grid.ColumnsCount; c++)
                {
                    ColumnHeader other = sender.Grid[sender.Position.Row, c] as ColumnHeader;
                    if (other != null)
                        other.SortedAscending = null;
                }
                header.SortedAscending = ascending;
                sender.Grid.SortRangeRows(sender.Position.Row + 1, sender.Position.Column, ascending, header.SortComparer);
            }
        }
    }
}
