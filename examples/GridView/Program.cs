// Example: fills a GridViewControl with each kind of cell and header that VideoOS.Common.Controls.GridView
// offers, and prints each change that a cell's editor, check box or button makes.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using VideoOS.Common.Controls.GridView;
using ContentAlignment = DevAge.Drawing.ContentAlignment;

namespace GridViewExample
{
    internal static class Program
    {
        /// <summary>
        /// Windows Forms needs the UI thread in a single-threaded apartment, which this attribute
        /// sets for Main.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Form form = new Form { Text = "GridViewControl example", ClientSize = new Size(900, 600) };
            // Dock Fill makes the view take the form's whole client area, so a form resize also
            // resizes the view and fires the Resize handler below.
            GridViewControl view = new GridViewControl { Dock = DockStyle.Fill, AutoScroll = true };
            form.Controls.Add(view);

            // Headers: plain (no stretch), fixed size, sorting "number GB|TB" by size, check box, any value.
            view.SetHeaders(new object[]
            {
                new GridHeader("Kind", true, false),
                new FixedSizeGridHeader("Cell", 240, true),
                new GBTBGridHeader("Size", true, true, "GB", "TB"),
                new CheckGridHeader(false, "Mark"),
                "Rotated"
            }, true);
            // A header whose text is drawn at an angle.
            view.grid[0, 4].View.ElementText = new RotatedText(-30f);

            // Twelve texts, "Package 1" to "Package 12", for the multiline cell below.
            string[] packages = Enumerable.Range(1, 12).Select(i => "Package " + i).ToArray();
            // Each entry pairs a label with the cell under test; the loop puts the label in the
            // Kind column and the cell in the Cell column. There are 16 entries.
            object[][] rows =
            {
                new object[] { "GridCell (text)", new GridCell("Edit me", false) },
                new object[] { "GridCell (read-only)", new GridCell("Read-only text", true) },
                new object[] { "GridCell (int)", new GridCell(42, false) },
                new object[] { "GridCell (bool)", new GridCell(true, false) },
                new object[] { "GridCellInt (0 to 100)", new GridCellInt(50, false, 0, 100) },
                new object[] { "GridCellFormattedInt (KB as MB)", new GridCellFormattedInt(1536, 1 / 1024.0, "0.0 MB", false) },
                new object[] { "GridCellPassword", new GridCellPassword("secret", false) },
                new object[] { "GridCellPasswordUponModified", new GridCellPasswordUponModified("secret", false) },
                new object[] { "GridCellTextAlign", new GridCellTextAlign("Right aligned", false, ContentAlignment.MiddleRight, Color.DarkRed, Color.LightYellow) },
                new object[] { "GridCellCombo", new GridCellCombo("Green", false, new[] { "Red", "Green", "Blue" }) },
                new object[] { "GridCellCombo (free text)", new GridCellCombo("Blue", false, new[] { "Red", "Green", "Blue" }, false) },
                new object[] { "GridCellButton", new GridCellButton("Press", false) },
                new object[] { "GridCellPath", new GridCellPath("/tmp", false) },
                new object[] { "GridCellMultiline", new GridCellMultiline(packages, 4, 2500) },
                new object[] { "GridCellLink (text)", new GridCellLink(null, "https://www.mono-project.com/", false) },
                new object[] { "GridCellLink (image)", new GridCellLink(SystemIcons.Information.ToBitmap(), "https://www.mono-project.com/", false) },
            };
            // Seven texts that cycle down the Size column; "n/a" has neither unit.
            string[] sizes = { "500 GB", "2 TB", "750 GB", "1 TB", "12 GB", "3 TB", "n/a" };
            for (int i = 0; i < rows.Length; i++)
            {
                // The five values match the five headers in order: read-only label, tested cell,
                // size, a bool for the check-box column and an empty value for Rotated. Example: i
                // = 9 gives sizes[9 % 7] = "750 GB" and 9 % 3 == 0, so the row starts checked; i =
                // 8 gives "2 TB" and unchecked.
                view.AddRow(new object[] { new GridCell(rows[i][0], true), rows[i][1], new GridCell(sizes[i % sizes.Length], true), i % 3 == 0, "" });
            }

            // Subscribed only after all rows are added; it prints each changed cell's row, column
            // and new value.
            view.OnValueChanged += (cell, e) => Console.WriteLine("Row {0}, column {1}: {2}", cell.Position.Row, cell.Position.Column, cell.Value);
            // Cells are sized once the form is first shown and again on every resize, so they fit
            // their contents and the view's width.
            form.Shown += (sender, e) => view.grid.AutoSizeCells();
            view.Resize += (sender, e) => view.grid.AutoSizeCells();
            // Shows the form and blocks until it is closed.
            Application.Run(form);
        }
    }
}
