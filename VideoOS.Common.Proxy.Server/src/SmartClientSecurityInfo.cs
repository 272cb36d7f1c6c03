namespace VideoOS.Common.Proxy.Server
{
    using System;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42"), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://videoos.net/2/XProtectCSServerCommand"), System.Serializable, System.Diagnostics.DebuggerStepThroughAttribute, System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SmartClientSecurityInfo
    {
        
        private bool smartClientLiveField;
        
        private bool smartClientBrowseField;
        
        private bool smartClientSetupField;

        public bool SmartClientLive
        {
            get
            {
                return this.smartClientLiveField;
            }
            set
            {
                this.smartClientLiveField = value;
            }
        }

        public bool SmartClientBrowse
        {
            get
            {
                return this.smartClientBrowseField;
            }
            set
            {
                this.smartClientBrowseField = value;
            }
        }

        public bool SmartClientSetup
        {
            get
            {
                return this.smartClientSetupField;
            }
            set
            {
                this.smartClientSetupField = value;
            }
        }
    }
}
