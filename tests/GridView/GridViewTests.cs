/*
 * Tests GridViewControl through its SourceGrid cells. Row 0 holds the headers and row 1 the cells
 * under test. Edits go the way a user makes them: CellContext.StartEdit opens the cell's editor,
 * text is put into the editor control, and CellContext.EndEdit commits it. Clicks are real mouse
 * messages sent to the inner grid. The tests then check each cell's Value, its shown text, its
 * Tag, the OnValueChanged reports, row heights and sort order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevAge.Drawing;
using SourceGrid;
using SourceGrid.Cells.Editors;
using VideoOS.Common.Controls.GridView;
using Xunit;
using AutoSizeMode = SourceGrid.AutoSizeMode;

namespace Tests.GridView
{
    public class GridViewTests
    {
        /// <summary>
        /// Builds one header per cell, named "H0", "H1" and so on, so that every cell gets a
        /// column. The cells themselves land in row 1.
        /// </summary>
        static GridViewControl View(params object[] cells)
        {
            var view = new GridViewControl();
            view.SetHeaders(cells.Select((c, i) => (object)("H" + i)).ToArray(), true);
            view.AddRow(cells);
            return view;
        }

        /// <summary>
        /// Presses and releases the left button over a cell, as the mouse does.
        /// </summary>
        static void Click(GridViewControl view, int row, int col)
        {
            // The click point is 3 pixels in from the cell's top-left corner, so it falls inside
            // the cell. OnMouseDown and OnMouseUp are protected, so they are invoked by
            // reflection, down before up, as a real click sends them.
            Rectangle r = view.grid.PositionToRectangle(new Position(row, col));
            foreach (string name in new[] { "OnMouseDown", "OnMouseUp" })
                typeof(Control).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(view.grid, new object[] { new MouseEventArgs(MouseButtons.Left, 1, r.X + 3, r.Y + 3, 0) });
        }

        static Control Edit(GridViewControl view, int row, int col, string text)
        {
            // StartEdit returns false for a read-only cell, so this assert also proves the cell is
            // editable. Setting Text only changes the editor; the cell's value changes when
            // EndEdit runs.
            Assert.True(new CellContext(view.grid, new Position(row, col)).StartEdit());
            Control control = ((EditorControlBase)view.grid[row, col].Editor).Control;
            control.Text = text;
            return control;
        }

        static void EndEdit(GridViewControl view, int row, int col)
        {
            // Passing false does not cancel the edit, so the editor's text is committed to the
            // cell.
            new CellContext(view.grid, new Position(row, col)).EndEdit(false);
        }

        [Fact]
        public void EditsGoThroughTheCellsEditorsAndAreReported()
        {
            // The formatted int shows 1536 × (1/1024) = 1.5, which the "0" format rounds to "2".
            // Typing "3 MB" stores 3 ÷ (1/1024) = 3072, so the unit text after the number is
            // accepted.
            var view = View(new GridCell("old", false), new GridCellFormattedInt(1536, 1 / 1024.0, "0", false),
                new GridCellPasswordUponModified("pw", false), new GridCell(false, false));
            var changes = new List<Position>();
            view.OnValueChanged += (cell, e) => changes.Add(cell.Position);

            Edit(view, 1, 0, "new");
            EndEdit(view, 1, 0);
            Assert.Equal("new", view.grid[1, 0].Value);

            Assert.Equal("2", view.grid[1, 1].ToString());
            Edit(view, 1, 1, "3 MB");
            EndEdit(view, 1, 1);
            Assert.Equal(3072, view.grid[1, 1].Value);

            // The password is kept when nothing is typed, and marked as changed once a new one is.
            Assert.Equal("**", view.grid[1, 2].ToString());
            Assert.Equal("", Edit(view, 1, 2, "").Text);
            EndEdit(view, 1, 2);
            Assert.Equal("pw", view.grid[1, 2].Value);
            // The Tag is the changed flag: it stays false when an empty edit keeps the old
            // password.
            Assert.Equal(false, view.grid[1, 2].Tag);
            Edit(view, 1, 2, "secret");
            EndEdit(view, 1, 2);
            Assert.Equal("secret", view.grid[1, 2].Value);
            Assert.Equal(true, view.grid[1, 2].Tag);

            // The bool cell toggles on a click alone, with no editor. Each of the four edits
            // raises exactly one report, in the order the edits were made.
            Click(view, 1, 3);
            Assert.Equal(true, view.grid[1, 3].Value);
            Assert.Equal(new[] { new Position(1, 0), new Position(1, 1), new Position(1, 2), new Position(1, 3) }, changes);
        }

        [Fact]
        public void IntOutsideItsLimitsGoesBackWhenTheEditorIsLeft()
        {
            // The int cell is limited to 0..100. The grid is hosted in a shown form because
            // leaving the editor needs real focus. DoEvents then lets the focus change and the
            // check run before the asserts.
            var view = View(new GridCellInt(50, false, 0, 100), new GridCell("other", false));
            using (var form = new Form())
            {
                view.Dock = DockStyle.Fill;
                form.Controls.Add(view);
                form.Show();
                // The typed texts cover above the limit, below it and not a number. Each of them
                // puts back both the editor text and the value 50.
                foreach (string typed in new[] { "500", "-1", "5x" })
                {
                    Control box = Edit(view, 1, 0, typed);
                    view.grid.Focus();
                    Application.DoEvents();
                    Assert.Equal("50", box.Text);
                    Assert.Equal(50, view.grid[1, 0].Value);
                }
                // The upper limit 100 itself is accepted.
                Edit(view, 1, 0, "100");
                view.grid.Focus();
                Assert.Equal(100, view.grid[1, 0].Value);
            }
        }

        [Fact]
        public void ReadOnlyCellsDoNotEditWhileOthersDo()
        {
            var view = View(new GridCell("ro", true), new GridCell(5, true), new GridCell(true, true),
                new GridCellTextAlign("t", true, DevAge.Drawing.ContentAlignment.MiddleRight),
                new GridCellPasswordUponModified("pw", true), new GridCell("rw", false));
            // Columns 0 to 4 are the read-only cells; column 5 is the only editable one.
            for (int col = 0; col < 5; col++)
                Assert.False(new CellContext(view.grid, new Position(1, col)).StartEdit());
            // This read-only bool cell still toggles on a click.
            Click(view, 1, 2);
            Assert.Equal(true, view.grid[1, 2].Value);
            Edit(view, 1, 5, "changed");
            EndEdit(view, 1, 5);
            Assert.Equal("changed", view.grid[1, 5].Value);
        }

        [Fact]
        public void HeaderClickSortsSizesByValueAndUnknownTextsLast()
        {
            var view = new GridViewControl();
            view.SetHeaders(new object[] { new GBTBGridHeader("Size", true, true, "GB", "TB") }, true);
            foreach (string size in new[] { "x", "2 TB", "many TB", "900 GB", "abc", "1 TB", "1,000 GB", "500 GB" })
                view.AddRow(new object[] { new GridCell(size, true) });

            // Sizes compare across units: 1,000 GB sorts before 1 TB. Texts with no usable size
            // ("many TB", "abc", "x") come after all sized ones. A second click on the same header
            // gives exactly the reverse order.
            Click(view, 0, 0);
            string[] sorted = Enumerable.Range(1, 8).Select(r => view.grid[r, 0].ToString()).ToArray();
            Assert.Equal(new[] { "500 GB", "900 GB", "1,000 GB", "1 TB", "2 TB", "many TB", "abc", "x" }, sorted);
            Click(view, 0, 0);
            Assert.Equal(sorted.AsEnumerable().Reverse(), Enumerable.Range(1, 8).Select(r => view.grid[r, 0].ToString()));
        }

        [Fact]
        public void MultilineCellShowsItsFirstItemsGrowsItsRowAndListsAllInItsToolTip()
        {
            var items = Enumerable.Range(1, 7).Select(i => "p" + i).ToList();
            // With a limit of 3, the cell shows three items and then "...". The tooltip lists all
            // seven, five per line. The row must be at least four font heights tall for the four
            // shown lines. The cell does not edit.
            var view = View(new GridCellMultiline(items, 3, 2500), new GridCell("b", true));
            Assert.Equal(string.Join(Environment.NewLine, "p1", "p2", "p3", "..."), view.grid[1, 0].ToString());
            Assert.True(view.grid.Rows[1].Height >= 4 * view.grid.Font.Height);
            Assert.Equal("p1, p2, p3, p4, p5" + Environment.NewLine + "p6, p7", view.grid[1, 0].ToolTipText);
            Assert.False(new CellContext(view.grid, new Position(1, 0)).StartEdit());

            // Sorted below a plain row, it grows the row it is in now, not the one at its old place.
            view.AddRow(new object[] { new GridCell("single", true), new GridCell("a", true) });
            // Sorting on column 1 puts the "a" row first, which moves the multiline cell to row 2.
            // AutoSizeCells must then size rows by where they are now: row 2 is tall and row 1
            // stays under two font heights.
            Click(view, 0, 1);
            view.grid.AutoSizeCells();
            Assert.Equal("single", view.grid[1, 0].ToString());
            Assert.True(view.grid.Rows[2].Height >= 4 * view.grid.Font.Height);
            Assert.True(view.grid.Rows[1].Height < 2 * view.grid.Font.Height);
        }

        [Fact]
        public void HeadersButtonsAndRotatedTextKeepTheirLayout()
        {
            var view = new GridViewControl();
            // A null header makes a hidden column. Calling SetHeaders twice with the same headers
            // must give the same layout, with a size mode that has no Stretch flag.
            object[] headers = { null, new GridHeader("No stretch", true, false) };
            view.SetHeaders(headers, true);
            view.SetHeaders(headers, true);
            Assert.Equal(AutoSizeMode.EnableAutoSize | AutoSizeMode.MinimumSize, view.grid.Columns[1].AutoSizeMode);
            // The hidden column 0 takes no room.
            Assert.Equal(new Position(0, 1), view.grid.PositionAtPoint(new Point(3, 3)));

            view.AddRow(new object[] { "id", new GridCellButton("Press", false) });
            // Button cells center their text.
            Assert.Equal(DevAge.Drawing.ContentAlignment.MiddleCenter, view.grid[1, 1].View.TextAlignment);

            using (var bitmap = new Bitmap(1, 1))
            using (var graphics = Graphics.FromImage(bitmap))
            {
                var plain = new DevAge.Drawing.VisualElements.TextGDI { Value = "Rotated header", Font = SystemFonts.DefaultFont };
                var rotated = new RotatedText(90) { Value = plain.Value, Font = plain.Font };
                SizeF size = plain.Measure(new MeasureHelper(graphics), SizeF.Empty);
                SizeF turned = rotated.Measure(new MeasureHelper(graphics), SizeF.Empty);
                // Turned 90 degrees, the text's width and height swap, compared to one decimal
                // place.
                Assert.Equal(size.Height, turned.Width, 1);
                Assert.Equal(size.Width, turned.Height, 1);
            }
        }
    }
}
