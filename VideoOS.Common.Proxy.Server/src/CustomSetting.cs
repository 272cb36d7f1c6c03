namespace VideoOS.Common.Proxy.Server
{
    using System;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42"), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://videoos.net/2/XProtectCSServerCommand"), System.Serializable, System.Diagnostics.DebuggerStepThroughAttribute, System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CustomSetting
    {
        
        private CustomSettingInfo customSettingInfoField;
        
        private CustomSettingData customSettingDataField;

        public CustomSettingInfo CustomSettingInfo
        {
            get
            {
                return this.customSettingInfoField;
            }
            set
            {
                this.customSettingInfoField = value;
            }
        }

        public CustomSettingData CustomSettingData
        {
            get
            {
                return this.customSettingDataField;
            }
            set
            {
                this.customSettingDataField = value;
            }
        }
    }
}
