/*
 * Supplies the wizard's images, each read from a PNG embedded in this assembly. The static loader
 * builds a resource name from three parts: the assembly's short name, the fixed folder prefix
 * ".OEM.Bitmaps." and a file name. It then wraps the resource stream in a Bitmap. Each instance
 * property loads its image on first read and caches it in a private field, so later reads on the
 * same instance return the same object. UserContext is a separate holder that pairs a display name
 * with an image.
 */
using System.IO;
using System.Reflection;
using System.Drawing;
using MouseButtons=System.Windows.Forms.MouseButtons;

namespace VideoOS.Administrator.Wizard.SoftwareManagement
{
    /// <summary>
    /// A user type with its display name and image.
    /// </summary>
    public class UserContext
    {
        public string Name
        {
            get;
            private set;
        }
        public Image Image
        {
            get;
            private set;
        }
        /// <summary>
        /// Both values are stored as given without checks, and no code in the class changes them
        /// afterwards.
        /// </summary>
        public UserContext( string name,
                            Image  image   )
        {
            this.Name  = name;
            this.Image = image;
        }
    }

    public class BitmapResourceManager
    {
        /// <summary>
        /// A null field means "not yet loaded" to its getter. No code here clears a field, so after
        /// the first read it stays set.
        /// </summary>
        private Image ImageDialogFiller_   = null;
        private Image ImageDialogLogo_     = null;

        private Image ImageUserAccess_     = null;
        private Image IconUserAccess_      = null;

        private Image ImageBannerTop_      = null;
        private Image ImageBannerCenter_   = null;
        private Image ImageBannerBottom_   = null;

        private Image ImageBasicUser_      = null;
        private Image ImageWindowsUser_    = null;

        private Image IconSuccess_         = null;
        private Image IconUnknown_         = null;
        private Image IconError_           = null;
        private Image IconWarning_         = null;

        /// <summary>
        /// It is static and keeps no cache, so each direct call reads the resource again and
        /// returns a new Bitmap. Only the instance properties cache their images.
        /// </summary>
        public static System.Drawing.Bitmap LoadBitmapResource( string resourcename )
        {
            // This is the assembly holding this code, so the PNGs must be embedded here and not in
            // the calling assembly.
            Assembly imagesAssembly = Assembly.GetExecutingAssembly( );
            string dllAssemblyName = imagesAssembly.GetName( ).Name;
            // For an assembly named Wizard and the argument "Error_icon.png", the lookup is
            // "Wizard.OEM.Bitmaps.Error_icon.png". The match is case-sensitive, and if no resource
            // has that name the stream is null and the Bitmap constructor throws.
            Stream imageStream = imagesAssembly.GetManifestResourceStream( dllAssemblyName + ".OEM.Bitmaps." + resourcename );
            // The stream is left open because a Bitmap built from a stream needs it for the
            // bitmap's whole lifetime.
            return new System.Drawing.Bitmap( imageStream );
        }

        public System.Drawing.Image ImageDialogFiller
        {
            get
            {
                if( ImageDialogFiller_ == null )
                {
                    ImageDialogFiller_ = LoadBitmapResource( "DialogFiller.png" );
                }
                return ImageDialogFiller_;
            }
        }

        public System.Drawing.Image ImageDialogLogo
        {
            get
            {
                if( ImageDialogLogo_ == null )
                {
                    ImageDialogLogo_ = LoadBitmapResource( "DialogLogo.png" );
                }
                return ImageDialogLogo_;
            }
        }

        public System.Drawing.Image ImageUserAccess
        {
            get
            {
                if( ImageUserAccess_ == null )
                {
                    ImageUserAccess_ = LoadBitmapResource( "UserAccess_image.png" );
                }
                return ImageUserAccess_;
            }
        }

        public System.Drawing.Image IconUserAccess
        {
            get
            {
                if( IconUserAccess_ == null )
                {
                    IconUserAccess_ = LoadBitmapResource( "UserAccess_icon.png" );
                }
                return IconUserAccess_;
            }
        }

        /// <summary>
        /// The three banner pieces come from VerticalTop.png, VerticalFiller.png for the center,
        /// and VerticalBottom.png.
        /// </summary>
        public System.Drawing.Image ImageBannerTop
        {
            get
            {
                if( ImageBannerTop_ == null )
                {
                    ImageBannerTop_ = LoadBitmapResource( "VerticalTop.png" );
                }
                return ImageBannerTop_;
            }
        }

        public System.Drawing.Image ImageBannerCenter
        {
            get
            {
                if( ImageBannerCenter_ == null )
                {
                    ImageBannerCenter_ = LoadBitmapResource( "VerticalFiller.png" );
                }
                return ImageBannerCenter_;
            }
        }

        public System.Drawing.Image ImageBannerBottom
        {
            get
            {
                if( ImageBannerBottom_ == null )
                {
                    ImageBannerBottom_ = LoadBitmapResource( "VerticalBottom.png" );
                }
                return ImageBannerBottom_;
            }
        }

        /// <summary>
        /// Despite the Image prefix, both user properties load the icon files UserBasic_icon.png
        /// and UserWindows_icon.png.
        /// </summary>
        public System.Drawing.Image ImageBasicUser
        {
            get
            {
                if( ImageBasicUser_ == null )
                {
                    ImageBasicUser_ = LoadBitmapResource( "UserBasic_icon.png" );
                }
                return ImageBasicUser_;
            }
        }

        public System.Drawing.Image ImageWindowsUser
        {
            get
            {
                if( ImageWindowsUser_ == null )
                {
                    ImageWindowsUser_ = LoadBitmapResource( "UserWindows_icon.png" );
                }
                return ImageWindowsUser_;
            }
        }

        /// <summary>
        /// Each getter returns one shared Image, so a caller that disposes it leaves later reads of
        /// that property with a disposed image.
        /// </summary>
        public System.Drawing.Image IconSuccess
        {
            get
            {
                if( IconSuccess_ == null )
                {
                    IconSuccess_ = LoadBitmapResource( "Success_icon.png" );
                }
                return IconSuccess_;
            }
        }

        public System.Drawing.Image IconUnknown
        {
            get
            {
                if( IconUnknown_ == null )
                {
                    IconUnknown_ = LoadBitmapResource( "Unknown_icon.png" );
                }
                return IconUnknown_;
            }
        }

        public System.Drawing.Image IconError
        {
            get
            {
                if( IconError_ == null )
                {
                    IconError_ = LoadBitmapResource( "Error_icon.png" );
                }
                return IconError_;
            }
        }

        public System.Drawing.Image IconWarning
        {
            get
            {
                if( IconWarning_ == null )
                {
                    IconWarning_ = LoadBitmapResource( "Warning_icon.png" );
                }
                return IconWarning_;
            }
        }
    }
}
