using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace VideoOS.Administrator.Framework.Forms
{
    /// <summary>
    /// Shows the application's name, version and copyright.
    /// </summary>
    public class AboutBox : Form
    {
        public AboutBox()
        {
            // GetEntryAssembly can return null when called from unmanaged code; the fallback keeps
            // the version line from failing.
            Assembly assembly = Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();

            Text = FrameworkManagers.GetLocalizedString("AboutTitle");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(420, 170);

            PictureBox logo = new PictureBox();
            logo.Image = FrameworkManagers.BitmapResources.CompanyLogoIcon;
            logo.SizeMode = PictureBoxSizeMode.Zoom;
            logo.Bounds = new Rectangle(12, 12, 128, 128);
            Controls.Add(logo);

            Label product = new Label();
            product.Text = ProductInfo.ApplicationName;
            product.Font = new Font(Font, FontStyle.Bold);
            // The text column starts at 152, 12 pixels right of the logo's right edge (12 + 128 =
            // 140).
            product.Bounds = new Rectangle(152, 12, 256, 36);
            Controls.Add(product);

            Label version = new Label();
            version.Text = FrameworkManagers.GetLocalizedString("AboutBoxVersion") + " " + assembly.GetName().Version;
            version.Bounds = new Rectangle(152, 52, 256, 20);
            Controls.Add(version);

            Label copyright = new Label();
            copyright.Text = ProductStrings.Copyright;
            copyright.Bounds = new Rectangle(152, 76, 256, 36);
            Controls.Add(copyright);

            Button ok = new Button();
            ok.Text = ProductInfo.GetResourceString("OkText");
            ok.DialogResult = DialogResult.OK;
            // Ending at 333 + 75 = 408 leaves the same 12-pixel right margin as the logo's left
            // margin.
            ok.Bounds = new Rectangle(333, 135, 75, 23);
            Controls.Add(ok);
            AcceptButton = ok;
            // Using the one button for both makes Enter and Escape each close the dialog with
            // DialogResult.OK.
            CancelButton = ok;
        }
    }
}
