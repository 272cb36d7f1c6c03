/*
 * Draws text rotated by a set angle and reports its rotated bounding box, so the grid can lay it
 * out. OnDraw and OnMeasureContent both read Angle, so a change to it affects drawing and
 * measuring alike.
 */
using System;
using System.Drawing;
using DevAge.Drawing;
using DevAge.Drawing.VisualElements;
using System.Drawing.Drawing2D;
using DevAge.Drawing.Borders;

namespace VideoOS.Common.Controls.GridView
{
    /// <summary>
    /// A text that is drawn rotated by n Degrees
    /// </summary>
    public class RotatedText : TextGDI
    {
        /// <summary>
        /// Angle in degrees, as RotateTransform takes it.
        /// </summary>
        public float Angle;

        public RotatedText(float angle)
        {
            Angle = angle;
        }

        protected override void OnDraw(GraphicsCache graphics, RectangleF area)
        {
            // The state is saved so the transform and rendering hint can be undone after drawing.
            GraphicsState oldState = graphics.Graphics.Save();

            try 
            {
                graphics.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
                // The origin moves to the area's bottom-left corner, 10 units in, and the text is
                // drawn around that point.
                graphics.Graphics.TranslateTransform(area.X + 10, area.Y + area.Height);
                graphics.Graphics.RotateTransform(Angle);
                StringFormat.Alignment = StringAlignment.Near;
                StringFormat.LineAlignment = StringAlignment.Far;
                graphics.Graphics.DrawString(Value,  Font, graphics.BrushsCache.GetBrush(ForeColor), 0, 0, StringFormat);
            }
            finally
            {
                // Restoring in finally keeps later drawing unrotated, even if DrawString throws.
                graphics.Graphics.Restore(oldState);
            }

            
        }

        protected override SizeF OnMeasureContent(MeasureHelper measure, SizeF maxSize)
        {
            SizeF preSize = base.OnMeasureContent(measure, maxSize);
            // The rotated text's bounding box: at 90 degrees, for example, the factors are 1 and 0, so
            // the width and height trade places.
            float AngleRadians = Angle * System.Convert.ToSingle(Math.PI) / 180;
            float sin = System.Convert.ToSingle(Math.Sin(AngleRadians));
            float cos = System.Convert.ToSingle(Math.Cos(AngleRadians));

            // At 45 degrees, a 100 by 20 text gives about 84.9 by 84.9.
            float height =
                Math.Abs(preSize.Width * sin);
            float width =
                Math.Abs(preSize.Width * cos);
            height += Math.Abs(preSize.Height * cos);
            width += Math.Abs(preSize.Height * sin);
            return new SizeF(width, height);
        }
    }
}
