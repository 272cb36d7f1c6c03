using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.Collections.ObjectModel;
using VideoOS.Common.Tools.Inifile.Exceptions;
using VideoOS.Administrator.PluginInterfaces;

namespace VideoOS.Administrator.Configuration
{
    /// <summary>
    /// A tree of named settings sections; a node holds either a text value or subsections, never
    /// both, and subsections are keyed by lower-cased name so lookups ignore case.
    /// </summary>
    public class ConfigurationNode : IConfigurationNode10, IEnumerable<IConfigurationNode10>, IFormattable
    {
        /// <summary>
        /// Static, so every node in every tree raises this one event; subscribers receive the
        /// changed node as sender and null event args.
        /// </summary>
        public static event EventHandler OnConfigurationChange;
        private void FireConfigurationChange()
        {
            // Set before raising the event, so handlers already see Changed as true.
            Changed_ = true;
            if (OnConfigurationChange != null)
            {
                OnConfigurationChange(this, null);
            }
        }
        /// <summary>
        /// Returns if something has changed.
        /// </summary>
		public bool Changed { get { return Changed_; } }
        private bool Changed_;
        private Dictionary<string, ConfigurationNode> SubNodes_;
        private string NodeName_;
        private string Value_;
        #region Parent
        /// <summary>
        /// The parent node of this section.
        /// </summary>
        public ConfigurationNode Parent 
        {
            get
            {
                return _parentNode;
            }
            private set
            {
                // Writes the backing field directly and then reports a change, unlike AddNode,
                // which reparents without going through this setter.
                _parentNode = value;
                FireConfigurationChange();
            }
        }
        private ConfigurationNode _parentNode;
        #endregion

        #region NodeGuid
        public string NodeGuid
        {
            get
            {
                return NodeGuid_;
            }
            private set
            {
                NodeGuid_ = value;
                FireConfigurationChange();
            }
        }
        private string NodeGuid_;
        #endregion

        private ConfigurationNode()
        {
        }
        /// <summary>
        /// A fresh Guid is given to every node created this way, so two nodes created with the same
        /// name still differ by NodeGuid.
        /// </summary>
        public ConfigurationNode(ConfigurationNode Parent, string name)
        {
            _parentNode = Parent;
            NodeName_ = name;
            NodeGuid_ = Guid.NewGuid().ToString();
        }

        /// <summary>
        /// The full name of this section, or "" for the top node.
        /// </summary>
        public string NodeName { 
            get 
            {
                // Section nodes (Value null) get a trailing "/" and value nodes do not, so "dog"
                // with children reads "dog/" while a value "color" reads "color". A top node with
                // no name reads "/".
                return (NodeName_ == null ? "" : NodeName_) +
                    (Value == null ? "/" : "");
            }
            set
            {
                NodeName_ = value;
                FireConfigurationChange();
            }
        }

        public ReadOnlyCollection<string> NodePaths
        {
            get
            {
                List<string> Path = new List<string>();
                GetNodePath(Path);
                return Path.AsReadOnly();
            }
        }

        private void GetNodePath(List<string> Path)
        {
            if(_parentNode != null)
                _parentNode.GetNodePath(Path);
            // Names are appended from the top down; for example a root, then "dog/", then "color"
            // gives ["/", "dog/", "color"].
            Path.Add(NodeName);
        }

        /// <summary>
        /// The full path of this section.
        /// </summary>
        public string NodePath { get {
            // Works because section names already end in "/"; for example "/" + "dog/" + "color"
            // gives "/dog/color".
            if (_parentNode != null)
                return _parentNode.NodePath + NodeName;
            return NodeName;
        } }

        /// <summary>
        /// Gets a node with the specified Guid
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        public IConfigurationNode10 GetNodeByGuid(string guid)
        {
            // Only direct children are searched, not the whole subtree.
            if (SubNodes_ == null)
                return null;

            foreach (var item in SubNodes_.Values)
            {
                if (item.NodeGuid == guid)
                    return item;
            }
            return null;
        }

        /// <summary>
        /// This allows the users to locate a node in the tree.  You can use paths like "dog/color" to get the color node in the dog subsection.
        /// Using absolute paths "/dog/color" always start at the top node and recurse down from there.  Using ".." as an element in the path 
        /// moves you to the parent node, so "dog/color/.." refers to the "dog" node.
        /// </summary>
        /// <param name="index">The path to a subnode</param>
        /// <returns>The node at that point in the tree.  If no node exists at that point, it is created.</returns>
        public ConfigurationNode this[string index]
        {
            get
            {
                char[] slashes = { '/' };
                // Empty pieces from leading, doubled or trailing slashes are skipped in Navigate,
                // so "dog//color/" reaches the same node as "dog/color".
                Queue<string> indexes = new Queue<string>(index.Split(slashes));
                // A leading "/" climbs to the top node first, so absolute paths resolve the same
                // from any node.
                if (index.Length > 0 && index[0] == '/')
                {
                    ConfigurationNode node = this;
                    while (node._parentNode != null)
                        node = node._parentNode;
                    return node.Navigate(indexes);
                }
                return Navigate(indexes);
            }
        }

        /// <summary>
        /// Walks the path one piece at a time, creating any missing section on the way, so reading
        /// through the indexer can grow the tree.
        /// </summary>
        protected ConfigurationNode Navigate(Queue<string> indexes)
        {
            while (indexes.Count > 0)
            {
                string current = indexes.Dequeue();
                if (!String.IsNullOrEmpty(current))
                {
                    if (current == "..")
                    {
                        if (_parentNode == null)
                            throw new NavigatePastRootException();
                        // The rest of the path continues from the parent, so "dog/color/.." ends
                        // at "dog".
                        return _parentNode.Navigate(indexes);
                    }
                    else
                    {
                        // Whitespace-only values do not block navigation here; HasValueInternal
                        // clears them so the node can become a section.
                        if (HasValueInternal)
                            throw new CannotCreateSubNodesOnValueNodes(NodePath + " -> " + current);
                        if (SubNodes_ == null)
                            SubNodes_ = new Dictionary<string, ConfigurationNode>();
                        // The key is lower-cased but the new node keeps the name as typed, so
                        // "Dog" and "dog" map to one node named after its first use.
                        if (!SubNodes_.ContainsKey(current.ToLower()))
                            SubNodes_.Add(current.ToLower(),
                                new ConfigurationNode(this, current));
                        return SubNodes_[current.ToLower()].Navigate(indexes);
                    }
                }
            }
            return this;
        }

        /// <summary>
        /// Can be used to get subsections, e.g. node_["dog"].
        /// </summary>
        IConfigurationNode10 IConfigurationNode10.this[string index]
        {
            get { return this[index]; }
        }
        /// <summary>
        /// Returns the value of this key.
        /// </summary>
        
        public string Value { 
            get { return Value_;  }
            // Only nodes with no subsection dictionary can hold a value; once a dictionary exists,
            // even an empty one, setting throws.
            set 
            {
                if (SubNodes_ != null)
                    throw new InvalidOperationException("Cannot set value on a parent node.");
                // Assigning the same value again raises no change event.
                if (Value_ != value)
                {
                    Value_ = value;
                    FireConfigurationChange();
                }
            }
        }

        public bool HasValue
        {
            get
            {
                // An empty or whitespace string still counts as a value here, unlike
                // HasValueInternal.
                return !(null == Value_);
            }
        }

        /// <summary>
        /// A value that is null, empty or only whitespace counts as absent. A whitespace-only value
        /// is reset to null as a side effect, so reading this can change the node.
        /// </summary>
        private bool HasValueInternal 
        {   get 
            {
                if (!string.IsNullOrEmpty(Value_))
                {
                    foreach (var ch in Value_)
                    {
                        if (!char.IsWhiteSpace(ch))
                            return true;
                    }
                    Value_ = null;
                }
                return false;
            }
        }
        /// <summary>
        /// Returns subsections.
        /// </summary>
        public IEnumerable<ConfigurationNode> Children
        {
            get
            {
                if (SubNodes_ != null)
                    foreach (var node in SubNodes_.Values)
                    {
                        // Nodes with no value anywhere in their subtree are hidden, so sections
                        // made only by navigating do not show up.
                        if (!node.IsEmpty)
                            yield return node;
                    }
            }
        }

        public bool IsEmpty
        {
            get
            {
                // An empty string still counts as a value, so a node with Value "" is never empty.
                if (HasValue)
                    return false;
                if (SubNodes_ != null)
                    foreach (var node in SubNodes_.Values)
                    {
                        if (!node.IsEmpty)
                            return false;
                    }
                return true;
            }
        }

        IEnumerable<IConfigurationNode10> IConfigurationNode10.Children
        {
            get
            {
                if (SubNodes_ != null)
                    foreach (var node in SubNodes_.Values)
                    {
                        if (!node.IsEmpty)
                            yield return node;
                    }
            }
        }

        IEnumerator<IConfigurationNode10> IEnumerable<IConfigurationNode10>.GetEnumerator()
        {
            if (SubNodes_ != null)
                foreach (var node in SubNodes_.Values)
                {
                    if (!node.IsEmpty)
                        yield return node;
                }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            if (SubNodes_ != null)
                foreach (var node in SubNodes_.Values)
                {
                    if (!node.IsEmpty)
                        yield return node;
                }
        }

        /// <summary>
        /// Moves a node from the current parent to a new parent.
        /// </summary>
        /// <param name="nodeid">The current childname node to move.</param>
        /// <param name="NewHostNode">The node which will have the new child.</param>
        public void MoveNode(string nodeid, ConfigurationNode NewHostNode)
        {
            if (SubNodes_ == null)
                throw new InvalidOperationException("Cannot move a node from a parent node that have no children.");
            // The indexer creates the child if it does not exist, so moving a missing name moves a
            // new empty node instead of failing.
            ConfigurationNode node = this[nodeid];
            // A host that holds another node of that name refuses it before the node leaves this
            // parent. The old key is removed before the new host adds it, so moving a node onto
            // its own parent under the same name does not collide.
            if (NewHostNode.HasNode(nodeid) && NewHostNode.SubNodes_[nodeid.ToLower()] != node)
                throw new ArgumentException("The node already has a child named " + nodeid + ".");
            SubNodes_.Remove(nodeid.ToLower());
            NewHostNode.AddNode(nodeid.ToLower(), node);
            FireConfigurationChange();
        }

        /// <summary>
        /// Moves a node from the parent node to a new parent with a rename
        /// </summary>
        /// <param name="nodeid">The current childname node to move.</param>
        /// <param name="newnodeid">The new childname for node.</param>
        /// <param name="NewHostNode">The node which will have the new child.</param>
        public void MoveNode(string nodeid, string newnodeid, ConfigurationNode NewHostNode)
        {
            if (SubNodes_ == null)
                throw new InvalidOperationException("Cannot move a node from a parent node that have no children.");
            ConfigurationNode node = this[nodeid];
            // A host that already has another node of the new name refuses it before the node
            // leaves this parent, so the node is kept.
            if (NewHostNode.HasNode(newnodeid) && NewHostNode.SubNodes_[newnodeid.ToLower()] != node)
                throw new ArgumentException("The node already has a child named " + newnodeid + ".");
            SubNodes_.Remove(nodeid.ToLower());
            // The new name is set before re-adding so NodeName and the dictionary key agree.
            node.NodeName = newnodeid;
            NewHostNode.AddNode(newnodeid.ToLower(), node);
            FireConfigurationChange();
        }
        
        private void AddNode(string nodeid, ConfigurationNode node)
        {
            if (HasValueInternal)
                throw new InvalidOperationException("Cannot add children to value nodes.");
            if (SubNodes_ == null)
                SubNodes_ = new Dictionary<string, ConfigurationNode>();
            // Sets the parent field directly, so no extra change event comes from the Parent
            // setter.
            node._parentNode = this;
            SubNodes_.Add(nodeid.ToLower(), node);
            FireConfigurationChange();
        }

        /// <summary>
        /// Creates a new subnode with a generic name.
        /// </summary>
        /// <param name="name">The rest of the name.</param>
        /// <returns>The new node.</returns>
        public ConfigurationNode CreateSubnode(string name)
        {
            // The search starts at the current child count to skip names that are probably taken;
            // for example with 3 children and "cam" free, it tries "cam3" first.
            int i = 0;
            if (SubNodes_ != null)
                i = SubNodes_.Count;
            while (HasNode(name + i.ToString()))
                i++;
            ConfigurationNode node = new ConfigurationNode(this, name + i.ToString());
            AddNode(name + i.ToString(), node);
            FireConfigurationChange();
            return node;
        }

        /// <summary>
        /// Creates a new subnode using nameformat.
        /// </summary>
        /// <param name="nameformat">Format used to create the name for the subnode.</param>
        /// <returns>The new node.</returns>
        IConfigurationNode10 IConfigurationNode10.CreateNamedNode(string nameformat)
        {
            int i = 0;
            if (SubNodes_ != null)
                i = SubNodes_.Count;
            // nameformat gets the number as argument {0}; for example "Camera {0}" with 2 children
            // tries "Camera 2" first.
            while (HasNode(string.Format(nameformat, i)))
                i++;
            string nodeid = string.Format(nameformat, i);
            ConfigurationNode node = new ConfigurationNode(this, nodeid);
            AddNode(nodeid, node);
            FireConfigurationChange();
            return node;
        }

        /// <summary>
        /// Check for specific node.
        /// </summary>
        /// <param name="nodeid"></param>
        /// <returns></returns>
        public bool HasNode(string nodeid)
        {
            return SubNodes_ != null && SubNodes_.ContainsKey(nodeid.ToLower());
        }

        /// <summary>
        /// Removes a node with a particular name.
        /// </summary>
        /// <param name="nodeid"></param>
        public void RemoveNode(string nodeid)
        {
            // A change is reported even when no such node existed.
            if (SubNodes_ != null)
                SubNodes_.Remove(nodeid.ToLower());
            FireConfigurationChange();
        }

        /// <summary>
        /// Removes the specified list of nodes.
        /// </summary>
        /// <param name="nodeids"></param>
        public void RemoveNodes(IList<string> nodeids)
        {
            foreach (var item in nodeids)
                RemoveNode(item);
        }

        /// <summary>
        /// Removes and then adds a new node with the new name.
        /// </summary>
        /// <param name="nodeid"></param>
        public void RenameNode(string nodeid, string newnodeid)
        {
            MoveNode(nodeid, newnodeid, this);
        }

        public bool AddToXmlDocument(XmlDocument doc, XmlElement currentElem)
        {
            // Writes NodeName_ rather than NodeName, so the "/" suffix never reaches the XML
            // element name; names that are no XML names (a space, a leading digit) are written
            // encoded, as ConfigurationHelperMethods writes and reads them.
            if (Value_ != null)
            {
                XmlElement e = doc.CreateElement(XmlConvert.EncodeLocalName(NodeName_));
                e.InnerText = Value_;
                currentElem.AppendChild(e);
                return true;
            }

            bool wasAnyChildren = false;
            if (SubNodes_ != null && SubNodes_.Count > 0)
            {
                // The unnamed top node (no name or "") writes its children straight into
                // currentElem instead of wrapping them in an element.
                if (!string.IsNullOrEmpty(NodeName_))
                {
                    XmlElement e = doc.CreateElement(XmlConvert.EncodeLocalName(NodeName_));
                    foreach (ConfigurationNode node in this)
                    {
                        if (node.AddToXmlDocument(doc, e))
                            wasAnyChildren = true;
                    }
                    // Sections whose subtree produced no output are left out of the XML.
                    if (wasAnyChildren)
                        currentElem.AppendChild(e);
                }
                else
                {
                    foreach (ConfigurationNode node in this)
                    {
                        if (node.AddToXmlDocument(doc, currentElem))
                            wasAnyChildren = true;
                    }
                }
            }
            return wasAnyChildren;
        }

        public int SubNodeCount
        {
            get 
            {
                if (SubNodes_ != null)
                    return SubNodes_.Count;
                return 0;
            }
        }

        public bool IsConfigurationNodeIdentical(ConfigurationNode Node)
        {
            // Value nodes are compared on value alone; a section compared against a value node
            // only compares child counts and names.
            if (HasValue)
                return Value == Node.Value;

            if (Children.Count() != Node.Children.Count())
                return false;

            foreach (ConfigurationNode n in Children)
            {
                // HasNode needs the bare key, while the indexer ignores the trailing "/" when
                // splitting.
                if (!Node.HasNode(n.NodeName.TrimEnd('/')))
                    return false;
                if (!Node[n.NodeName].IsConfigurationNodeIdentical(n))
                    return false;
            }
            return true;
        }

        public ConfigurationNode Clone()
        {
            if (HasValue)
            {
                // The parameterless constructor gives no Guid; the clone takes the source's
                // NodeGuid, so clones and originals share Guids.
                ConfigurationNode clone = new ConfigurationNode();
                clone.Value = this.Value;
                clone.NodeName_ = NodeName_;
                // The clone has no parent; children are reparented to it by AddNode during the
                // copy.
                clone.NodeGuid = this.NodeGuid;
                return clone;
            }
            {
                ConfigurationNode clone = new ConfigurationNode();
                clone.NodeName_ = NodeName_;
                clone.NodeGuid = this.NodeGuid;

                if (SubNodes_ != null)
                {
                    foreach (KeyValuePair<string, ConfigurationNode> pair in this.SubNodes_)
                    {
                        clone.AddNode(pair.Key, pair.Value.Clone());
                    }
                }
                return clone;
            }
        }

        public void MergeNode(IConfigurationNode10 src)
        {
            if (src.HasValue)
            {
                if (SubNodes_ != null)
                    throw new InvalidOperationException("Cannot set a value on a parent node.");
                // When src holds a value, any value already here is overwritten.
                Value = src.Value;
            }
            else
            {
                if (HasValueInternal)
                    throw new InvalidOperationException("Cannot add children to value nodes.");
                foreach (IConfigurationNode10 node in src.Children)
                {
                    // Each source child is merged into the child of the same name, which is
                    // created if missing; the "/" suffix is removed so it is read as a name and
                    // not as a path.
                    this[node.NodeName.Replace("/", "")].MergeNode(node);
                }
            }
            FireConfigurationChange();
        }

        public string DebugDisplayNode
        {
            get
            {
                StringBuilder builder = new StringBuilder();
                builder.AppendFormat("Name: {0}\nPath: {1}\nValue{2}\n", NodeName, NodePath, Value == null ? "" : Value);
                if (SubNodes_ != null)
                {
                    foreach (ConfigurationNode node in SubNodes_.Values)
                    {
                        if (!node.IsEmpty)
                            builder.Append(node.DebugDisplayNode);
                    }
                }
                return builder.ToString();
            }
        }

        /// <summary>
        /// Removes value nodes that have reported no change of their own and sections with no
        /// values, looking down the tree recursively.
        /// </summary>
        public void DeleteUnchangedValues()
        {
            if (SubNodes_ == null)
                return;
            List<ConfigurationNode> toDelete = new List<ConfigurationNode>();
            // All subsections, as Children hides the empty ones this removes.
            foreach (ConfigurationNode node in SubNodes_.Values)
            {
                if (node.HasValue)
                {
                    // Changed is set by any change event on that node, including the NodeGuid and
                    // parent setters, and is never reset here.
                    if (!node.Changed)
                        toDelete.Add(node);
                    continue;
                }
                if (node.IsEmpty)
                    toDelete.Add(node);
                else
                    node.DeleteUnchangedValues();
            }
            // Removal happens after the loop because the loop enumerates SubNodes_.
            foreach (ConfigurationNode node in toDelete)
            {
                SubNodes_.Remove(node.NodeName_.ToLower());
            }
        }
        #region IFormattable Members

        /// <summary>
        /// The format is a path whose last piece picks the field; for example "dog/color/Value"
        /// gives that node's value and "/NodePath" gives the top node's path.
        /// </summary>
        public virtual string ToString(string format, IFormatProvider formatProvider)
        {
            if (format == null)
                return ToString();

            string[] formatNames = format.Split('/');
            // this["/"] returns the top node, since the empty pieces are skipped after climbing.
            ConfigurationNode node = format.StartsWith("/") ? this["/"] : this;
            for (int i = 0; i < formatNames.Length - 1; i++)
            {
                // Navigating creates any missing sections, so formatting can add nodes to the
                // tree.
                node = node[formatNames[i]];
            }
            string lastFormatName = formatNames[formatNames.Length - 1];
            switch (lastFormatName)
            {
                case "NodePath":
                    return node.NodePath;
                case "Name":
                    return node.NodeName.Replace("/","");
                case "Value":
                    return node.Value;
                default:
                    return "";
            }
        }

        #endregion

    }
}
