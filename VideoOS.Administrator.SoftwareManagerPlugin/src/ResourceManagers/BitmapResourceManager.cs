/*
 * Loads bitmaps embedded in this assembly and hands them out as cached images. The static
 * LoadBitmapResource builds the full manifest resource name from the assembly's name plus a fixed
 * ".OEM.Bitmaps." prefix and decodes the stream into a Bitmap. Each protected property loads its
 * image on first read and keeps it in a private field, so later reads return the same Image. The
 * public ...Image properties only forward to those protected properties, so whichever is read
 * first triggers the load.
 */
using System.Drawing;
using System.IO;
using System.Reflection;

namespace VideoOS.Administrator.SoftwareManagerPlugin.ResourceManagers
{
    /// <summary>
    /// Caching is per instance, because the backing fields are instance fields while the loader is
    /// static; two instances each load their own copies.
    /// </summary>
    public class BitmapResourceManager
    {
        #region public methods
        /// <summary>
        /// Load the named resource from within this assembly and return it as a Bitmap
        /// </summary>
        /// <param name="resourcename"></param>
        /// <returns></returns>
        public static Bitmap LoadBitmapResource(string resourcename)
        {
            // The embedded resource name is prefixed with the executing assembly's simple name, so
            // that name is read first.
            Assembly execAssembly = Assembly.GetExecutingAssembly();
            string baseName = execAssembly.GetName().Name;
            // For example, an assembly named "X" and the argument "Refresh 16 n p.png" give
            // "X.OEM.Bitmaps.Refresh 16 n p.png"; the name must match exactly, including its
            // spaces.
            string finalName = baseName + ".OEM.Bitmaps." + resourcename;
            // GetManifestResourceStream returns null when no resource has that name, and the
            // Bitmap constructor then throws, so a misspelled file name fails on first access, not
            // at startup.
            Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(finalName);
            return new Bitmap(stream);
        }
        #endregion

        #region Private variables
        /// <summary>
        /// Backing fields for the lazy properties below; each stays null until its property is
        /// first read.
        /// </summary>
        private Image ImageOfServer_;
        private Image SoftwareLib_;
        private Image XPServer_;
        private Image Refresh_;
        private Image RemoveServer_;
        private Image EditServer_;
        private Image RemoteDesktop_;
        private Image Succeeded_;
        private Image Failed_;
        private Image TaskRunning_;
        #endregion

        /// <summary>
        /// Lazy load: the null check means the resource is read and decoded only on the first get,
        /// and every later get returns the cached Image.
        /// </summary>
        protected Image ImageOfServer
        {
            get
            {
                if (ImageOfServer_ == null)
                {
                    ImageOfServer_ = BitmapResourceManager.LoadBitmapResource("Server 16 n p.png");
                }
                return ImageOfServer_;
            }
        }
        protected Image SoftwareLib
        {
            get
            {
                if (SoftwareLib_ == null)
                {
                    SoftwareLib_ = BitmapResourceManager.LoadBitmapResource("Log_icon.bmp");
                }
                return SoftwareLib_;
            }
        }
        protected Image XPServer
        {
            get
            {
                if (XPServer_ == null)
                {
                    XPServer_ = BitmapResourceManager.LoadBitmapResource("AddServer - Running 16 n p.png");
                }
                return XPServer_;
            }
        }
        protected Image Refresh
        {
            get
            {
                if (Refresh_ == null)
                {
                    Refresh_ = BitmapResourceManager.LoadBitmapResource("Refresh 16 n p.png");
                }
                return Refresh_;
            }
        }
        protected Image RemoveServer
        {
            get
            {
                if (RemoveServer_ == null)
                {
                    RemoveServer_ = BitmapResourceManager.LoadBitmapResource("Remove Row 16 h p.png");
                }
                return RemoveServer_;
            }
        }
        protected Image EditServer
        {
            get
            {
                if (EditServer_ == null)
                {
                    EditServer_ = BitmapResourceManager.LoadBitmapResource("Edit 16 h p8.png");
                }
                return EditServer_;
            }
        }
        protected Image RemoteDesktop
        {
            get
            {
                if (RemoteDesktop_ == null)
                {
                    RemoteDesktop_ = BitmapResourceManager.LoadBitmapResource("Internet Browser.png");
                }
                return RemoteDesktop_;
            }
        }

        /// <summary>
        /// The property name is spelled Succeded while its field is Succeeded_; callers must use
        /// this spelling, as SuccededImage does.
        /// </summary>
        protected Image Succeded
        {
            get
            {
                if (Succeeded_ == null)
                {
                    Succeeded_ = BitmapResourceManager.LoadBitmapResource("Success_icon.png");
                }
                return Succeeded_;
            }
        }

        protected Image Failed
        {
            get
            {
                if (Failed_ == null)
                {
                    Failed_ = BitmapResourceManager.LoadBitmapResource("Error_icon.png");
                }
                return Failed_;
            }
        }

        protected Image TaskRunning
        {
            get
            {
                if (TaskRunning_ == null)
                {
                    TaskRunning_ = BitmapResourceManager.LoadBitmapResource("TaskRunning.png");
                }
                return TaskRunning_;
            }
        }

        /// <summary>
        /// Public accessors add nothing beyond forwarding to the protected lazy properties, so the
        /// first read of any of them performs the resource load.
        /// </summary>
        public Image ServerImage
        {
            get
            {
                return ImageOfServer;
            }
        }

        public Image SoftwareLibImage
        {
            get
            {
                return SoftwareLib;
            }
        }
        public Image XPServerImage
        {
            get
            {
                return XPServer;
            }
        }
        public Image RefreshImage
        {
            get
            {
                return Refresh;
            }
        }
        public Image RemoveServerImage
        {
            get
            {
                return RemoveServer;
            }
        }
        public Image EditServerImage
        {
            get
            {
                return EditServer;
            }
        }
        public Image RemoteDesktopImage
        {
            get
            {
                return RemoteDesktop;
            }
        }

        public Image SuccededImage
        {
            get
            {
                return Succeded;
            }
        }

        public Image FailedImage
        {
            get
            {
                return Failed;
            }
        }

        public Image TaskRunningImage
        {
            get
            {
                return TaskRunning;
            }
        }
    }
}
