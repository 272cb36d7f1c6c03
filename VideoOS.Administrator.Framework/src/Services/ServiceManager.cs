/*
 * Registers services under their Id and exposes them both through lookup by id and as a sequence.
 */
using System.Collections.Generic;
using VideoOS.Administrator.PluginInterfaces;

namespace VideoOS.Administrator.Framework.Services
{
    public class ServiceManager : IServiceServer10
    {
        private Dictionary<string, IService10> ServiceList = new Dictionary<string, IService10>();

        #region IServiceServer10 Members

        public void RegisterService(IService10 service)
        {
            ServiceList.Add(service.Id, service);
        }

        #endregion

        /// <summary>
        /// Returns the dictionary's live value collection, so services registered later also
        /// appear; an unknown id passed to the indexer throws KeyNotFoundException.
        /// </summary>
        public IEnumerable<IService10> Services
        {
            get { return ServiceList.Values; }
        }

        public IService10 this[string id]
        {
            get
            {
                return ServiceList[id];
            }
        }
    }
}
