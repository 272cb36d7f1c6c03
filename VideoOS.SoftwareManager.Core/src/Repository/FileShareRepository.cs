namespace VideoOS.SoftwareManager.Core.Repository
{
    /// <summary>
    /// A repository in a folder, local or on a file share: one subfolder per package, each with its
    /// package descriptor (see <see cref="Package.Package.DescriptorFileName"/>).
    /// </summary>
    public class FileShareRepository : Repository
    {
        private readonly string _location;

        /// <summary>
        /// Initializes a new instance of the <see cref="FileShareRepository"/> class.
        /// </summary>
        internal FileShareRepository(string location)
        {
            _location = location;
        }

        /// <summary>
        /// Gets the folder of the repository, a local or UNC path.
        /// </summary>
        public string Location
        {
            get { return _location; }
        }
    }
}
