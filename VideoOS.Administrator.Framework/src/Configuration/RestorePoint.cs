//This RestorePoint class is implemented in the Framework module, since it interacts with the Framework ConfigurationManager

using System.Collections.Generic;
using System.Xml;
using VideoOS.Administrator.PluginInterfaces;
using VideoOS.Administrator.Configuration;
using System;
using System.Windows.Forms;
using System.Globalization;

namespace VideoOS.Administrator.Framework.Configuration
{
    /// <summary>
    /// RestorePoint class allows you to restore the configuration to the state the RestorePoint was in when it was created
    /// </summary>
    public class RestorePoint : IRestorePoint10
    {
        /// <summary>
        /// Child restore points in load order. The last entry is treated as the newest by
        /// GetLastChildRestorePoint.
        /// </summary>
        internal List<RestorePoint> RestorePoints = new List<RestorePoint>();

        /// <summary>
        /// Weak reference, so a loaded node tree can be garbage collected and reloaded from XmlFile
        /// when needed.
        /// </summary>
        private WeakReference RootNode = new WeakReference(null);

        #region IRestorePoint Members
        /// <summary>
        /// Timestamp for when the restorepoint was created
        /// </summary>
        public DateTime Timestamp { get; internal set; }

        /// <summary>
        /// User provided Description of the restore point.
        /// </summary>
        /// <value>The description.</value>
        public string Description { get; internal set; }

        /// <summary>
        /// Restore the configuration to the state it was when the RestorePoint was created
        /// </summary>
        public void Restore()
        {
            FrameworkManagers.ConfigurationManager.Restore(this);
        }

        IEnumerable<IRestorePoint10> IRestorePoint10.RestorePoints
        {
            get
            {
                foreach (RestorePoint RestorePoint in RestorePoints)
                {
                    yield return RestorePoint;
                }
            }
        }

        #endregion

        /// <summary>
        /// XML file where the node structure part of the restore point is stored
        /// </summary>
        public string XmlFile { get; internal set; }
        /// <summary>
        /// Points to the RestorePoint one level higher (or null, if this is a root RestorePoint)
        /// </summary>
        public RestorePoint Parent { get; internal set; }

        //Load from XML
        internal bool Load(XmlElement RestorePointNode)
        {
            XmlElement XmlFileElement = RestorePointNode["XmlFile"];
            XmlElement TimestampElement = RestorePointNode["Timestamp"];
            // Both XmlFile and Timestamp are required. Without them the element is rejected and
            // its children are not read.
            if (XmlFileElement != null && TimestampElement != null)
            {
                XmlFile = XmlFileElement.InnerText;

                XmlElement DescriptionElement = RestorePointNode["Description"];
                Description = DescriptionElement == null ? "" : DescriptionElement.InnerText;

                // The timestamp must match this exact invariant format, e.g.
                // 2010-03-04-13-05-09-123. Any other text throws FormatException.
                Timestamp = DateTime.ParseExact(TimestampElement.InnerText, "yyyy-MM-dd-HH-mm-ss-fff", CultureInfo.InvariantCulture);
                foreach (XmlElement ChildRestorePointNode in RestorePointNode.SelectNodes("RestorePoint"))
                {
                    RestorePoint ChildRestorePoint = new RestorePoint();
                    ChildRestorePoint.Parent = this;
                    // Invalid children are skipped silently, while valid siblings are kept.
                    if (ChildRestorePoint.Load(ChildRestorePointNode))
                        RestorePoints.Add(ChildRestorePoint);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Gives access to the node structure, which was stored in the RestorePoint
        /// </summary>
        /// <returns></returns>
        public IConfigurationNode10 GetRootNode()
        {
            // Reuse the tree if it has not been collected yet. Otherwise rebuild it from the file.
            ConfigurationNode Root = RootNode.Target as ConfigurationNode;
            if (Root == null)
            {
                Root = new ConfigurationNode(null, "");
                XmlNode ConfigurationNode = FrameworkManagers.ConfigurationManager.LoadConfigurationFile(XmlFile);
                ConfigurationHelperMethods.AddXmlNodeToConfigurationNode(Root, ConfigurationNode, true);
                RootNode = new WeakReference(Root);
            }
            return Root;
        }

        /// <summary>
        /// With Recursive it follows the last child downward and returns this point when there are
        /// no children. Without it, an empty list throws ArgumentOutOfRangeException.
        /// </summary>
        internal RestorePoint GetLastChildRestorePoint(bool Recursive)
        {
            if (Recursive)
            {
                if (RestorePoints.Count == 0)
                    return this;

                return RestorePoints[RestorePoints.Count-1].GetLastChildRestorePoint(Recursive);
            }

            return RestorePoints[RestorePoints.Count-1];
        }
    }
}
