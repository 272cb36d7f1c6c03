/*
 * Gives dictionary-style access to the hosts held by Plugin.SMManager. The class keeps no state of
 * its own, so every member reads or changes the shared manager directly. Lookups go through
 * GetHost, and a null result counts as an absent host.
 */
using VideoOS.Administrator.SoftwareManagerPlugin;
using VideoOS.SoftwareManager.Core.Host;

namespace VideoOS.Administrator.SoftwareManagerPlugin.Configuration
{
    public class HostConfigurations
    {
        #region Public methods

        public HostConfigurations() {}
        public void Add( SoftwareManager.Core.Host.Host host )
        {
            Plugin.SMManager.AddHost( host );
        }
        
        public bool Remove(System.Guid id)
        {
            return Plugin.SMManager.RemoveHost(id);
        }

        public int Count
		{
			get
			{
				// The Hosts array is read on every call, so the count reflects the manager's
				// current contents.
				return Plugin.SMManager.Hosts.Length;
			}
		}

		public SoftwareManager.Core.Host.Host this[System.Guid id]
		{
			get
			{
				return Plugin.SMManager.GetHost( id );
            }
		}

        public bool TryGetValue( System.Guid id, out SoftwareManager.Core.Host.Host value )
        {
            value = Plugin.SMManager.GetHost( id );
            // When no host matches the id, value is left as null and the method returns false.
            return value != null;
        }

        public bool ContainsKey( System.Guid id )
        {
            return ( Plugin.SMManager.GetHost( id ) != null );
        }

		public System.Collections.IEnumerator GetEnumerator()
		{
			// The enumeration runs over the Hosts array returned at the moment of this call.
			return Plugin.SMManager.Hosts.GetEnumerator();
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
