namespace VideoOS.Common.Proxy.Server
{
    using System;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42"), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://videoos.net/2/XProtectCSServerCommand"), System.Serializable, System.Diagnostics.DebuggerStepThroughAttribute, System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CustomSettingInfo
    {
        
        private Guid idField;
        
        private DateTime lastModifiedTimeField;
        
        private string lastModifiedUserField;

        public Guid Id
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }

        public DateTime LastModifiedTime
        {
            get
            {
                return this.lastModifiedTimeField;
            }
            set
            {
                this.lastModifiedTimeField = value;
            }
        }

        public string LastModifiedUser
        {
            get
            {
                return this.lastModifiedUserField;
            }
            set
            {
                this.lastModifiedUserField = value;
            }
        }
    }
}
