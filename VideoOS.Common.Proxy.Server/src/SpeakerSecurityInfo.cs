namespace VideoOS.Common.Proxy.Server
{
    using System;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42"), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://videoos.net/2/XProtectCSServerCommand"), System.Serializable, System.Diagnostics.DebuggerStepThroughAttribute, System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SpeakerSecurityInfo
    {
        
        private bool liveField;
        
        private bool browseField;
        
        private bool speakField;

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

        public bool Speak
        {
            get
            {
                return this.speakField;
            }
            set
            {
                this.speakField = value;
            }
        }
    }
}
