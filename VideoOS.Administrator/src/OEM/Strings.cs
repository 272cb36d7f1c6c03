using System;

namespace VideoOS.Administrator.OEM
{
    /// <summary>
    /// These strings are used in the GUI. 
    /// Best practice is to keep the different definitions in 
    /// alphabetical order.
    /// Please refer to the data dictionary for more information about the meaning of each abbreviation:
    /// Abbreviations:
    ///     Bt  = Button
    ///     Dlg = Dialog
    ///     Err = Error
    ///     Gp  = Grope
    ///     Info = Information
    ///     Lbl = Label
    ///     Lnk = Link
    ///     Msg = Message
    ///     Pan = Panel
    ///     Tb  = Toolbar
    ///     Tip = Tool Tip
    ///     Ttl = titel
    ///     Txt = Text
    ///     hf  = Help file
    ///     Lg  = Login
    /// </summary>
    internal static class Strings
    {
        /// <summary>
        /// These names are shown in the GUI and are not used as configuration keys.
        /// </summary>
        public static String[] UserWizardSummaryClients = { "Smart Client", "Remote Client" };
        public const String UserWizardSummarySmartClient = "Smart Client";
        public const String OnlineRegistrationName = "Calbevia";
        public const String CentralName = "Central";

        public const String MatrixName = "Matrix";
        public const String MatrixSmartClient = "Smart Client";

        /// <summary>
        /// Lower case, matching how configuration node keys are stored.
        /// </summary>
        public const String MatrixClientNode = "smartclient";

    }

    /// <summary>
    /// These strings are common for AssemblyInfo files. 
    /// Best practice is to keep the alphabetical order.
    /// </summary>
    internal static class AssemblyVersionStrings
    {
        /// <summary>
        /// Shared by AssemblyInfo files, so changing these changes the metadata of every assembly
        /// that uses them.
        /// </summary>
        public const string Product = "XProtect Management Application";
        public const string CompanyName = "Calbevia Systems A/S";
        public const string CompanyNameMedium = "Calbevia Systems";
        public const string CompanyNameShort = "Calbevia";
        public const string CopyrightString = "Copyright © 2009-2012 Calbevia Systems A/S";
    }

    /// <summary>
    /// These strings are common for the entire configuration project i.e. window, messages etc.
    /// Best practice is to keep the alphabetical order.
    /// </summary>
    internal static class ConfigurationStrings
    {
        public const string Product = "Administrator";
    }
}
