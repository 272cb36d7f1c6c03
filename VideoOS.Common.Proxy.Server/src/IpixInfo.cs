namespace VideoOS.Common.Proxy.Server
{
    using System;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42"), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://videoos.net/2/XProtectCSServerCommand"), System.Serializable, System.Diagnostics.DebuggerStepThroughAttribute, System.ComponentModel.DesignerCategoryAttribute("code")]
    public class IpixInfo
    {
        
        private bool ipixEnabledField;
        
        private HemisphereInfo hemisphereField;
        
        private PositionInfo homepositionField;
        
        private bool ceilingMountedField;

        public bool IpixEnabled
        {
            get
            {
                return this.ipixEnabledField;
            }
            set
            {
                this.ipixEnabledField = value;
            }
        }

        public HemisphereInfo Hemisphere
        {
            get
            {
                return this.hemisphereField;
            }
            set
            {
                this.hemisphereField = value;
            }
        }

        public PositionInfo Homeposition
        {
            get
            {
                return this.homepositionField;
            }
            set
            {
                this.homepositionField = value;
            }
        }

        public bool CeilingMounted
        {
            get
            {
                return this.ceilingMountedField;
            }
            set
            {
                this.ceilingMountedField = value;
            }
        }
    }
}
