using System;

namespace VideoOS.Administrator.Framework
{
    /// <summary>
    /// Thrown when a file to import is not an unchanged configuration export of this system.
    /// </summary>
    public class ImportConfigurationInvalidFileException : Exception
    {
        public ImportConfigurationInvalidFileException()
            : base("The file is not a valid configuration export.")
        {
        }
    }
}
