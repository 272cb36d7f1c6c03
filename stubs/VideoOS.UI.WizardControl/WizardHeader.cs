// Stand-in for the maker's WizardHeader (VideoOS.UI.WizardControl, outside this program): the picture
// strip at the top of a wizard page.
using System.Drawing;
using System.Windows.Forms;

namespace VideoOS.UI.WizardControl
{
    /// <summary>
    /// A strip of pictures: Image at the left, the centre picture tiled after it and the right picture at
    /// the right edge, with a line below; Title over it when TitleVisible.
    /// </summary>
    public class WizardHeader : Control
    {
        private Image _image;
        private Image _center;
        private Image _right;
        private string _title = "";
        private bool _titleVisible = true;

        public WizardHeader()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw |
                     ControlStyles.UserPaint, true);
            BackColor = Color.White;
        }

        /// <summary>
        /// The left picture.
        /// </summary>
        public Image Image
        {
            get { return _image; }
            set
            {
                _image = value;
                Invalidate();
            }
        }

        public string Title
        {
            get { return _title; }
            set
            {
                _title = value ?? "";
                Invalidate();
            }
        }

        public bool TitleVisible
        {
            get { return _titleVisible; }
            set
            {
                _titleVisible = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Sets the left picture (Image), the tiled centre and the right picture.
        /// </summary>
        public void SetImages(Image left, Image center, Image right)
        {
            _image = left;
            _center = center;
            _right = right;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(BackColor);
            int left = 0;
            int right = ClientSize.Width;
            if (_image != null)
            {
                g.DrawImage(_image, 0, 0, _image.Width, _image.Height);
                left = _image.Width;
            }
            if (_right != null)
            {
                right -= _right.Width;
                g.DrawImage(_right, right, 0, _right.Width, _right.Height);
            }
            if (_center != null && right > left)
            {
                using (TextureBrush brush = new TextureBrush(_center))
                {
                    brush.TranslateTransform(left, 0);
                    g.FillRectangle(brush, left, 0, right - left, _center.Height);
                }
            }
            if (_titleVisible && _title.Length > 0)
            {
                using (Font font = new Font(Font, FontStyle.Bold))
                    TextRenderer.DrawText(g, _title, font, new Point(10, 10), ForeColor);
            }
            using (Pen pen = new Pen(SystemColors.ControlDark))
                g.DrawLine(pen, 0, ClientSize.Height - 1, ClientSize.Width, ClientSize.Height - 1);
            base.OnPaint(e);
        }
    }
}
