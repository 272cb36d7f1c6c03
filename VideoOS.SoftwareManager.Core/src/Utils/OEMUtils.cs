namespace VideoOS.SoftwareManager.Core.Utils
{
    /// <summary>
    /// The names the product appears under, such as in the folders of its files.
    /// </summary>
    public static class OEMUtils
    {
        /// <summary>
        /// Gets the company name.
        /// </summary>
        public static string CompanyName
        {
            get { return "VideoOS"; }
        }

        /// <summary>
        /// Gets the product name.
        /// </summary>
        public static string ProductName
        {
            get { return "Software Manager"; }
        }
    }
}
