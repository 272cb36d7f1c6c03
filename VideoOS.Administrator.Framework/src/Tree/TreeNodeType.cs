using System.Collections.Generic;
using VideoOS.Administrator.PluginInterfaces;

namespace VideoOS.Administrator.Framework.Tree
{
    /// <summary>
    /// Dynamic class for defining child node providers for specific nodetypes
    /// </summary>
    /// <typeparam name="T">Node type</typeparam>
    public class TreeNodeType<T> where T : IBaseTreeNode10
    {
        /// <summary>
        /// Returned list is the live instance; callers add and remove providers on it directly.
        /// </summary>
        public List<IBaseTreeChildNodeProvider10<T>> ChildNodeProviders
        {
            get
            {
                return ChildNodeProviders_;
            }
        }

        /// <summary>
        /// The childnode providers
        /// </summary>
        private List<IBaseTreeChildNodeProvider10<T>> ChildNodeProviders_ = new List<IBaseTreeChildNodeProvider10<T>>();
    }
}
