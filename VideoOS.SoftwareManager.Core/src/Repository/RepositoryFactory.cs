namespace VideoOS.SoftwareManager.Core.Repository
{
    /// <summary>
    /// Creates repositories.
    /// </summary>
    public static class RepositoryFactory
    {
        /// <summary>
        /// Creates a repository in a folder.
        /// </summary>
        /// <param name="location">The folder, a local or UNC path.</param>
        public static FileShareRepository FileShareRepository(string location)
        {
            return new FileShareRepository(location);
        }
    }
}
