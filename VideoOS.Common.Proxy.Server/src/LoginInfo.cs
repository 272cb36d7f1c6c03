namespace VideoOS.Common.Proxy.Server
{
    using System;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42"), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://videoos.net/2/XProtectCSServerCommand"), System.Serializable, System.Diagnostics.DebuggerStepThroughAttribute, System.ComponentModel.DesignerCategoryAttribute("code")]
    public class LoginInfo
    {
        
        private string tokenField;
        
        private DateTime registrationTimeField;
        
        private TimeDuration timeToLiveField;

        public string Token
        {
            get
            {
                return this.tokenField;
            }
            set
            {
                this.tokenField = value;
            }
        }

        public DateTime RegistrationTime
        {
            get
            {
                return this.registrationTimeField;
            }
            set
            {
                this.registrationTimeField = value;
            }
        }

        public TimeDuration TimeToLive
        {
            get
            {
                return this.timeToLiveField;
            }
            set
            {
                this.timeToLiveField = value;
            }
        }
    }
}
