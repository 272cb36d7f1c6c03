// Stand-in for the DevAge drawing and control types that SourceGrid comes with (outside library that no
// registry serves): alignments, the drawing caches, the text element that cell views draw with, the cell
// border, and the editor controls that know their editor.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace DevAge.Drawing
{
    /// <summary>
    /// Where a cell's text, image or check box sits in the cell.
    /// </summary>
    public enum ContentAlignment
    {
        TopLeft, TopCenter, TopRight,
        MiddleLeft, MiddleCenter, MiddleRight,
        BottomLeft, BottomCenter, BottomRight
    }

    /// <summary>
    /// The graphics a view draws on, with the brushes it has used.
    /// </summary>
    public class GraphicsCache : IDisposable
    {
        public GraphicsCache(Graphics graphics)
        {
            Graphics = graphics;
            BrushsCache = new BrushsCache();
        }

        public Graphics Graphics { get; private set; }

        public BrushsCache BrushsCache { get; private set; }

        public void Dispose()
        {
            BrushsCache.Dispose();
        }
    }

    /// <summary>
    /// One solid brush per colour, made on first use.
    /// </summary>
    public class BrushsCache : IDisposable
    {
        private readonly Dictionary<Color, SolidBrush> _brushes = new Dictionary<Color, SolidBrush>();

        public Brush GetBrush(Color color)
        {
            SolidBrush brush;
            if (!_brushes.TryGetValue(color, out brush))
            {
                brush = new SolidBrush(color);
                _brushes.Add(color, brush);
            }
            return brush;
        }

        public void Dispose()
        {
            foreach (SolidBrush brush in _brushes.Values)
                brush.Dispose();
            _brushes.Clear();
        }
    }

    /// <summary>
    /// The graphics that sizes are measured with.
    /// </summary>
    public class MeasureHelper
    {
        public MeasureHelper(Graphics graphics)
        {
            Graphics = graphics;
        }

        public Graphics Graphics { get; private set; }

        /// <summary>
        /// Maps an alignment to the string format's horizontal and vertical alignment.
        /// </summary>
        internal static void Apply(ContentAlignment alignment, StringFormat format)
        {
            int a = (int)alignment;
            format.Alignment = a % 3 == 0 ? StringAlignment.Near : a % 3 == 1 ? StringAlignment.Center : StringAlignment.Far;
            format.LineAlignment = a / 3 == 0 ? StringAlignment.Near : a / 3 == 1 ? StringAlignment.Center : StringAlignment.Far;
        }
    }
}

namespace DevAge.Drawing.VisualElements
{
    /// <summary>
    /// A text drawn with GDI+ DrawString; cell views draw their text with one of these.
    /// </summary>
    public class TextGDI
    {
        private ContentAlignment _alignment = ContentAlignment.MiddleLeft;

        public TextGDI()
        {
            StringFormat = new StringFormat(StringFormatFlags.NoWrap);
            StringFormat.Trimming = StringTrimming.EllipsisCharacter;
            MeasureHelper.Apply(_alignment, StringFormat);
        }

        public string Value { get; set; }

        public Font Font { get; set; }

        public Color ForeColor { get; set; }

        public StringFormat StringFormat { get; set; }

        public ContentAlignment Alignment
        {
            get { return _alignment; }
            set
            {
                _alignment = value;
                MeasureHelper.Apply(value, StringFormat);
            }
        }

        public void Draw(GraphicsCache graphics, RectangleF area)
        {
            if (!string.IsNullOrEmpty(Value))
                OnDraw(graphics, area);
        }

        /// <summary>
        /// The size the text needs, no wider than maxSize.Width when that is set.
        /// </summary>
        public SizeF Measure(MeasureHelper measure, SizeF maxSize)
        {
            return string.IsNullOrEmpty(Value) ? SizeF.Empty : OnMeasureContent(measure, maxSize);
        }

        protected virtual void OnDraw(GraphicsCache graphics, RectangleF area)
        {
            graphics.Graphics.DrawString(Value, Font, graphics.BrushsCache.GetBrush(ForeColor), area, StringFormat);
        }

        protected virtual SizeF OnMeasureContent(MeasureHelper measure, SizeF maxSize)
        {
            int width = maxSize.Width > 0 ? (int)maxSize.Width : int.MaxValue;
            return measure.Graphics.MeasureString(Value, Font, width, StringFormat);
        }
    }
}

namespace DevAge.Drawing.Borders
{
    /// <summary>
    /// The lines on a cell's right and bottom edges, which together make the grid lines.
    /// </summary>
    public class RectangleBorder
    {
        public RectangleBorder(Color color)
        {
            Color = color;
        }

        public Color Color { get; set; }

        public void Draw(GraphicsCache graphics, Rectangle area)
        {
            using (Pen pen = new Pen(Color))
            {
                graphics.Graphics.DrawLine(pen, area.Right - 1, area.Top, area.Right - 1, area.Bottom - 1);
                graphics.Graphics.DrawLine(pen, area.Left, area.Bottom - 1, area.Right - 1, area.Bottom - 1);
            }
        }
    }
}

namespace DevAge.Windows.Forms
{
    /// <summary>
    /// The text box of a text editor; Validator is the editor that shows it.
    /// </summary>
    public class DevAgeTextBox : System.Windows.Forms.TextBox
    {
        public object Validator { get; set; }
    }

    /// <summary>
    /// The combo box of a combo box editor; Validator is the editor that shows it.
    /// </summary>
    public class DevAgeComboBox : System.Windows.Forms.ComboBox
    {
        public object Validator { get; set; }
    }
}
