namespace VideoOS.Common.Proxy.Server
{
    using System;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42"), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://videoos.net/2/XProtectCSServerCommand"), System.Serializable, System.Diagnostics.DebuggerStepThroughAttribute, System.ComponentModel.DesignerCategoryAttribute("code")]
    public class MicrophoneSecurityInfo
    {
        
        private bool liveField;
        
        private bool browseField;
        
        private bool exportDatabaseField;

        public bool Live
        {
            get
            {
                return this.liveField;
            }
            set
            {
                this.liveField = value;
            }
        }

        public bool Browse
        {
            get
            {
                return this.browseField;
            }
            set
            {
                this.browseField = value;
            }
        }

        public bool ExportDatabase
        {
            get
            {
                return this.exportDatabaseField;
            }
            set
            {
                this.exportDatabaseField = value;
            }
        }
    }
}
