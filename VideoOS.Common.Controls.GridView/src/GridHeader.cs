using System;
using System.Collections;
using SourceGrid;
using SourceGrid.Cells;
using SourceGrid.Cells.Controllers;
using SourceGrid.Cells.Editors;
using SourceGrid.Cells.Views;
using DevAge.Drawing;
using DevAge.Drawing.VisualElements;
using System.Drawing;
using CheckBox = SourceGrid.Cells.CheckBox;
using ComboBox = SourceGrid.Cells.Editors.ComboBox;
using ColumnHeader = SourceGrid.Cells.ColumnHeader;
using System.Globalization;

namespace VideoOS.Common.Controls.GridView
{
    /// <summary>
    /// Basic Header
    /// </summary>
    public class GridHeader
    {
        protected ColumnHeader Header;

        /// <summary>
        /// Instantiates a new one
        /// </summary>
        /// <param name="value"></param>
        /// <param name="allowshrink"></param>
        /// <param name="allowstretch"></param>
        public GridHeader(Object value, bool allowshrink, bool allowstretch)
        {
            Value = value;
            AllowShrink = allowshrink;
            AllowStretch = allowstretch;
        }

        /// <summary>
        /// The header text
        /// </summary>
        public Object Value { get; private set; }

        /// <summary>
        /// Allow the header to be shrinked
        /// </summary>
        public bool AllowShrink { get; private set; }

        /// <summary>
        /// Allow the header to be stretched
        /// </summary>
        public bool AllowStretch { get; private set; }

        /// <summary>
        /// Creates the actual header
        /// </summary>
        /// <param name="Grid"></param>
        /// <param name="Row"></param>
        /// <param name="Col"></param>
        /// <param name="AllowSort"></param>
        /// <returns></returns>
        internal virtual void CreateHeader(GridViewControl Grid, int Row, int Col, bool AllowSort)
        {
            // The header is kept in a field so that subclasses can attach a sort comparer after
            // this base call returns.
            Header = new ColumnHeader(Value);
            Header.AutomaticSortEnabled = AllowSort;
            Header.ResizeEnabled = false;
            Grid.grid[Row, Col] = Header;
            // AllowShrink adds MinimumSize to whatever auto-size flags the column already has, and
            // leaves the other flags in place.
            if (AllowShrink)
                Grid.grid.Columns[Col].AutoSizeMode |= AutoSizeMode.MinimumSize;
            // Without AllowStretch the EnableStretch flag is cleared and the other flags stay.
            if (!AllowStretch)
                Grid.grid.Columns[Col].AutoSizeMode &= ~AutoSizeMode.EnableStretch;
        }
    }

    /// <summary>
    /// Handle the case Entry (GB | TB) and sort by the value rather than sort by string
    /// </summary>
    public class GBTBGridHeader : GridHeader
    {
        private System.Collections.IComparer _comparer;

        /// <summary>
        /// Instantiate a new one
        /// </summary>
        /// <param name="value"></param>
        /// <param name="allowshrink"></param>
        /// <param name="allowstretch"></param>
        /// <param name="gB"></param>
        /// <param name="tB"></param>
        public GBTBGridHeader(Object value, bool allowshrink, bool allowstretch, string gB, string tB)
            : base(value, allowshrink, allowstretch)
        {
            // The two unit strings have to match the unit part of the cell text exactly, because
            // the comparison is ordinal and case-sensitive.
            _comparer = new GBTBHeaderComparer(gB, tB);
        }

        /// <summary>
        /// The base method creates the header first, so the comparer can only be attached once
        /// Header exists.
        /// </summary>
        internal override void CreateHeader(GridViewControl Grid, int Row, int Col, bool AllowSort)
        {
            base.CreateHeader(Grid, Row, Col, AllowSort);
            if (_comparer != null)
                Header.SortComparer = _comparer;
        }

        /// <summary>
        /// This comparer orders entries of the form "number unit". Every GB value sorts before
        /// every TB value, and values with the same unit sort by their number.
        /// </summary>
        private class GBTBHeaderComparer : System.Collections.IComparer
        {
            public GBTBHeaderComparer(string gB, string tB)
            {
                _gB = gB;
                _tB = tB;
            }

            private string _gB;
            private string _tB;

            /// <summary>
            /// Compares two bytes
            /// </summary>
            /// <param name="x"></param>
            /// <param name="y"></param>
            /// <returns></returns>
            public int Compare(object x, object y)
            {
                // If x or y is null, the call to ToString throws here.
                string textX = x.ToString();
                string textY = y.ToString();

                // Splitting on a single space means an entry such as "500 GB" yields two parts.
                // Text with no space, or with extra spaces, falls through to the final return.
                string[] sx = textX.Split(' ');
                string[] sy = textY.Split(' ');

                if (sx.Length == 2 && sy.Length == 2)
                    {
                    if (sx[1] == _gB)
                    {
                        if (sy[1] == _gB)
                        {
                            return CompareNum(sx[0], sy[0]);
                        }
                        if (sy[1] == _tB)
                        {
                            // A GB value on the left and a TB value on the right always compare as
                            // smaller, whatever the numbers are. For example, "900 GB" is less
                            // than "1 TB".
                            return -1;
                        }
                    }
                    else if (sx[1] == _tB)
                    {
                        if (sy[1] == _tB)
                        {
                            return CompareNum(sx[0], sy[0]);
                        }
                        if (sy[1] == _gB)
                        {
                            return 1;
                        }
                    }
                }

                // Anything unrecognised, such as an unknown unit or a different number of parts, sorts
                // after every GB and TB value, and such entries sort among themselves by their text.
                bool knownX = sx.Length == 2 && (sx[1] == _gB || sx[1] == _tB);
                bool knownY = sy.Length == 2 && (sy[1] == _gB || sy[1] == _tB);
                if (knownX != knownY)
                    return knownX ? -1 : 1;
                return string.CompareOrdinal(textX, textY);
            }

            /// <summary>
            /// The numbers are parsed in the current culture, with thousands separators and a
            /// fraction such as "1.5" allowed. A number that does not parse sorts after those that
            /// do, and such numbers sort among themselves by their text.
            /// </summary>
            private int CompareNum(string x, string y)
            {
                double valueX;
                double valueY;

                bool parsedX = double.TryParse(x, NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | 
                    NumberStyles.AllowLeadingSign | NumberStyles.AllowThousands | NumberStyles.AllowDecimalPoint, CultureInfo.CurrentCulture, out valueX);
                bool parsedY = double.TryParse(y, NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | 
                    NumberStyles.AllowLeadingSign | NumberStyles.AllowThousands | NumberStyles.AllowDecimalPoint, CultureInfo.CurrentCulture, out valueY);
                if (parsedX && parsedY)
                {
                    return valueX.CompareTo(valueY);
                }
                if (parsedX != parsedY)
                    return parsedX ? -1 : 1;
                return string.CompareOrdinal(x, y);
            }
        }
    }

    /// <summary>
    /// A header with a fixed size
    /// </summary>
    public class FixedSizeGridHeader : GridHeader
    {
        /// <summary>
        /// Initializes
        /// </summary>
        /// <param name="value"></param>
        /// <param name="width"></param>
        /// <param name="allowresize"></param>
        public FixedSizeGridHeader(Object value, int width, bool allowresize)
            : base(value, false, false)
        {
            Width = width;
            AllowResize = allowresize;

        }

        /// <summary>
        /// The width
        /// </summary>
        public int Width { get; private set; }

        /// <summary>
        /// Whether to allow resize
        /// </summary>
        public bool AllowResize { get; private set; }

        /// <summary>
        /// Creates and sets a header
        /// </summary>
        /// <param name="Grid"></param>
        /// <param name="Row"></param>
        /// <param name="Col"></param>
        /// <param name="AllowSort"></param>
        /// <returns></returns>
        internal override void CreateHeader(GridViewControl Grid, int Row, int Col, bool AllowSort)
        {
            // This is a local variable, so the inherited Header field is never set for fixed-size
            // headers.
            var header = new ColumnHeader(Value);
            header.AutomaticSortEnabled = AllowSort;
            header.ResizeEnabled = AllowResize;
            Grid.grid[Row, Col] = header;
            // Auto-sizing is switched off so that the grid does not later override the fixed width
            // set on the next line.
            Grid.grid.Columns[Col].AutoSizeMode = AutoSizeMode.None;
            Grid.grid.Columns[Col].Width = Width;
        }
    }

    /// <summary>
    /// A header that contains a checkbox
    /// </summary>
    public class CheckGridHeader : GridHeader
    {
        private string _text;

        /// <summary>
        /// Instantiates a new one
        /// </summary>
        /// <param name="value"></param>
        /// <param name="text">Display text associated with </param>
        public CheckGridHeader(bool value, string text)
            : base(value, false, false)
        {
            _text = text;
        }

        internal override void CreateHeader(GridViewControl Grid, int Row, int Col, bool AllowSort)
        {
            // Value must be a bool here. The constructor only accepts a bool, so the cast cannot
            // fail.
            var ch = new CheckBox(_text, (bool)Value);
            var Checkview = new SourceGrid.Cells.Views.CheckBox();
            Checkview.CheckBoxAlignment = DevAge.Drawing.ContentAlignment.MiddleLeft;
            // The size is measured with a new view that has the checkbox placed at the left, so
            // the column width fits the box plus its text.
            var size = Checkview.Measure(new CellContext(Grid.grid, new Position(Row, Col), ch), new Size(0, 0));
            ch.View = Checkview;
            Grid.grid[Row, Col] = ch;
            Grid.grid[Row, Col].AddController(new GridCellEventHandler());
            Grid.grid.Columns[Col].AutoSizeMode = AutoSizeMode.None;
            // Auto-sizing is switched off so the column keeps the measured width.
            Grid.grid.Columns[Col].Width = size.Width;
        }
    }
}
