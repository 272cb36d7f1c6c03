namespace VideoOS.Common.Proxy.Server
{
    using System;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42"), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://videoos.net/2/XProtectCSServerCommand"), System.Serializable, System.Diagnostics.DebuggerStepThroughAttribute, System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ViewGroup
    {
        
        private ViewGroupInfo viewGroupInfoField;
        
        private ViewGroupData viewGroupDataField;

        public ViewGroupInfo ViewGroupInfo
        {
            get
            {
                return this.viewGroupInfoField;
            }
            set
            {
                this.viewGroupInfoField = value;
            }
        }

        public ViewGroupData ViewGroupData
        {
            get
            {
                return this.viewGroupDataField;
            }
            set
            {
                this.viewGroupDataField = value;
            }
        }
    }
}
