using static VideoOS.Administrator.Framework.FrameworkManagers;
using VideoOS.Administrator.OEM;

namespace VideoOS.Administrator.Framework
{
    /// <summary>
    /// Strings from -general- section of LocalizedStrings.
    /// </summary>
    public static class ProductStrings
    {
        /// <summary>
        /// Product copyright notice
        /// </summary>
        public static string Copyright
        {
            get { return string.Format(LocalizedStrings.GetString("CopyrightNotice"), Vendor); }
        }

        /// <summary>
        /// Full product name
        /// </summary>
        public static string FullProductName
        {
            // ProductVendor fills {0} and ProductName fills {1} in the localized format.
            get { return string.Format(LocalizedStrings.GetString("FullProductName"), ProductVendor, ProductName); }
        }

        /// <summary>
        /// Vendor like: Calbevia
        /// </summary>
        public static string ProductVendor
        {
            get { return LocalizedStrings.GetString("ProductVendor"); }
        }

        /// <summary>
        /// Vendor like: Calbevia
        /// </summary>
        public static string Vendor
        {
            get { return LocalizedStrings.GetString("Vendor"); }
        }

        /// <summary>
        /// Product series like: XProtect
        /// </summary>
        public static string ProductSeries
        {
            get { return LocalizedStrings.GetString("ProductSeries"); }
        }

        /// <summary>
        /// Product name like: XProtect Enterprise [This will be the same as Product applications title and will start with ProductSeries name]
        /// </summary>
        public static string ProductName
        {
            get
            {
                // The resource key is built from ProductType, so with ProductType "1" it reads
                // "ProductName_1"; ProductSeries fills {0} in that text.
                return string.Format(LocalizedStrings.GetString("ProductName_" + ProductType), ProductSeries);
            }
        }

        /// <summary>
        /// The installed product type for internal use (without space)
        /// </summary>
        public static string ProductType
        {
            // This value is part of the resource key used by ProductName, so changing it needs a
            // matching "ProductName_" entry in LocalizedStrings.
            get { return "1"; }
        }
    }
}
