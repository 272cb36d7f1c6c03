/*
 * Builds a help tree where each node keeps its children in a dictionary keyed by id. Assigning a
 * child through the indexer links the child to this node and fills in its id, parent id and
 * regular-expression fragment.
 */
using System.Collections.Generic;

using VideoOS.Administrator.Configuration;
using VideoOS.Administrator.PluginInterfaces;

namespace VideoOS.Administrator.Framework.Help
{
    public class HelpNode : IHelpNode10, System.Collections.IEnumerable
    {
        public HelpNode(string id, string parentId)
        {
            Id = id;
            ParentId = parentId;
        }

        public string Id { get; set; }
        public string ParentId { get; set; }

        public string RegularExpressionFragment { get; set; }

        public string HelpLocationId { get; set; }

        public HelpType HelpType { get; set; }

        public int Context { get; set; }

        private Dictionary<string, IHelpNode10> HelpNodeChildren = new
            Dictionary<string, IHelpNode10>();
        public IHelpNode10 this[string id]
        {
            get { return HelpNodeChildren[id]; }
            // The setter overwrites the child's own Id and ParentId. For example, root["Cameras"]
            // = node gives node the Id "Cameras" and the ParentId root.Id, and gives it the
            // fragment "Cameras" if its fragment was null or empty. Reusing an id replaces the
            // earlier child.
            set
            {
                value.Id = id;
                value.ParentId = Id;
                value.RegularExpressionFragment = string.IsNullOrEmpty(value.RegularExpressionFragment) ? id : value.RegularExpressionFragment;
                HelpNodeChildren[id] = value;
            }
        }

        /// <summary>
        /// Yields only the child nodes, in dictionary order, not the node itself.
        /// </summary>
        public System.Collections.IEnumerator GetEnumerator()
        {
            return HelpNodeChildren.Values.GetEnumerator();
        }
    }
}
