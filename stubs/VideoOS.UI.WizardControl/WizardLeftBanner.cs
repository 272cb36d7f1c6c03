// Stand-in for the maker's WizardLeftBanner (VideoOS.UI.WizardControl, outside this program): the picture
// column at the left of a wizard's start page.
using System.Drawing;
using System.Windows.Forms;

namespace VideoOS.UI.WizardControl
{
    /// <summary>
    /// A column of pictures: Image at the top, the bottom picture at the bottom and the centre picture
    /// tiled between them.
    /// </summary>
    public class WizardLeftBanner : Control
    {
        private Image _image;
        private Image _center;
        private Image _bottom;

        public WizardLeftBanner()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw |
                     ControlStyles.UserPaint, true);
        }

        /// <summary>
        /// The top picture.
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

        /// <summary>
        /// Sets the top picture (Image), the tiled centre and the bottom picture.
        /// </summary>
        public void SetLeftImages(Image top, Image center, Image bottom)
        {
            _image = top;
            _center = center;
            _bottom = bottom;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(BackColor);
            int top = 0;
            int bottom = ClientSize.Height;
            if (_image != null)
            {
                g.DrawImage(_image, 0, 0, _image.Width, _image.Height);
                top = _image.Height;
            }
            if (_bottom != null)
            {
                bottom -= _bottom.Height;
                g.DrawImage(_bottom, 0, bottom, _bottom.Width, _bottom.Height);
            }
            if (_center != null && bottom > top)
            {
                using (TextureBrush brush = new TextureBrush(_center))
                {
                    brush.TranslateTransform(0, top);
                    g.FillRectangle(brush, 0, top, ClientSize.Width, bottom - top);
                }
            }
            base.OnPaint(e);
        }
    }
}
