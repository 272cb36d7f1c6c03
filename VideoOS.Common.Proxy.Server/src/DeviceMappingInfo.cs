namespace VideoOS.Common.Proxy.Server
{
    using System;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42"), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://videoos.net/2/XProtectCSServerCommand"), System.Serializable, System.Diagnostics.DebuggerStepThroughAttribute, System.ComponentModel.DesignerCategoryAttribute("code")]
    public class DeviceMappingInfo
    {
        
        private Guid deviceAField;
        
        private Guid deviceBField;

        public Guid DeviceA
        {
            get
            {
                return this.deviceAField;
            }
            set
            {
                this.deviceAField = value;
            }
        }

        public Guid DeviceB
        {
            get
            {
                return this.deviceBField;
            }
            set
            {
                this.deviceBField = value;
            }
        }
    }
}
