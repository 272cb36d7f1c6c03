namespace VideoOS.Common.Proxy.Server
{
    using System;
    using System.Xml;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42"), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://videoos.net/2/XProtectCSServerCommand"), System.Serializable, System.Diagnostics.DebuggerStepThroughAttribute, System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ViewGroupData
    {
        
        private int dataVersionField;
        
        private int xmlVersionField;
        
        private XmlNode viewGroupDataXmlField;

        public int DataVersion
        {
            get
            {
                return this.dataVersionField;
            }
            set
            {
                this.dataVersionField = value;
            }
        }

        public int XmlVersion
        {
            get
            {
                return this.xmlVersionField;
            }
            set
            {
                this.xmlVersionField = value;
            }
        }

        public XmlNode ViewGroupDataXml
        {
            get
            {
                return this.viewGroupDataXmlField;
            }
            set
            {
                this.viewGroupDataXmlField = value;
            }
        }
    }
}
