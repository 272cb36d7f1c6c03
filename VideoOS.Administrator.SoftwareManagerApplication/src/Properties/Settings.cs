using System.Configuration;
using System.Drawing;
using System.Windows.Forms;

namespace VideoOS.Administrator.SoftManagerApplication.Properties
{
    /// <summary>
    /// The user's settings of the program: the main window's bounds and state, kept across runs.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// The main window's bounds in the normal state; empty until the window has closed once.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("0, 0, 0, 0")]
        public Rectangle MainFormBounds
        {
            get { return (Rectangle)this["MainFormBounds"]; }
            set { this["MainFormBounds"] = value; }
        }

        /// <summary>
        /// The main window's state; its default value is also the state that a layout reset restores.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("Normal")]
        public FormWindowState MainFormWindowState
        {
            get { return (FormWindowState)this["MainFormWindowState"]; }
            set { this["MainFormWindowState"] = value; }
        }
    }
}
