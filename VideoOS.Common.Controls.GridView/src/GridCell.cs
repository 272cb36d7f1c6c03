using System;
using SourceGrid;
using SourceGrid.Cells;
using SourceGrid.Cells.Controllers;
using SourceGrid.Cells.Editors;
using SourceGrid.Cells.Virtual;
using SourceGrid.Cells.Views;
using DevAge.Drawing;
using System.Drawing;
using CheckBox = SourceGrid.Cells.CheckBox;
using ComboBox = SourceGrid.Cells.Editors.ComboBox;
using Cell = SourceGrid.Cells.Cell;
using Button = SourceGrid.Cells.Button;
using TextBox = SourceGrid.Cells.Editors.TextBox;

namespace VideoOS.Common.Controls.GridView
{
    /// <summary>
    /// Grid Cell that can handle these cases:
    /// -- PasswordEditor
    /// -- FormattedIntEditor
    /// -- GridCellInt
    /// -- PasswordEditorUponModified
    /// -- TextAlign
    /// -- Combo
    /// -- Button
    /// -- Path
    /// </summary>
    public class GridCell
    {
        private Object value_;
        private bool _isselectable;
        private bool isreadonly_;

        /// <summary>
        /// Instantiates a new one
        /// </summary>
        /// <param name="value"></param>
        /// <param name="isreadonly"></param>
        public GridCell(Object value, bool isreadonly) { value_ = value == null ? "" : value; isreadonly_ = isreadonly; _isselectable = false; }

        /// <summary>
        /// Instantiates a new one
        /// </summary>
        /// <param name="value"></param>
        /// <param name="isreadonly"></param>
        public GridCell(Object value, bool isreadonly, bool isselectable) { value_ = value == null ? "" : value; isreadonly_ = isreadonly; _isselectable = isselectable; }

        /// <summary>
        /// Whether the item is selectable
        /// </summary>
        public bool Isselectable { get { return _isselectable; } }

        /// <summary>
        /// The value
        /// </summary>
        public Object Value { get { return value_; } }

        /// <summary>
        /// Whether the cell is read only
        /// </summary>
        public bool Isreadonly { get { return isreadonly_; } }

        /// <summary>
        /// Creates a real cell editor, can be overriden by subclasses for different types
        /// The grid cell determines what type of cell we are creating
        /// </summary>
        /// <param name="gridViewControl"></param>
        /// <param name="row"></param>
        /// <param name="col"></param>
        /// <returns></returns>
        internal virtual void CreateCell(GridViewControl gridViewControl, int row, int col)
        {
            // The cell and editor are chosen from the runtime type of Value. A bool becomes a
            // checkbox, a string or an int gets the grid's default editor, and any other type
            // keeps the editor that the Cell picks for that type.
            Type t = Value.GetType();

            if (t == typeof(bool))
            {
                gridViewControl.grid[row, col] = new CheckBox();
                gridViewControl.grid[row, col].Value = Value;
            }
            else
            {
                gridViewControl.grid[row, col] = new SourceGrid.Cells.Cell(Value, t);
                if (t == typeof(string))
                {
                    gridViewControl.grid[row, col].Editor = gridViewControl.DefaultTextEditor;
                }
                if (t == typeof(int))
                {
                    gridViewControl.grid[row, col].Editor = gridViewControl.DefaultIntEditor;
                }
            }
            SetToolTipControl(gridViewControl, row, col);
        }
        /// <summary>
        /// Every cell that calls this gets its own tooltip controller. The tooltip text itself is
        /// set elsewhere.
        /// </summary>
        internal void SetToolTipControl(GridViewControl gridViewControl, int row, int col)
        {
            gridViewControl.grid[row, col].AddController(new ToolTipText());
        }
    }

    /// <summary>
    /// Handles a password cell
    /// </summary>
    public class GridCellPassword : GridCell
    {
        /// <summary>
        /// Instantiates a new one
        /// </summary>
        /// <param name="value"></param>
        /// <param name="isreadonly"></param>
        public GridCellPassword(object value, bool isreadonly) : base(value, isreadonly) { }

        /// <summary>
        /// No tooltip controller is added here, unlike most other cell kinds.
        /// </summary>
        internal override void CreateCell(GridViewControl gridViewControl, int row, int col)
        {
            gridViewControl.grid[row, col] = new Cell(Value);

            PasswordEditor edit = new PasswordEditor();
            edit.Control.DoubleClick += gridViewControl.Control_DoubleClick;
            gridViewControl.grid[row, col].Editor = edit;
        }
    }

    /// <summary>
    /// Handle a formattedInt
    /// </summary>
    public class GridCellFormattedInt : GridCell
    {
        private String FormatString;
        private double DisplayIntScale;

        /// <summary>
        /// Instantiates a new one
        /// </summary>
        /// <param name="value"></param>
        /// <param name="DisplayIntScale"></param>
        /// <param name="FormatString"></param>
        /// <param name="isreadonly"></param>
        public GridCellFormattedInt(object value, double DisplayIntScale, String FormatString, bool isreadonly)
            : base(value, isreadonly)
        {
            this.FormatString = FormatString;
            this.DisplayIntScale = DisplayIntScale;
        }

        internal override void CreateCell(GridViewControl gridViewControl, int row, int col)
        {
            gridViewControl.grid[row, col] = new Cell(Value);

            // The scale and format string are passed straight to the editor, which uses them to
            // convert between the stored int and the displayed text.
            FormattedIntEditor edit = new FormattedIntEditor(DisplayIntScale, FormatString);
            edit.Control.DoubleClick += gridViewControl.Control_DoubleClick;
            gridViewControl.grid[row, col].Editor = edit;

            SetToolTipControl(gridViewControl, row, col);
        }
    }

    /// <summary>
    /// Handles an int for a col
    /// </summary>
    public class GridCellInt : GridCell
    {
        /// <summary>
        /// Both limits stay null when the short constructor is used, so the editor then has no
        /// minimum or maximum.
        /// </summary>
        private Object _minimumValue;
        private Object _maximumValue;

        /// <summary>
        /// instantiates a new one
        /// </summary>
        /// <param name="value"></param>
        /// <param name="isreadonly"></param>
        public GridCellInt(object value, bool isreadonly) : base(value, isreadonly) { }

        /// <summary>
        /// Instantiates a new one
        /// </summary>
        /// <param name="value"></param>
        /// <param name="isreadonly"></param>
        /// <param name="minimumvalue"></param>
        /// <param name="maximumvalue"></param>
        public GridCellInt(object value, bool isreadonly, int minimumvalue, int maximumvalue) : base(value, isreadonly)
        {
            _minimumValue = minimumvalue;
            _maximumValue = maximumvalue;
        }

        internal override void CreateCell(GridViewControl gridViewControl, int row, int col)
        {
            gridViewControl.grid[row, col] = new Cell(Value);

            SourceGrid.Cells.Editors.TextBoxNumeric edit = new SourceGrid.Cells.Editors.TextBoxNumeric(typeof(Int32));
            // Validation is left to the grid control, which receives every Validating event from
            // this editor.
            edit.Control.Validating += gridViewControl.Control_Validating;
            edit.Control.DoubleClick += gridViewControl.Control_DoubleClick;

            // Editing starts on a single click as well as a double click.
            edit.EditableMode = EditableMode.DoubleClick | EditableMode.SingleClick;
            edit.MinimumValue = _minimumValue;
            edit.MaximumValue = _maximumValue;
            gridViewControl.grid[row, col].Editor = edit;

            SetToolTipControl(gridViewControl, row, col);
        }
    }

    /// <summary>
    /// Handles a password cell that is modified
    /// </summary>
    public class GridCellPasswordUponModified : GridCell
    {
        /// <summary>
        /// Instantiates a new one
        /// </summary>
        /// <param name="value"></param>
        /// <param name="isReadOnly"></param>
        public GridCellPasswordUponModified(object value, bool isReadOnly) : base(value, isReadOnly) { }

        internal override void CreateCell(GridViewControl gridViewControl, int row, int col)
        {
            Cell cell = new Cell(Value);
            // The Tag starts out false and becomes true once the value is edited. It marks whether
            // the password was changed.
            cell.Tag = false;

            // A read-only cell gets a plain password editor with no change tracking, so its Tag
            // stays false.
            if (Isreadonly)
            {
                cell.Editor = new PasswordEditor();
            }
            else
            {
                var eh = new CustomEvents();
                eh.ValueChanged += OnValueChanged;
                cell.AddController(eh);
                cell.Editor = new PasswordEditorUponModified();
            }
            gridViewControl.grid[row, col] = cell;
            SetToolTipControl(gridViewControl, row, col);
        }

        private void OnValueChanged(object sender, EventArgs e)
        {
            // The controller raises ValueChanged with the CellContext as sender, and that is why
            // the cast holds.
            CellContext ctx = (CellContext) sender;
            ICell cell = ctx.Cell as ICell;

            cell.Tag = true;
        }
    }

    /// <summary>
    /// Grid Cell with alignment
    /// </summary>
    public class GridCellTextAlign : GridCell
    {
        private bool _isReadOnly;
        private DevAge.Drawing.ContentAlignment _cellAlignment;
        private Color _textColor = Color.Empty;
        private Color _backgroundColor = Color.Empty;

        /// <summary>
        /// Instantiates a new one
        /// </summary>
        /// <param name="value"></param>
        /// <param name="isReadOnly"></param>
        /// <param name="cellAlignment"></param>
        public GridCellTextAlign(object value, bool isReadOnly, DevAge.Drawing.ContentAlignment cellAlignment) : base(value, false)
        {
            _isReadOnly = isReadOnly;
            _cellAlignment = cellAlignment;
        }

        /// <summary>
        /// Instantiates a new one
        /// </summary>
        /// <param name="value"></param>
        /// <param name="isReadOnly"></param>
        /// <param name="cellAlignment"></param>
        public GridCellTextAlign(object value, bool isReadOnly, DevAge.Drawing.ContentAlignment cellAlignment, Color textColor, Color backgroundColor) : base(value, false)
        {
            _isReadOnly = isReadOnly;
            _cellAlignment = cellAlignment;

            _textColor = textColor;
            _backgroundColor = backgroundColor;
        }

        internal override void CreateCell(GridViewControl gridViewControl, int row, int col)
        {
            Cell cell = new Cell(Value);
            cell.View = new SourceGrid.Cells.Views.Cell();
            cell.View.TextAlignment = _cellAlignment;
            cell.Editor = new TextBox(typeof(string));
            cell.Editor.EnableEdit = !_isReadOnly;

            // Color.Empty means "not supplied". In that case the view keeps its default color.
            if (!_textColor.Equals(Color.Empty))
            {
                cell.View.ForeColor = _textColor;
            }

            if (!_backgroundColor.Equals(Color.Empty))
            {
                cell.View.BackColor = _backgroundColor;
            }

            gridViewControl.grid[row, col] = cell;
            SetToolTipControl(gridViewControl, row, col);
        }
    }

    /// <summary>
    /// Grid Cell for combo
    /// </summary>
    public class GridCellCombo : GridCell
    {
        private System.Collections.ICollection values_;
        private bool Exclusive_;
        private Bitmap _comboImage = null;

        /// <summary>
        /// Combo box
        /// </summary>
        /// <param name="value">Initial value</param>
        /// <param name="isreadonly">Is the cell read only</param>
        /// <param name="values">List of available values</param>
        public GridCellCombo(Object value, bool isreadonly, System.Collections.ICollection values)
            : base(value, isreadonly) { values_ = values; Exclusive_ = true; }

        /// <summary>
        /// Combo box
        /// </summary>
        /// <param name="value">Initial value</param>
        /// <param name="isreadonly">Is the cell read only</param>
        /// <param name="values">List of available values</param>
        /// <param name="Exclusive">If true restricted to option from list. If false user is able to write arbitrary text</param>
        public GridCellCombo(Object value, bool isreadonly, System.Collections.ICollection values, bool Exclusive)
            : base(value, isreadonly) { values_ = values; Exclusive_ = Exclusive; }

        internal override void CreateCell(GridViewControl gridViewControl, int row, int col)
        {
            gridViewControl.grid[row, col] = new Cell(Value);

            // The editor's item type comes from the runtime type of the initial value, so the
            // entries in the list should have that same type.
            ComboBox com =
                new ComboBox(Value.GetType(), Values, Exclusive_);

            com.Control.DoubleClick += gridViewControl.Control_DoubleClick;
            com.EditableMode =
                EditableMode.DoubleClick |
                EditableMode.SingleClick;
            // An exclusive combo only accepts list entries. It opens its list as soon as it gets
            // focus, which saves the user a click.
            if (Exclusive_)
            {
                com.Control.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                com.Control.GotFocus += Control_GotFocus;
            }
            else
            {
                com.Control.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            }
            // Closing the drop-down commits the selection and ends editing at once, so the user
            // does not need to leave the cell.
            com.Control.DropDownClosed += Control_DropDownClosed;
            com.Control.Validating += Control_Validating;
            gridViewControl.grid[row, col].Editor = com;

            gridViewControl.grid[row, col].Image = ComboImage;
            var ComboView = new SourceGrid.Cells.Views.Cell();
            ComboView.ImageAlignment = DevAge.Drawing.ContentAlignment.MiddleRight;
            gridViewControl.grid[row, col].View = ComboView;
            SetToolTipControl(gridViewControl, row, col);
        }

        private void Control_GotFocus(object sender, EventArgs e)
        {
            DevAge.Windows.Forms.DevAgeComboBox combo = sender as DevAge.Windows.Forms.DevAgeComboBox;
            combo.DroppedDown = true;
        }

        private void Control_DropDownClosed(object sender, EventArgs e)
        {
            DevAge.Windows.Forms.DevAgeComboBox combo = sender as DevAge.Windows.Forms.DevAgeComboBox;
            SourceGrid.Cells.Editors.EditorControlBase editor = combo.Validator as SourceGrid.Cells.Editors.EditorControlBase;
            editor.ApplyEdit();
            editor.EditCellContext.EndEdit(false);
        }

        private void Control_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            DevAge.Windows.Forms.DevAgeComboBox combo = sender as DevAge.Windows.Forms.DevAgeComboBox;
            SourceGrid.Cells.Editors.EditorControlBase editor = combo.Validator as SourceGrid.Cells.Editors.EditorControlBase;

            if (combo != null && editor != null)
            {
                // The range check only runs when the editor has an Int32 minimum or maximum. Text
                // that does not parse, or falls outside the range, reverts to the previous value.
                if (editor.MinimumValue is Int32 || editor.MaximumValue is Int32)
                {
                    int value;

                    if (!Int32.TryParse(combo.Text, out value))
                    {
                        editor.UndoEditValue();
                    }
                    else if (editor.MinimumValue is Int32 && value < (Int32)editor.MinimumValue)
                    {
                        editor.UndoEditValue();
                    }
                    else if (editor.MaximumValue is Int32 && value > (Int32)editor.MaximumValue)
                    {
                        editor.UndoEditValue();
                    }
                }
            }
        }

        /// <summary>
        /// Returns the values
        /// </summary>
        public System.Collections.ICollection Values
        {
            get { return values_; }
        }

        /// <summary>
        /// The button image is loaded once from a resource in this assembly and then cached for the
        /// instance. The resource name is built from the assembly's name.
        /// </summary>
        private Bitmap ComboImage
        {
            get
            {
                if (_comboImage == null)
                {
                    System.Reflection.Assembly asm = System.Reflection.Assembly.GetExecutingAssembly();
                    var name = asm.GetName().Name;
                    var stream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(name + ".OEM.Bitmaps.ComboButton.png");
                    _comboImage = new Bitmap(stream);
                }
                return _comboImage;
            }
        }
    }

    /// <summary>
    /// Handles the creation of a button cell
    /// </summary>
    public class GridCellButton : GridCell
    {
        /// <summary>
        /// Instantiates a new instance
        /// </summary>
        /// <param name="value"></param>
        /// <param name="isreadonly"></param>
        public GridCellButton(object value, bool isreadonly) : base(value, isreadonly) { }

        internal override void CreateCell(GridViewControl gridViewControl, int row, int col)
        {
            // The button's text is centered.
            var cell = new Button(Value);
            cell.View.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
            gridViewControl.grid[row, col] = cell;
            gridViewControl.grid[row, col].Editor = null;
            gridViewControl.grid[row, col].Controller.AddController(new ButtonEventHandler());

            // Adjust height to fit icon on button
            if (gridViewControl.grid.Rows[row].Height <= gridViewControl.grid.DefaultHeight)
            {
                // The row is only raised when it is at or below the default height. Rows that are
                // already taller keep their height.
                gridViewControl.grid.Rows[row].Height = gridViewControl.grid.DefaultHeight + 5;
            }
            SetToolTipControl(gridViewControl, row, col);
        }
    }

    /// <summary>
    /// Handles Grid cell path
    /// </summary>
    public class GridCellPath : GridCell
    {
        /// <summary>
        /// Instantiates a new one
        /// </summary>
        /// <param name="path"></param>
        /// <param name="isreadonly"></param>
        public GridCellPath(String path, bool isreadonly) : base(path, isreadonly) { }

        internal override void CreateCell(GridViewControl gridViewControl, int row, int col)
        {
            gridViewControl.grid[row, col] = new Cell(Value);

            EditorFolderDialog edit = new EditorFolderDialog();
            edit.Control.DoubleClick += gridViewControl.Control_DoubleClick;
            edit.EditableMode = EditableMode.DoubleClick | EditableMode.SingleClick;
            gridViewControl.grid[row, col].Editor = edit;

            SetToolTipControl(gridViewControl, row, col);
        }
    }

    /// <summary>
    /// Handles Multiline cells
    /// </summary>
    public class GridCellMultiline : GridCell
    {
        private int _MaxItemsInCell;
        private int _MaxCharactersInTooltip;
        private MultilineEditor _Editor;
        private System.Collections.Generic.IList<string> _Text;

        /// <summary>
        /// Initializes
        /// </summary>
        /// <param name="text"></param>
        public GridCellMultiline(System.Collections.Generic.IList<string> text)
            : this(text, 20, 2500) { }

        /// <summary>
        /// Initializes
        /// </summary>
        /// <param name="text"></param>
        /// <param name="MaxItemsInCell"></param>
        /// <param name="MaxCharactersInTooltip"></param>
        public GridCellMultiline(System.Collections.Generic.IList<string> text, int MaxItemsInCell, int MaxCharactersInTooltip)
            : base("", true)
        {
            _MaxItemsInCell = MaxItemsInCell;
            _MaxCharactersInTooltip = MaxCharactersInTooltip;
            _Text = text;
            _Editor = new MultilineEditor(_Text, _MaxItemsInCell);
            // The editor is created once per instance and can only be viewed. CreateCell hands it
            // the grid and the position, so this object should be placed in only one cell.
            _Editor.EnableEdit = false;
        }

        internal override void CreateCell(GridViewControl gridViewControl, int row, int col)
        {
            gridViewControl.grid[row, col] = new Cell(Value);
            gridViewControl.grid[row, col].Editor = _Editor;

            gridViewControl.grid[row, col].View = new SourceGrid.Cells.Views.Cell();
            // The LightSteelBlue background is also the color that link cells check for before
            // opening their link.
            gridViewControl.grid[row, col].View.BackColor = Color.LightSteelBlue;

            _Editor._Grid = gridViewControl.grid;
            _Editor._Pos = new SourceGrid.Position(row, col);

            // A tooltip is added only when the items do not all fit in the cell. When it is added,
            // no default tooltip controller is attached.
            if (_Text.Count > _MaxItemsInCell)
            {
                gridViewControl.grid[row, col].AddController(new ToolTipText());

                System.Text.StringBuilder text = new System.Text.StringBuilder();
                // The length limit is checked before each item is appended, so the text can run
                // past the limit by one item. Items go five to a line. For example, seven items
                // give "a, b, c, d, e" and then "f, g" on the next line.
                for (int i = 0; i < _Text.Count && text.Length < _MaxCharactersInTooltip; i++)
                {
                    if (i % 5 == 0)
                    {
                        if (i == 0)
                            text.Append(_Text[i]);
                        else
                            text.AppendFormat("{0}{1}", Environment.NewLine, _Text[i]);
                    }
                    else
                        text.AppendFormat(", {0}", _Text[i]);
                }
                gridViewControl.grid[row, col].ToolTipText = text.ToString();
            }
        }
    }

    /// <summary>
    /// A cell that holds a hyperlink text and is NEVER editable.
    /// The link information is provided in the cell constructor.
    /// When the cell is clicked and its background is not LightSteelBlue, the link is opened.
    /// </summary>
    public class GridCellLink : GridCell
    {
        private Image _Image = null; //Cell image
        private string _Link = "";   //Link to open when the cell is clicked

        /// <summary>
        /// New LinkCell instance.
        /// </summary>
        /// <param name="Image">image shown in this cell instead of the link text</param>
        /// <param name="Link">link to be opened when the cell is clicked</param>
        public GridCellLink(Image Image, string Link, bool ReadOnly)
            : base("", ReadOnly)
        {
            _Image = Image;
            _Link = Link;
        }

        internal override void CreateCell(GridViewControl gridViewControl, int row, int col)
        {
            SourceGrid.Cells.Link link = new SourceGrid.Cells.Link(_Link);

            // When an image is given, the cell shows the image with empty text, while the link to
            // open stays the same.
            if (_Image != null)
            {
                link.Image = _Image;
                link.Value = "";
            }

            gridViewControl.grid[row, col] = link;

            SourceGrid.Cells.Controllers.Button ObjClickLink = new SourceGrid.Cells.Controllers.Button();
            ObjClickLink.Executed += new EventHandler(linkClickEvent_Executed);
            gridViewControl.grid[row, col].Controller.AddController(ObjClickLink);
            SetToolTipControl(gridViewControl, row, col);
        }

        private void linkClickEvent_Executed(object sender, EventArgs e)
        {
            // A cell whose view background is LightSteelBlue does not open its link when clicked.
            if (((CellContext)sender).Cell.View.BackColor == Color.LightSteelBlue)
                return;

            try
            {
                // The link is handed to the shell to open. Any failure, such as a malformed link
                // or no handler for it, is ignored.
                System.Diagnostics.Process.Start(_Link);
            }
            catch (Exception) { }
        }
    }
}
