using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using SourceGrid;
using SourceGrid.Cells.Editors;
using TextBox = SourceGrid.Cells.Editors.TextBox;

namespace VideoOS.Common.Controls.GridView
{
    /// <summary>
    /// Edits a password: the text box hides what is typed and the cell shows one star per character
    /// </summary>
    public class PasswordEditor : TextBox
    {
        /// <summary>
        /// Instantiates a new one
        /// </summary>
        public PasswordEditor() : base(typeof(string)) { }

        protected override Control CreateControl()
        {
            System.Windows.Forms.TextBox box = (System.Windows.Forms.TextBox)base.CreateControl();
            box.PasswordChar = '*';
            return box;
        }

        public override string ValueToDisplayString(object value)
        {
            return new string('*', ValueToString(value).Length);
        }
    }

    /// <summary>
    /// Edits a password that is only replaced when a new one is typed: editing starts with an empty box,
    /// and leaving the box empty keeps the password
    /// </summary>
    public class PasswordEditorUponModified : PasswordEditor
    {
        protected override string ValueToEditText(object value)
        {
            return "";
        }

        protected override object EditTextToValue(string text)
        {
            return text.Length == 0 ? EditCellContext.Value : text;
        }
    }

    /// <summary>
    /// Edits an int shown scaled and formatted: the cell shows (value * DisplayIntScale) formatted with
    /// FormatString, and a typed number (with or without the format's trailing text) is divided by the
    /// scale and rounded to the int stored
    /// </summary>
    public class FormattedIntEditor : TextBox
    {
        private double DisplayIntScale;
        private String FormatString;

        /// <summary>
        /// Instantiates a new one
        /// </summary>
        /// <param name="DisplayIntScale"></param>
        /// <param name="FormatString">a numeric format, such as "0.0 MB"</param>
        public FormattedIntEditor(double DisplayIntScale, String FormatString)
            : base(typeof(int))
        {
            this.DisplayIntScale = DisplayIntScale;
            this.FormatString = FormatString;
        }

        public override string ValueToDisplayString(object value)
        {
            if (!(value is int))
                return base.ValueToDisplayString(value);
            return ((int)value * DisplayIntScale).ToString(FormatString, CultureInfo.CurrentCulture);
        }

        protected override string ValueToEditText(object value)
        {
            return ValueToDisplayString(value);
        }

        protected override object EditTextToValue(string text)
        {
            NumberFormatInfo format = CultureInfo.CurrentCulture.NumberFormat;
            string signs = format.NegativeSign + format.PositiveSign + format.NumberDecimalSeparator + format.NumberGroupSeparator;
            string number = new string(text.Trim().TakeWhile(c => char.IsDigit(c) || signs.IndexOf(c) >= 0).ToArray());
            double parsed;
            if (double.TryParse(number, NumberStyles.Number, CultureInfo.CurrentCulture, out parsed))
            {
                double value = Math.Round(parsed / DisplayIntScale);
                if (value >= int.MinValue && value <= int.MaxValue)
                    return (int)value;
            }
            return text;
        }
    }

    /// <summary>
    /// Edits a folder path in a text box, with a button that picks the folder in a folder dialog
    /// </summary>
    public class EditorFolderDialog : TextBox
    {
        /// <summary>
        /// Instantiates a new one
        /// </summary>
        public EditorFolderDialog() : base(typeof(string)) { }

        protected override Control CreateControl()
        {
            Control box = base.CreateControl();
            Button browse = new Button();
            browse.Text = "...";
            browse.Dock = DockStyle.Right;
            browse.Width = 22;
            browse.Cursor = Cursors.Default;
            // A button in a text box: its own colour, and a font small enough for the dots to fit.
            browse.BackColor = System.Drawing.SystemColors.Control;
            browse.Font = new System.Drawing.Font(browse.Font.FontFamily, 6f);
            browse.Click += Browse_Click;
            box.Controls.Add(browse);
            return box;
        }

        private void Browse_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.SelectedPath = Control.Text;
                if (dialog.ShowDialog(Control.FindForm()) == DialogResult.OK)
                {
                    Control.Text = dialog.SelectedPath;
                }
            }
            Control.Focus();
        }
    }

    /// <summary>
    /// Shows a list of texts in its cell, one per line, the first MaxItemsInCell of them (then "..."), and
    /// makes the cell's row tall enough for them. The cell's own value is not shown.
    /// </summary>
    public class MultilineEditor : EditorBase
    {
        private IList<string> _Text;
        private int _MaxItemsInCell;

        /// <summary>
        /// The grid and position (as made) of the one cell this editor shows its texts in
        /// </summary>
        internal Grid _Grid;
        internal Position _Pos;

        /// <summary>
        /// Instantiates a new one
        /// </summary>
        /// <param name="text"></param>
        /// <param name="MaxItemsInCell"></param>
        public MultilineEditor(IList<string> text, int MaxItemsInCell)
            : base(typeof(string))
        {
            _Text = text;
            _MaxItemsInCell = MaxItemsInCell;
        }

        public override string ValueToDisplayString(object value)
        {
            List<string> lines = _Text.Take(_MaxItemsInCell).ToList();
            if (_Text.Count > _MaxItemsInCell)
                lines.Add("...");
            // The row the cell is in now (sorting moves it): the one whose cell in the column has this editor.
            int row = -1;
            for (int r = 0; _Grid != null && r < _Grid.RowsCount && row < 0; r++)
                if (_Grid[r, _Pos.Column] != null && _Grid[r, _Pos.Column].Editor == this)
                    row = r;
            if (row >= 0)
            {
                int height = lines.Count * _Grid.Font.Height + 6;
                if (_Grid.Rows[row].Height < height)
                    _Grid.Rows[row].Height = height;
            }
            return string.Join(Environment.NewLine, lines);
        }
    }
}
