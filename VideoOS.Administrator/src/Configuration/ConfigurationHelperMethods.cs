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
                // NodeName of a value node has no "/" suffix; names that are no XML names (a
                // space, a leading digit) are written encoded and decoded again when read.
                XmlElement e = doc.CreateElement(XmlConvert.EncodeLocalName(Node.NodeName));
                e.InnerText = Node.Value;
                currentElem.AppendChild(e);
                return true;
            }

            bool wasAnyChildren = false;
            // A name that is only "/" marks the top node; its children are written into
            // currentElem with no wrapping element.
            if (Node.NodeName.Replace("/","") != "")
            {
                XmlElement e = doc.CreateElement(XmlConvert.EncodeLocalName(Node.NodeName.Replace("/", "")));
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
                // Comments and stray text between elements are no settings.
                if (child.NodeType != XmlNodeType.Element)
                    continue;
                string name = XmlConvert.DecodeName(child.Name);
                if (child.HasChildNodes)
                {
                    // An element whose first child is text or CDATA, or that holds no elements
                    // (text after a comment), is stored as a value, and any other children it has
                    // are ignored.
                    if (child.FirstChild.NodeType == XmlNodeType.Text || child.FirstChild.NodeType == XmlNodeType.CDATA || child.SelectSingleNode("*") == null)
                        node[name].Value = child.InnerText;
                    else if (recursive)
                    {
                        AddXmlNodeToConfigurationNode(node[name], child, recursive);

                    }
                    continue;
                }
                // Read recursively, an element with attributes and no content is a section of its
                // attributes. Otherwise an element written as a start and end tag with no content
                // becomes an empty-string value, while a self-closing "<x/>" is skipped.
                if (recursive && child.Attributes.Count > 0)
                    AddXmlNodeToConfigurationNode(node[name], child, recursive);
                else if (!child.OuterXml.EndsWith("/>"))
                    node[name].Value = "";
            }
        }
    }
}
