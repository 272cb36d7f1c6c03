namespace VideoOS.Common.Proxy.Server
{
    using System;
    using System.Xml;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42"), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://videoos.net/2/XProtectCSServerCommand"), System.Serializable, System.Diagnostics.DebuggerStepThroughAttribute, System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CustomSettingData
    {
        
        private int dataVersionField;
        
        private XmlNode customSettingDataXmlField;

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

        public XmlNode CustomSettingDataXml
        {
            get
            {
                return this.customSettingDataXmlField;
            }
            set
            {
                this.customSettingDataXmlField = value;
            }
        }
    }
}
