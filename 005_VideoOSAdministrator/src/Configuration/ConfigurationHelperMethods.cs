using System;
using VideoOS.Administrator.PluginInterfaces;
using System.Xml;

namespace VideoOS.Administrator.Configuration
{
    /// <summary>
    /// Works against the interface so any IConfigurationNode10 implementation can be written to or
    /// read from XML.
    /// </summary>
    public static class ConfigurationHelperMethods
    {
        public static bool AddToXmlDocument(IConfigurationNode10 Node, XmlDocument doc, XmlElement currentElem)
        {
            if (Node.HasValue)
            {
                // NodeName of a value node has no "/" suffix, so it can be used as an element
                // name.
                XmlElement e = doc.CreateElement(Node.NodeName);
                e.InnerText = Node.Value;
                currentElem.AppendChild(e);
                return true;
            }

            bool wasAnyChildren = false;
            // A name that is only "/" marks the top node; its children are written into
            // currentElem with no wrapping element.
            if (Node.NodeName.Replace("/","") != "")
            {
                XmlElement e = doc.CreateElement(Node.NodeName.Replace("/", ""));
                foreach (IConfigurationNode10 node in Node.Children)
                {
                    if (AddToXmlDocument(node, doc, e))
                        wasAnyChildren = true;
                }
                if (wasAnyChildren)
                    currentElem.AppendChild(e);
            }
            else
            {
                foreach (IConfigurationNode10 node in Node.Children)
                {
                    if (AddToXmlDocument(node, doc, currentElem))
                        wasAnyChildren = true;
                }
            }
            return wasAnyChildren;
        }

        /// <summary>
        /// Read a specified XmlNode into a the Configuration.
        /// </summary>
        /// <param name="node">Configuration where the node should be read into.</param>
        /// <param name="nodeToAdd">Xmlnode to add.</param>
        /// <param name="recursive">Should it read recursively.</param>
        public static void AddXmlNodeToConfigurationNode(IConfigurationNode10 node, XmlNode nodeToAdd, bool recursive)
        {
            if (nodeToAdd == null)
                return;

            // Attributes become value children of the node named after the attribute.
            foreach (XmlAttribute att in nodeToAdd.Attributes)
                node[att.Name].Value = att.Value;

            foreach (XmlNode child in nodeToAdd.ChildNodes)
            {
                if (child.HasChildNodes)
                {
                    // An element whose first child is text or CDATA is stored as a value, and any
                    // other children it has are ignored.
                    if (child.FirstChild.NodeType == XmlNodeType.Text || child.FirstChild.NodeType == XmlNodeType.CDATA)
                        node[child.Name].Value = child.InnerText;
                    else if (recursive)
                    {
                        IConfigurationNode10 child1 = node[child.Name];
                        AddXmlNodeToConfigurationNode(child1, child, recursive);

                    }
                    continue;
                }
                // An element written as a start and end tag with no content becomes an
                // empty-string value, while a self-closing "<x/>" is skipped.
                if (!child.OuterXml.EndsWith("/>"))
                    node[child.Name].Value = "";
            }
        }
    }
}
