/*
 * Gives dictionary-style access to the repositories held by Plugin.SMManager. The class keeps no
 * state of its own, so adding, removing, counting and lookup all act on the shared manager. A null
 * result from GetRepository counts as an absent repository.
 */
using VideoOS.Administrator.SoftwareManagerPlugin;

namespace VideoOS.Administrator.SoftwareManagerPlugin.Configuration
{
    public class RepositoryConfigurations
    {
        #region Public methods

        public RepositoryConfigurations() {}
        public void Add( SoftwareManager.Core.Repository.Repository repository)
        {
            Plugin.SMManager.AddRepository( repository );
        }
        
        public bool Remove(System.Guid id)
        {
            return Plugin.SMManager.RemoveRepository(id);
        }

        public int Count
		{
			get
			{
				// The Repositories array is read on every call, so the count reflects the
				// manager's current contents.
				return Plugin.SMManager.Repositories.Length;
			}
		}

		public SoftwareManager.Core.Repository.Repository this[System.Guid id]
		{
			get
			{
				return Plugin.SMManager.GetRepository( id );
            }
		}

        public bool TryGetValue( System.Guid id, out SoftwareManager.Core.Repository.Repository value )
        {
            value = Plugin.SMManager.GetRepository( id );
            // When no repository matches the id, value is left as null and the method returns
            // false.
            return value != null;
        }

        public bool ContainsKey( System.Guid id )
        {
            return ( Plugin.SMManager.GetRepository( id ) != null );
        }

		public System.Collections.IEnumerator GetEnumerator()
		{
			// The enumeration runs over the Repositories array returned at the moment of this
			// call.
			return Plugin.SMManager.Repositories.GetEnumerator();
		}
        
        public void LoadConfiguration()
        {
        }

        public string SaveConfiguration()
        {
            return null;
        }
        #endregion
    }
}
