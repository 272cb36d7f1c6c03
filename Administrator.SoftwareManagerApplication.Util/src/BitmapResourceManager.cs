/*
 * Loads PNG images embedded in the executing assembly and keeps each one after its first load. The
 * static LoadBitmapResource builds the manifest resource name, and each property calls it once to
 * fill its own backing field. Later reads return that same Image object. The cache belongs to each
 * instance, so two managers load and hold separate copies.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.IO;
using System.IO.Ports;
using System.Windows.Forms;

namespace Administrator.SoftwareManagerApplication.Util
{
    public class BitmapResourceManager
    {
        private Image ImageBasicUser_;
        private Image IconSuccess_;
        private Image IconUnknown_;
        private Image IconError_;
        private Image IconWarning_;

        /// <summary>
        /// Builds the name from the assembly's simple name, for example "App" and "Error_icon.png"
        /// give "App.OEM.Bitmaps.Error_icon.png". A name with no matching resource yields a null
        /// stream, which the Bitmap constructor rejects with an exception.
        /// </summary>
        public static Bitmap LoadBitmapResource(string resourcename)
        {
            Assembly thisExe = System.Reflection.Assembly.GetExecutingAssembly();
            String baseName = thisExe.GetName().Name;

	        System.IO.Stream file = thisExe.GetManifestResourceStream(baseName + ".OEM.Bitmaps." + resourcename);

            return new Bitmap(file);
        }

        #region Precompiled bitmap resource images

        public Image ImageBasicUser
        {
            get 
            {
                // The field stays null if loading throws, so the next read tries again instead of
                // returning a broken image.
                if (ImageBasicUser_ == null)
                {
                    ImageBasicUser_ = LoadBitmapResource("UserBasic_icon.png");
                }
                return ImageBasicUser_; 
            }
        }

        public Image IconSuccess
        {
            get
            {
                if (IconSuccess_ == null)
                {
                    IconSuccess_ = LoadBitmapResource("Success_icon.png");
                }
                return IconSuccess_;
            }
        }

        public Image IconUnknown
        {
            get
            {
                if (IconUnknown_ == null)
                {
                    IconUnknown_ = LoadBitmapResource("Unknown_icon.png");
                }
                return IconUnknown_;
            }
        }

        public Image IconError
        {
            get
            {
                if (IconError_ == null)
                {
                    IconError_ = LoadBitmapResource("Error_icon.png");
                }
                return IconError_;
            }
        }

        public Image IconWarning
        {
            get
            {
                if (IconWarning_ == null)
                {
                    IconWarning_ = LoadBitmapResource("Warning_icon.png");
                }
                return IconWarning_;
            }
        }
        #endregion
    }
}
