// Stand-in for Aga.Controls' ColorScheme (outside library that no registry serves): the colours and
// brushes that the TreeViewAdv stand-in paints with.
using System.Drawing;

namespace Aga.Controls
{
    /// <summary>
    /// The colours a <see cref="Tree.TreeViewAdv"/> paints with. Each colour starts as the system colour of
    /// the same name. The tree paints its text with WindowText, a selected row with HighlightBrush while it
    /// has the focus and with InactiveBorderBrush otherwise.
    /// </summary>
    public class ColorScheme
    {
        private Brush _highlightBrush;
        private Brush _inactiveBorderBrush;

        public Color ActiveBorder { get; set; } = SystemColors.ActiveBorder;
        public Color ActiveCaption { get; set; } = SystemColors.ActiveCaption;
        public Color ActiveCaptionText { get; set; } = SystemColors.ActiveCaptionText;
        public Color AppWorkspace { get; set; } = SystemColors.AppWorkspace;
        public Color ButtonFace { get; set; } = SystemColors.ButtonFace;
        public Color ButtonHighlight { get; set; } = SystemColors.ButtonHighlight;
        public Color ButtonShadow { get; set; } = SystemColors.ButtonShadow;
        public Color Control { get; set; } = SystemColors.Control;
        public Color ControlDark { get; set; } = SystemColors.ControlDark;
        public Color ControlDarkDark { get; set; } = SystemColors.ControlDarkDark;
        public Color ControlLight { get; set; } = SystemColors.ControlLight;
        public Color ControlLightLight { get; set; } = SystemColors.ControlLightLight;
        public Color ControlText { get; set; } = SystemColors.ControlText;
        public Color Desktop { get; set; } = SystemColors.Desktop;
        public Color GradientActiveCaption { get; set; } = SystemColors.GradientActiveCaption;
        public Color GradientInactiveCaption { get; set; } = SystemColors.GradientInactiveCaption;
        public Color GrayText { get; set; } = SystemColors.GrayText;
        public Color Highlight { get; set; } = SystemColors.Highlight;
        public Color HighlightText { get; set; } = SystemColors.HighlightText;
        public Color HotTrack { get; set; } = SystemColors.HotTrack;
        public Color InactiveBorder { get; set; } = SystemColors.InactiveBorder;
        public Color InactiveCaption { get; set; } = SystemColors.InactiveCaption;
        public Color InactiveCaptionText { get; set; } = SystemColors.InactiveCaptionText;
        public Color Info { get; set; } = SystemColors.Info;
        public Color InfoText { get; set; } = SystemColors.InfoText;
        public Color Menu { get; set; } = SystemColors.Menu;
        public Color MenuBar { get; set; } = SystemColors.MenuBar;
        public Color MenuHighlight { get; set; } = SystemColors.MenuHighlight;
        public Color MenuText { get; set; } = SystemColors.MenuText;
        public Color ScrollBar { get; set; } = SystemColors.ScrollBar;
        public Color Window { get; set; } = SystemColors.Window;
        public Color WindowFrame { get; set; } = SystemColors.WindowFrame;
        public Color WindowText { get; set; } = SystemColors.WindowText;

        /// <summary>
        /// Fills the selected row while the tree has the focus; a brush of Highlight unless set.
        /// </summary>
        public Brush HighlightBrush
        {
            get { return _highlightBrush ?? (_highlightBrush = new SolidBrush(Highlight)); }
            set { _highlightBrush = value; }
        }

        /// <summary>
        /// Fills the selected row while the tree does not have the focus; a brush of InactiveBorder unless
        /// set.
        /// </summary>
        public Brush InactiveBorderBrush
        {
            get { return _inactiveBorderBrush ?? (_inactiveBorderBrush = new SolidBrush(InactiveBorder)); }
            set { _inactiveBorderBrush = value; }
        }
    }
}
