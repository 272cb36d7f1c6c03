namespace VideoOS.Common.Proxy.Server
{
    using System;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42"), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://videoos.net/2/XProtectCSServerCommand"), System.Serializable, System.Diagnostics.DebuggerStepThroughAttribute, System.ComponentModel.DesignerCategoryAttribute("code")]
    public class HemisphereInfo
    {
        
        private double radiusXField;
        
        private double radiusYField;
        
        private double centerXField;
        
        private double centerYField;

        public double RadiusX
        {
            get
            {
                return this.radiusXField;
            }
            set
            {
                this.radiusXField = value;
            }
        }

        public double RadiusY
        {
            get
            {
                return this.radiusYField;
            }
            set
            {
                this.radiusYField = value;
            }
        }

        public double CenterX
        {
            get
            {
                return this.centerXField;
            }
            set
            {
                this.centerXField = value;
            }
        }

        public double CenterY
        {
            get
            {
                return this.centerYField;
            }
            set
            {
                this.centerYField = value;
            }
        }
    }
}
