/*
 * Draws a horizontal dialog header from three images: the left and right ones at natural size on
 * the edges, and a center background stretched between them. SetGraphics stores the images, sets
 * the bar's height to the left image's height and lays them out through the same routine the
 * control's Resize event calls.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace VideoOS.Administrator.Framework.QuestionDialogs
{
	public class DialogTopBar : UserControl
	{
        private System.Windows.Forms.PictureBox HeaderCenterIcon;
        private System.Windows.Forms.PictureBox HeaderRightIcon;
        private System.Windows.Forms.PictureBox HeaderLeftIcon;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public DialogTopBar()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

        }

        private void DialogTopBar_Resize(object sender, System.EventArgs e)
        {
            // All three images must be set before this runs, since each image's size is read with
            // no null check.
            HeaderLeftIcon.Bounds = new Rectangle (0, 0, HeaderLeftIcon.Image.Width, HeaderLeftIcon.Image.Height);
            // The right image sits on the right edge: a width of 500 and an image 80 wide give x
            // 420.
            HeaderRightIcon.Bounds = new Rectangle (this.Width - HeaderRightIcon.Image.Width, 0,
                HeaderRightIcon.Image.Width, HeaderRightIcon.Image.Height);
            // The center spans the gap with its own image's height: a left image 120 wide then
            // gives x 120 and width 300.
            HeaderCenterIcon.Bounds = new Rectangle(HeaderLeftIcon.Right, 0, HeaderRightIcon.Left - HeaderLeftIcon.Right, HeaderCenterIcon.BackgroundImage.Height);
        }

        internal void SetGraphics(Image Left, Image Center, Image Right)
        {
            HeaderLeftIcon.Image = Left;
            HeaderCenterIcon.BackgroundImage = Center;
            HeaderRightIcon.Image = Right;

            // The bar height follows the left image, so Left must not be null. The images are
            // positioned also when the Height is unchanged and raises no Resize.
            this.Height = HeaderLeftIcon.Image.Height;
            DialogTopBar_Resize(this, EventArgs.Empty);
            // Update repaints the invalidated area at once instead of waiting for the next paint
            // message.
            this.Update();
        }
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DialogTopBar));
            this.HeaderCenterIcon = new System.Windows.Forms.PictureBox();
            this.HeaderRightIcon = new System.Windows.Forms.PictureBox();
            this.HeaderLeftIcon = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.HeaderCenterIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.HeaderRightIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.HeaderLeftIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // HeaderCenterIcon
            // 
            this.HeaderCenterIcon.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.HeaderCenterIcon, "HeaderCenterIcon");
            this.HeaderCenterIcon.Name = "HeaderCenterIcon";
            this.HeaderCenterIcon.TabStop = false;
            // 
            // HeaderRightIcon
            // 
            resources.ApplyResources(this.HeaderRightIcon, "HeaderRightIcon");
            this.HeaderRightIcon.Name = "HeaderRightIcon";
            this.HeaderRightIcon.TabStop = false;
            // 
            // HeaderLeftIcon
            // 
            this.HeaderLeftIcon.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.HeaderLeftIcon, "HeaderLeftIcon");
            this.HeaderLeftIcon.Name = "HeaderLeftIcon";
            this.HeaderLeftIcon.TabStop = false;
            // 
            // DialogTopBar
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.HeaderCenterIcon);
            this.Controls.Add(this.HeaderRightIcon);
            this.Controls.Add(this.HeaderLeftIcon);
            this.Name = "DialogTopBar";
            resources.ApplyResources(this, "$this");
            this.Resize += new System.EventHandler(this.DialogTopBar_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.HeaderCenterIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.HeaderRightIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.HeaderLeftIcon)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
