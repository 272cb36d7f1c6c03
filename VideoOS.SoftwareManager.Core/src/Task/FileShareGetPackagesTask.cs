using System.Collections.Generic;
using System.IO;

namespace VideoOS.SoftwareManager.Core.Task
{
    using VideoOS.SoftwareManager.Core.Package;

    /// <summary>
    /// Reads the packages of a repository folder: each subfolder with a package descriptor. A
    /// descriptor that cannot be read is passed over with a warning.
    /// </summary>
    public class FileShareGetPackagesTask : Task
    {
        private readonly string _location;
        private readonly List<Package> _packages = new List<Package>();

        /// <summary>
        /// Initializes a new instance of the <see cref="FileShareGetPackagesTask"/> class.
        /// </summary>
        /// <param name="location">The repository folder, local or UNC.</param>
        public FileShareGetPackagesTask(string location)
        {
            _location = location;
        }

        /// <summary>
        /// Gets the repository folder.
        /// </summary>
        public string Location
        {
            get { return _location; }
        }

        /// <summary>
        /// Gets the packages read, ordered by folder name.
        /// </summary>
        public List<Package> Packages
        {
            get { return _packages; }
        }

        /// <summary>
        /// Reads the descriptors.
        /// </summary>
        protected override TaskResult Execute()
        {
            TaskResult result = TaskResult.Success;
            string[] folders = Directory.GetDirectories(ServersFolder.Local(_location));
            System.Array.Sort(folders, System.StringComparer.OrdinalIgnoreCase);
            foreach (string folder in folders)
            {
                CheckStop();
                if (!File.Exists(Path.Combine(folder, Package.DescriptorFileName)))
                    continue;
                try
                {
                    _packages.Add(Package.Load(folder));
                }
                catch (System.Exception ex)
                {
                    PassOver(ex);
                    result = TaskResult.Warning;
                }
            }
            return result;
        }
    }
}
