using VideoOS.Administrator.Framework;

namespace VideoOS.Administrator.OEM
{
    /// <summary>
    /// Const values are copied into calling assemblies at compile time, so a change reaches those
    /// callers only when they are rebuilt.
    /// </summary>
    static class Strings
    {
        /// <summary>
        /// This string is used for the OEM version of the Administrator. Do not change it!
        /// </summary>
        public const string UserWizardSummarySmartClient = "Smart Client";
        /// <summary>
        /// Unlike the constants, this array is read at run time; its first entry equals
        /// UserWizardSummarySmartClient.
        /// </summary>
        public static string[] UserWizardSummaryClients = new string[] { "Smart Client", "Remote Client" };

        /// <summary>
        /// This string is used for the OEM version of the Administrator. Do not change it!
        /// </summary>
        public const string OnlineRegistrationName = "Calbevia";

        /// <summary>
        /// This string is used for the OEM version of the Administrator. Do not change it!
        /// </summary>
        public const string CentralName = "Central";

        /// <summary>
        /// This string is used for the OEM version of the Administrator. Do not change it!
        /// </summary>
        public const string MatrixName = "Matrix";

        /// <summary>
        /// This string is used for the OEM version of the Administrator. Do not change it!
        /// </summary>
        public const string MatrixSmartClient = "Smart Client";

        /// <summary>
        /// This string is used for the OEM version of the Administrator. Do not change it!
        /// </summary>
        public const string MatrixClientNode = "smartclient";


    }
}
