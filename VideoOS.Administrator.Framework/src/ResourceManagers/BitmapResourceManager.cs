/*
 * Loads images and the application icon that are embedded in this assembly under the OEM.Bitmaps
 * resource folder, and hands them out through public properties. Each public property forwards to
 * a protected property. That property loads its one file on first read and keeps it in a private
 * field, so later reads return the same instance. The two static loaders build the resource name
 * and decode the stream, and they can also be called directly with any file name from that folder.
 */
using System.Drawing;
using System.IO;
using System.Reflection;

namespace VideoOS.Administrator.Framework.ResourceManagers
{
    /// <summary>
    /// Bitmap handling for Administrator
    /// </summary>
    public class BitmapResourceManager
    {
        #region Private fields
        /// <summary>
        /// Cached application icon; it stays null until IconApplicationIcon is first read.
        /// </summary>
        private Icon IconApplicationIcon_;

        // UI
        private Image ImageCompanyLogo_;
        /// <summary>
        /// Each image field starts null and is filled once by the protected getter of the same name
        /// without the trailing underscore.
        /// </summary>
        private Image ImageSplashScreen_;
        private Image ImageVerticalCenter_;
        private Image ImageVerticalBottom_;
        private Image ImageVerticalTop_;
        private Image ImageHorizontalCenter_;
        private Image ImageHorizontalRight_;
        private Image ImageHorizontalLeft_;
        private Image ImageDialogFiller_;
        private Image ImageDialogLogo_;
        private Image ImageResetApplicationLayout_;
        private Image ImageSave_;
        private Image ImageSaveRestart_;
        private Image ImageCollapse_;
        private Image ImageRestorePoint_;
        private Image ImageHelp_;
        private Image ImageHelpContent_;
        private Image ImageHelpSearch_;
        private Image ImageExportConfig_;
        private Image ImageImportConfig_;
        private Image ImageRestart_;
        private Image ImageImportDLK_;
        #endregion

        #region Bitmap Loading
        /// <summary>
        /// Loads a Bitmap from the OEM/Bitmaps folder
        /// filename is full resource name in the OEM folder
        /// </summary>
        public static Bitmap LoadBitmapResource(string resourcename)
        {
            // The executing assembly is the one holding this code, so the files must be embedded
            // here and not in the calling assembly.
            Assembly assembly = Assembly.GetExecutingAssembly();
            string assemblyName = assembly.GetName().Name;
            // The manifest name joins the assembly name, the folder and the file with dots, so
            // assembly "A" and "Save_icon.png" give "A.OEM.Bitmaps.Save_icon.png". The lookup is
            // case-sensitive.
            Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(assemblyName + ".OEM.Bitmaps." + resourcename);
            // If no resource has that name, the stream is null and the constructor throws instead
            // of returning null. The stream is left open because a Bitmap built from a stream
            // needs that stream for as long as the Bitmap lives.
            Bitmap bitmap = new Bitmap(stream);
            return bitmap;
        }

        /// <summary>
        /// Loads an Icon from the OEM/Bitmaps folder
        /// filename is full resource name in the OEM folder
        /// </summary>
        public static Icon LoadIconResource(string resourcename)
        {
            // Uses the same resource name rule as LoadBitmapResource, so icon files sit in the
            // same embedded folder.
            Assembly assembly = Assembly.GetExecutingAssembly();
            string assemblyName = assembly.GetName().Name;
            Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(assemblyName + ".OEM.Bitmaps." + resourcename);
            // An unknown name leaves the stream null, and the Icon constructor then fails with an
            // exception.
            Icon icon = new Icon(stream);
            return icon;
        }
        #endregion

        #region Getters for fields containing images
        /// <summary>
        /// Loads the application icon from the OEM/Bitmaps folder
        /// </summary>
        protected Icon IconApplicationIcon
        {
            get
            {
                // On the first read the icon is loaded, and later reads return the cached one. If
                // loading throws, the field stays null and the next read tries again.
                if (IconApplicationIcon_ == null)
                {
                    IconApplicationIcon_ = LoadIconResource("Enterprise_Mgmt_App.ico");
                }
                // Every caller gets this same Icon instance, so it stays owned by this manager and
                // is not for callers to dispose.
                return IconApplicationIcon_;
            }
        }

        protected Image ImageCompanyLogo
        {
            get
            {
                if (ImageCompanyLogo_ == null)
                {
                    // The logo follows the same lazy pattern, and CompanyLogoIcon is the only
                    // public way to reach it.
                    ImageCompanyLogo_ = LoadBitmapResource("milestone-logo-128x128.png");
                }
                return ImageCompanyLogo_;
            }
        }

        protected Image ImageSplashScreen
        {
            get
            {
                if (ImageSplashScreen_ == null)
                {
                    // The splash screen image is decoded only when first requested, not when the
                    // manager is constructed.
                    ImageSplashScreen_ = LoadBitmapResource("splashscreen.png");
                }
                return ImageSplashScreen_;
            }
        }

        protected Image ImageVerticalCenter
        {
            get
            {
                if (ImageVerticalCenter_ == null)
                {
                    // The vertical status pane pieces load separate files for top, center and
                    // bottom, each cached on its own.
                    ImageVerticalCenter_ = LoadBitmapResource("VerticalFiller.png");
                }

                return ImageVerticalCenter_;
            }
        }

        protected Image ImageVerticalBottom
        {
            get
            {
                if (ImageVerticalBottom_ == null)
                {
                    ImageVerticalBottom_ = LoadBitmapResource("VerticalBottom.png");
                }

                return ImageVerticalBottom_;
            }
        }

        protected Image ImageVerticalTop
        {
            get
            {
                if (ImageVerticalTop_ == null)
                {
                    ImageVerticalTop_ = LoadBitmapResource("VerticalTop.png");
                }

                return ImageVerticalTop_;
            }
        }

        protected Image ImageHorizontalCenter
        {
            get
            {
                if (ImageHorizontalCenter_ == null)
                {
                    // The horizontal pieces come from the StatusPaneTop files; center, right and
                    // left each load their own file on first read.
                    ImageHorizontalCenter_ = LoadBitmapResource("StatusPaneTopCenter.png");
                }

                return ImageHorizontalCenter_;
            }
        }

        protected Image ImageHorizontalRight
        {
            get
            {
                if (ImageHorizontalRight_ == null)
                {
                    ImageHorizontalRight_ = LoadBitmapResource("StatusPaneTopRight.png");
                }

                return ImageHorizontalRight_;
            }
        }

        protected Image ImageHorizontalLeft
        {
            get
            {
                if (ImageHorizontalLeft_ == null)
                {
                    ImageHorizontalLeft_ = LoadBitmapResource("StatusPaneTopLeft.png");
                }

                return ImageHorizontalLeft_;
            }
        }

        protected Image ImageDialogFiller
        {
            get
            {
                if (ImageDialogFiller_ == null)
                {
                    // The dialog filler and the dialog logo are cached separately, so reading one
                    // never loads the other.
                    ImageDialogFiller_ = LoadBitmapResource("DialogFiller.png");
                }

                return ImageDialogFiller_;
            }
        }

        protected Image ImageDialogLogo
        {
            get
            {
                if (ImageDialogLogo_ == null)
                {
                    ImageDialogLogo_ = LoadBitmapResource("DialogLogo.png");
                }

                return ImageDialogLogo_;
            }
        }

        protected Image ImageResetApplicationLayout
        {
            get
            {
                if (ImageResetApplicationLayout_ == null)
                {
                    // The button images from here down follow the same rule: the named file is
                    // loaded once and then reused.
                    ImageResetApplicationLayout_ = LoadBitmapResource("ResetApplicationLayout_icon.png");
                }

                return ImageResetApplicationLayout_;
            }
        }

        protected Image ImageSave
        {
            get
            {
                if (ImageSave_ == null)
                {
                    ImageSave_ = LoadBitmapResource("Save_icon.png");
                }

                return ImageSave_;
            }
        }

        protected Image ImageSaveRestart
        {
            get
            {
                if (ImageSaveRestart_ == null)
                {
                    // This getter loads the SaveReload file, so the public SaveAndRestartIcon
                    // shows that image.
                    ImageSaveRestart_ = LoadBitmapResource("SaveReload_icon.png");
                }

                return ImageSaveRestart_;
            }
        }

        protected Image ImageCollapse
        {
            get
            {
                if (ImageCollapse_ == null)
                {
                    ImageCollapse_ = LoadBitmapResource("Collapse_icon.png");
                }

                return ImageCollapse_;
            }
        }

        protected Image ImageRestorePoint
        {
            get
            {
                if (ImageRestorePoint_ == null)
                {
                    ImageRestorePoint_ = LoadBitmapResource("RestorePoint_icon.png");
                }

                return ImageRestorePoint_;
            }
        }

        protected Image ImageHelp
        {
            get
            {
                if (ImageHelp_ == null)
                {
                    ImageHelp_ = LoadBitmapResource("Help_icon.png");
                }

                return ImageHelp_;
            }
        }

        protected Image ImageHelpContent
        {
            get
            {
                if (ImageHelpContent_ == null)
                {
                    // This .ico file goes through the Bitmap loader, so it comes back as an Image
                    // rather than as an Icon.
                    ImageHelpContent_ = LoadBitmapResource("Help_content.ico");
                }

                return ImageHelpContent_;
            }
        }

        protected Image ImageHelpSearch
        {
            get
            {
                if (ImageHelpSearch_ == null)
                {
                    // The search .ico is also read as a Bitmap; the application icon is the only
                    // resource loaded through LoadIconResource.
                    ImageHelpSearch_ = LoadBitmapResource("Help_search.ico");
                }

                return ImageHelpSearch_;
            }
        }

        protected Image ImageExportConfig
        {
            get
            {
                if (ImageExportConfig_ == null)
                {
                    ImageExportConfig_ = LoadBitmapResource("ExportConfig_icon.png");
                }

                return ImageExportConfig_;
            }
        }

        protected Image ImageImportConfig
        {
            get
            {
                if (ImageImportConfig_ == null)
                {
                    ImageImportConfig_ = LoadBitmapResource("ImportConfig_icon.png");
                }

                return ImageImportConfig_;
            }
        }

        protected Image ImageRestart
        {
            get
            {
                if (ImageRestart_ == null)
                {
                    ImageRestart_ = LoadBitmapResource("Restart_icon.png");
                }

                return ImageRestart_;
            }
        }

        protected Image ImageImportDLK
        {
            get
            {
                if (ImageImportDLK_ == null)
                {
                    // As with the other images, a resource missing from the assembly makes this
                    // read throw rather than return null.
                    ImageImportDLK_ = LoadBitmapResource("ImportDLK_icon.png");
                }

                return ImageImportDLK_;
            }
        }
        #endregion

        #region Public API
        /// <summary>
        /// The company logo
        /// </summary>
        public Image CompanyLogoIcon
        {
            // The public getters only forward to the protected ones, so the first read of any of
            // them triggers the load of that one file.
            get { return ImageCompanyLogo; }
        }

        /// <summary>
        /// The region splash screen 
        /// </summary>
        public Image SplashScreenIcon
        {
            // The first read pays the cost of decoding the PNG from the embedded stream, and later
            // reads return the cached image.
            get { return ImageSplashScreen; }
        }

        /// <summary>
        /// The region dialog filler
        /// </summary>
        public Image DialogFillerIcon
        {
            get { return ImageDialogFiller; }
        }

        /// <summary>
        /// The region dialog logo 
        /// </summary>
        public Image DialogLogoIcon
        {
            get { return ImageDialogLogo; }
        }

        /// <summary>
        /// Vertical top of the status pane
        /// </summary>
        public Image VerticalTopIcon
        {
            // Each status pane piece loads on its own, so reading VerticalTopIcon loads neither
            // the center nor the bottom image.
            get { return ImageVerticalTop; }
        }

        /// <summary>
        /// Vertical center of the status pane
        /// </summary>
        public Image VerticalCenterIcon
        {
            get { return ImageVerticalCenter; }
        }

        /// <summary>
        /// Vertical bottom of the status pane
        /// </summary>
        public Image VerticalBottomIcon
        {
            get { return ImageVerticalBottom; }
        }

        /// <summary>
        /// Horizontal left of the status pane
        /// </summary>
        public Image HorizontalLeftIcon
        {
            get { return ImageHorizontalLeft; }
        }

        /// <summary>
        /// Horizontal center of the status pane
        /// </summary>
        public Image HorizontalCenterIcon
        {
            get { return ImageHorizontalCenter; }
        }

        /// <summary>
        /// Horizontal right of the status pane
        /// </summary>
        public Image HorizontalRightIcon
        {
            get { return ImageHorizontalRight; }
        }

        /// <summary>
        /// Image of the save and restart state transfer state button
        /// </summary>
        public Image SaveAndRestartIcon
        {
            get { return ImageSaveRestart; }
        }

        /// <summary>
        /// Image of the expand/collapse state transfer state button
        /// </summary>
        public Image CollapseIcon
        {
            // The collapse, restore point, save and restart buttons each map to a file named after
            // them with the _icon.png suffix.
            get { return ImageCollapse; }
        }

        /// <summary>
        /// Image of the restore state transfer state button
        /// </summary>
        public Image RestorePointIcon
        {
            get { return ImageRestorePoint; }
        }

        /// <summary>
        /// Image of the save state transfer state button
        /// </summary>
        public Image SaveIcon
        {
            get { return ImageSave; }
        }

        /// <summary>
        /// Image of the restart state transfer state button
        /// </summary>
        public Image RestartIcon
        {
            get { return ImageRestart; }
        }

        /// <summary>
        /// Image of the help state transfer state button
        /// </summary>
        public Image HelpIcon
        {
            get { return ImageHelp; }
        }

        /// <summary>
        /// Image of the help content state transfer state button
        /// </summary>
        public Image HelpContent
        {
            // HelpContent and HelpSearch lack the Icon suffix of their neighbours but return
            // cached images the same way.
            get { return ImageHelpContent; }
        }

        /// <summary>
        /// Image of the help search state transfer state button
        /// </summary>
        public Image HelpSearch
        {
            get { return ImageHelpSearch; }
        }

        /// <summary>
        /// Image of the import DLK state transfer state button
        /// </summary>
        public Image ImportDLKIcon
        {
            get { return ImageImportDLK; }
        }

        /// <summary>
        /// Image of the import file second state transfer state button
        /// </summary>
        public Image ImportConfigIcon
        {
            // ImportConfigIcon and ExportConfigIcon load ImportConfig_icon.png and
            // ExportConfig_icon.png on their first read.
            get { return ImageImportConfig; }
        }

        /// <summary>
        /// Image of the export file state transfer state button
        /// </summary>
        public Image ExportConfigIcon
        {
            get { return ImageExportConfig; }
        }

        /// <summary>
        /// Image of the reset application state transfer state button
        /// </summary>
        public Image ResetApplicationLayoutIcon
        {
            get { return ImageResetApplicationLayout; }
        }

        /// <summary>
        /// The application icon
        /// </summary>
        public Icon ApplicationIcon
        {
            // Returns an Icon, not an Image, which is loaded through LoadIconResource and cached
            // like the images.
            get { return IconApplicationIcon; }
        }

        #endregion

    }
}
