namespace VideoOS.Common.Proxy.Server
{
    using System;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42"), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://videoos.net/2/XProtectCSServerCommand"), System.Serializable, System.Diagnostics.DebuggerStepThroughAttribute, System.ComponentModel.DesignerCategoryAttribute("code")]
    public class LicenseInfo
    {
        
        private Guid licenseIdField;
        
        private string dataField;

        public Guid LicenseId
        {
            get
            {
                return this.licenseIdField;
            }
            set
            {
                this.licenseIdField = value;
            }
        }

        public string Data
        {
            get
            {
                return this.dataField;
            }
            set
            {
                this.dataField = value;
            }
        }
    }
}
