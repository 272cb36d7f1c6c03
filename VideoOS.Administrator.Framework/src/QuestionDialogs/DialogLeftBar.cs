/*
 * Draws a vertical banner for question dialogs: a column of top, center and bottom images, plus a
 * title label in a padding panel with one dark and one white panel. SetGraphics assigns the images
 * and then runs the same layout routine that the picture panel's Resize event calls, so the top
 * and bottom images stay at the ends while the center piece stretches between them.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace VideoOS.Administrator.Framework.QuestionDialogs
{
	public class DialogLeftBar : UserControl
	{
        private IContainer components;
        private Panel picturePanel;
        private PictureBox picTopImage;
        private Panel pnlDockPadding;
        private Panel pnl3dDark;
        private Panel pnl3dBright;
        private Label lblTitle;
        private PictureBox picBottomImage;
        private PictureBox picCenterImage;

        public DialogLeftBar()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        public void SetGraphics(Image Top, Image Center, Image Bottom)
        {
            picTopImage.Image = Top;
            picBottomImage.Image = Bottom;
            picCenterImage.BackgroundImage = Center;

            // Runs the layout now, because assigning images raises no Resize on the panel; the
            // null arguments are never read.
            picturePanel_Resize(null, null);
        }

        private void picturePanel_Resize(object sender, EventArgs e)
        {
            // Layout waits until all three images are set, as each image's size is read below.
            if (picTopImage.Image != null && picBottomImage.Image != null && picCenterImage.BackgroundImage != null)
            {
                this.picTopImage.Bounds = new Rectangle(0, 0, picTopImage.Image.Width, picTopImage.Image.Height);
                // The bottom image sits on the panel's lower edge: a panel 300 high and an image
                // 40 high give y 260.
                this.picBottomImage.Bounds = new Rectangle(0, picturePanel.Height - picBottomImage.Image.Height, picBottomImage.Image.Width, picBottomImage.Image.Height);

                // The center fills the full width and the gap between the others: with a top image
                // 50 high that is y 50 and height 210.
                this.picCenterImage.Bounds = new Rectangle(0, this.picTopImage.Bottom,
                    picturePanel.Width, this.picBottomImage.Top - this.picTopImage.Bottom);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DialogLeftBar));
            this.picturePanel = new System.Windows.Forms.Panel();
            this.picTopImage = new System.Windows.Forms.PictureBox();
            this.pnlDockPadding = new System.Windows.Forms.Panel();
            this.pnl3dDark = new System.Windows.Forms.Panel();
            this.pnl3dBright = new System.Windows.Forms.Panel();
            this.lblTitle = new System.Windows.Forms.Label();
            this.picCenterImage = new System.Windows.Forms.PictureBox();
            this.picBottomImage = new System.Windows.Forms.PictureBox();
            this.picturePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picTopImage)).BeginInit();
            this.pnlDockPadding.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picCenterImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBottomImage)).BeginInit();
            this.SuspendLayout();
            // 
            // picturePanel
            // 
            this.picturePanel.Controls.Add(this.picBottomImage);
            this.picturePanel.Controls.Add(this.picCenterImage);
            this.picturePanel.Controls.Add(this.picTopImage);
            resources.ApplyResources(this.picturePanel, "picturePanel");
            this.picturePanel.Name = "picturePanel";
            this.picturePanel.Resize += new System.EventHandler(this.picturePanel_Resize);
            // 
            // picTopImage
            // 
            resources.ApplyResources(this.picTopImage, "picTopImage");
            this.picTopImage.InitialImage = null;
            this.picTopImage.Name = "picTopImage";
            this.picTopImage.TabStop = false;
            // 
            // pnlDockPadding
            // 
            this.pnlDockPadding.Controls.Add(this.pnl3dDark);
            this.pnlDockPadding.Controls.Add(this.pnl3dBright);
            this.pnlDockPadding.Controls.Add(this.lblTitle);
            resources.ApplyResources(this.pnlDockPadding, "pnlDockPadding");
            this.pnlDockPadding.Name = "pnlDockPadding";
            // 
            // pnl3dDark
            // 
            this.pnl3dDark.BackColor = System.Drawing.SystemColors.ControlDark;
            resources.ApplyResources(this.pnl3dDark, "pnl3dDark");
            this.pnl3dDark.Name = "pnl3dDark";
            // 
            // pnl3dBright
            // 
            this.pnl3dBright.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.pnl3dBright, "pnl3dBright");
            this.pnl3dBright.Name = "pnl3dBright";
            // 
            // lblTitle
            // 
            resources.ApplyResources(this.lblTitle, "lblTitle");
            this.lblTitle.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblTitle.Name = "lblTitle";
            // 
            // picCenterImage
            // 
            resources.ApplyResources(this.picCenterImage, "picCenterImage");
            this.picCenterImage.InitialImage = null;
            this.picCenterImage.Name = "picCenterImage";
            this.picCenterImage.TabStop = false;
            // 
            // picBottomImage
            // 
            resources.ApplyResources(this.picBottomImage, "picBottomImage");
            this.picBottomImage.InitialImage = null;
            this.picBottomImage.Name = "picBottomImage";
            this.picBottomImage.TabStop = false;
            // 
            // WizardLeftBanner
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.pnlDockPadding);
            this.Controls.Add(this.picturePanel);
            this.Name = "WizardLeftBanner";
            resources.ApplyResources(this, "$this");
            this.picturePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picTopImage)).EndInit();
            this.pnlDockPadding.ResumeLayout(false);
            this.pnlDockPadding.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picCenterImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBottomImage)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        [Category("Appearance")]
        public string PageTitle
        {
            get { return lblTitle.Text; }
            set { lblTitle.Text = value; }
        }

        [Category("Appearance")]
        public System.Drawing.Image Image
        {
            // Only the top picture is exposed here; the center and bottom images are set through
            // SetGraphics.
            get { return picTopImage.Image; }
            set { picTopImage.Image = value; }
        }
	}
}
