namespace VideoOS.Common.Proxy.Server
{
    using System;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42"), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://videoos.net/2/XProtectCSServerCommand"), System.Serializable, System.Diagnostics.DebuggerStepThroughAttribute, System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TimeDuration
    {
        
        private long microSecondsField;

        public long MicroSeconds
        {
            get
            {
                return this.microSecondsField;
            }
            set
            {
                this.microSecondsField = value;
            }
        }
    }
}
