namespace VideoOS.Administrator.OEM
{
    #region AssemblyVersionStrings

    /// <summary>
    /// Constant strings that define assembly versions.
    /// </summary>
    internal static class AssemblyVersionStrings
    {
        /// <summary>
        /// The name of the Product.
        /// </summary>
        public const string Product = "XProtect Management Application";

        /// <summary>
        /// The company name.
        /// </summary>
        public const string CompanyName = "Fabrikam Imaging A/S";

        /// <summary>
        /// The medium company name. 
        /// </summary>
        public const string CompanyNameMedium = "Fabrikam Imaging";

        /// <summary>
        /// The short company name.
        /// </summary>
        public const string CompanyNameShort = "Fabrikam";

        /// <summary>
        /// Being a const, this value is compiled into each place that reads it, so code that uses
        /// it sees a change only after it is rebuilt.
        /// </summary>
        public const string CopyrightString = "Copyright © 2009-2012 Fabrikam Imaging A/S";
    }

    #endregion

    #region FrameworkStrings

    /// <summary>
    /// Constant strings that define framework static strings.
    /// </summary>
    internal static class FrameworkStrings
    {
        /// <summary>
        /// The name of the framework.
        /// </summary>
        public const string Product = "Administrator Framework";
    }

    #endregion
}
