using System;
using VideoOS.SoftwareManager.Core.Package;

namespace VideoOS.Administrator.Wizard.SoftwareManagement
{
    /// <summary>
    /// Used for handling selected Repository and Package, in a combobox.
    /// Used only for selecting a package for a repository.
    /// </summary>
    public class RepositoryPackage
    {
        private Guid _repositoryID;
        private Package _package;
        private string _displayName;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="repositoryID">ID of the repository to enable identification of a specific repository.</param>
        /// <param name="package">The package which is being selected for the repository with the repository ID.</param>
        public RepositoryPackage(Guid repositoryID, Package package)
        {
            _repositoryID = repositoryID;
            _package = package;
            // A null package shows as "<None>" unless DisplayName is set afterwards. That lets a
            // "no package" entry be placed in the list.
            _displayName = "<None>";
        }

        /// <summary>
        /// ID of the repository
        /// </summary>
        public Guid RepositoryID
        {
            get { return _repositoryID; }
        }

        /// <summary>
        /// Package that is selected for the repository
        /// </summary>
        public Package Package
        {
            get { return _package; }
        }

        /// <summary>
        /// Display name, only used if the Package is null. Otherwise the packages displayname will be used.
        /// </summary>
        public string DisplayName
        {
            // DisplayName has no getter. The value can only be read back through ToString, and
            // only while Package is null.
            set { _displayName = value; }
        }

        /// <summary>
        /// Overrided method, which is normally used when adding and item in a combobox.
        /// </summary>
        /// <returns>If Package is not null, then the Package.DisplayName will be used. Otherwise the DisplayName, also found as a property in this class, will be used.</returns>
        public override string ToString()
        {
            if(_package != null)
            {
                return _package.DisplayName;
            }

            return _displayName;
        }
    }
}
