// Stand-in for SourceGrid's cell views (outside library that no registry serves): they draw a cell
// (background, image, text, check box, button face, header) and measure the size it needs.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevAge.Drawing;
using DevAge.Drawing.Borders;
using DevAge.Drawing.VisualElements;
using SourceGrid.Cells;
using ContentAlignment = DevAge.Drawing.ContentAlignment;

namespace SourceGrid.Cells.Views
{
    /// <summary>
    /// Draws a cell: its background, its image at ImageAlignment, its text (ElementText) at TextAlignment,
    /// and its border.
    /// </summary>
    public class Cell
    {
        private static Graphics _measureGraphics;

        public Cell()
        {
            BackColor = SystemColors.Window;
            ForeColor = SystemColors.WindowText;
            TextAlignment = ContentAlignment.MiddleLeft;
            ImageAlignment = ContentAlignment.MiddleLeft;
            Padding = new Padding(2);
            Border = new RectangleBorder(Color.LightGray);
            ElementText = new TextGDI();
        }

        public Color BackColor { get; set; }

        public Color ForeColor { get; set; }

        /// <summary>
        /// The text's font; null is the grid's font.
        /// </summary>
        public Font Font { get; set; }

        public ContentAlignment TextAlignment { get; set; }

        public ContentAlignment ImageAlignment { get; set; }

        public Padding Padding { get; set; }

        public RectangleBorder Border { get; set; }

        /// <summary>
        /// The element that draws and measures the text.
        /// </summary>
        public TextGDI ElementText { get; set; }

        public void Draw(CellContext context, GraphicsCache graphics, Rectangle area)
        {
            OnDrawBackground(context, graphics, area);
            OnDrawContent(context, graphics, new Rectangle(area.X + Padding.Left, area.Y + Padding.Top,
                area.Width - Padding.Horizontal - 1, area.Height - Padding.Vertical - 1));
            if (Border != null)
                Border.Draw(graphics, area);
        }

        /// <summary>
        /// The size the cell needs; maxSize.Width, when not 0, is the width it has.
        /// </summary>
        public virtual Size Measure(CellContext context, Size maxSize)
        {
            if (_measureGraphics == null)
                _measureGraphics = Graphics.FromImage(new Bitmap(1, 1));
            Image image = ImageOf(context);
            Size imageSize = image == null ? Size.Empty : image.Size;
            PrepareText(context);
            SizeF max = maxSize.Width > 0 ? new SizeF(Math.Max(1, maxSize.Width - Padding.Horizontal - 1 - imageSize.Width), 0) : SizeF.Empty;
            SizeF text = ElementText.Measure(new MeasureHelper(_measureGraphics), max);
            return new Size((int)Math.Ceiling(text.Width) + 2 + imageSize.Width + Padding.Horizontal + 1,
                Math.Max((int)Math.Ceiling(text.Height), imageSize.Height) + Padding.Vertical + 1);
        }

        protected virtual void OnDrawBackground(CellContext context, GraphicsCache graphics, Rectangle area)
        {
            graphics.Graphics.FillRectangle(graphics.BrushsCache.GetBrush(BackColor), area);
        }

        protected virtual void OnDrawContent(CellContext context, GraphicsCache graphics, Rectangle area)
        {
            Image image = ImageOf(context);
            if (image != null)
            {
                // An image larger than the cell is shrunk to fit it.
                float scale = Math.Min(1f, Math.Min((float)area.Width / image.Width, (float)area.Height / image.Height));
                Rectangle bounds = Align(new Size((int)(image.Width * scale), (int)(image.Height * scale)), area, ImageAlignment);
                graphics.Graphics.DrawImage(image, bounds);
                area = Beside(area, bounds, ImageAlignment);
            }
            PrepareText(context);
            ElementText.Draw(graphics, area);
        }

        private static Image ImageOf(CellContext context)
        {
            ICell cell = context.Cell as ICell;
            return cell == null ? null : cell.Image;
        }

        private void PrepareText(CellContext context)
        {
            ICell cell = context.Cell as ICell;
            ElementText.Value = cell == null ? "" : cell.DisplayText;
            ElementText.Font = Font ?? context.Grid.Font;
            ElementText.ForeColor = ForeColor;
            ElementText.Alignment = TextAlignment;
        }

        /// <summary>
        /// A rectangle of the given size placed in area at the alignment.
        /// </summary>
        protected static Rectangle Align(Size size, Rectangle area, ContentAlignment alignment)
        {
            int column = (int)alignment % 3, row = (int)alignment / 3;
            return new Rectangle(area.X + (area.Width - size.Width) * column / 2, area.Y + (area.Height - size.Height) * row / 2, size.Width, size.Height);
        }

        /// <summary>
        /// What is left of area for the text beside something placed at the alignment.
        /// </summary>
        protected static Rectangle Beside(Rectangle area, Rectangle placed, ContentAlignment alignment)
        {
            switch ((int)alignment % 3)
            {
                case 0:
                    return Rectangle.FromLTRB(placed.Right + 2, area.Top, area.Right, area.Bottom);
                case 2:
                    return Rectangle.FromLTRB(area.Left, area.Top, placed.Left - 2, area.Bottom);
                default:
                    return area;
            }
        }
    }

    /// <summary>
    /// Draws a check box (greyed when the cell may not edit) with the cell's caption beside it.
    /// </summary>
    public class CheckBox : Cell
    {
        private const int BoxSize = 13;

        public CheckBox()
        {
            CheckBoxAlignment = ContentAlignment.MiddleCenter;
        }

        public ContentAlignment CheckBoxAlignment { get; set; }

        public override Size Measure(CellContext context, Size maxSize)
        {
            Size size = base.Measure(context, maxSize);
            return new Size(size.Width + BoxSize + 2, Math.Max(size.Height, BoxSize + Padding.Vertical + 1));
        }

        protected override void OnDrawContent(CellContext context, GraphicsCache graphics, Rectangle area)
        {
            Rectangle box = Align(new Size(BoxSize, BoxSize), area, CheckBoxAlignment);
            ButtonState state = context.Value is bool && (bool)context.Value ? ButtonState.Checked : ButtonState.Normal;
            if (context.Cell.Editor != null && !context.Cell.Editor.EnableEdit)
                state |= ButtonState.Inactive;
            ControlPaint.DrawCheckBox(graphics.Graphics, box, state | ButtonState.Flat);
            base.OnDrawContent(context, graphics, Beside(area, box, CheckBoxAlignment));
        }
    }

    /// <summary>
    /// Draws a push button face under the cell's text.
    /// </summary>
    public class Button : Cell
    {
        protected override void OnDrawBackground(CellContext context, GraphicsCache graphics, Rectangle area)
        {
            base.OnDrawBackground(context, graphics, area);
            ControlPaint.DrawButton(graphics.Graphics, Rectangle.Inflate(area, -1, -1), ButtonState.Normal);
        }
    }

    /// <summary>
    /// Draws a raised header with an arrow when the rows are sorted by its column.
    /// </summary>
    public class ColumnHeader : Cell
    {
        public ColumnHeader()
        {
            BackColor = SystemColors.Control;
            ForeColor = SystemColors.ControlText;
            Border = null;
        }

        protected override void OnDrawBackground(CellContext context, GraphicsCache graphics, Rectangle area)
        {
            base.OnDrawBackground(context, graphics, area);
            ControlPaint.DrawBorder3D(graphics.Graphics, area, Border3DStyle.RaisedInner);
        }

        protected override void OnDrawContent(CellContext context, GraphicsCache graphics, Rectangle area)
        {
            Cells.ColumnHeader header = context.Cell as Cells.ColumnHeader;
            if (header != null && header.SortedAscending.HasValue && area.Width > 16)
            {
                int x = area.Right - 8, y = area.Top + area.Height / 2;
                Point[] arrow = header.SortedAscending.Value
                    ? new[] { new Point(x - 4, y + 2), new Point(x + 4, y + 2), new Point(x, y - 2) }
                    : new[] { new Point(x - 4, y - 2), new Point(x + 4, y - 2), new Point(x, y + 2) };
                graphics.Graphics.FillPolygon(graphics.BrushsCache.GetBrush(SystemColors.ControlDark), arrow);
                area.Width -= 14;
            }
            base.OnDrawContent(context, graphics, area);
        }
    }
}
