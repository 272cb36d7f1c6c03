namespace VideoOS.Common.Proxy.Server
{
    using System;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42"), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://videoos.net/2/XProtectCSServerCommand"), System.Serializable, System.Diagnostics.DebuggerStepThroughAttribute, System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CapabilityInfo
    {
        
        private Guid capabilityIdField;
        
        private string nameField;
        
        private bool absoluteField;
        
        private bool relativeField;
        
        private bool startField;
        
        private bool stopField;
        
        private bool speedField;
        
        private bool automaticField;

        public Guid CapabilityId
        {
            get
            {
                return this.capabilityIdField;
            }
            set
            {
                this.capabilityIdField = value;
            }
        }

        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        public bool Absolute
        {
            get
            {
                return this.absoluteField;
            }
            set
            {
                this.absoluteField = value;
            }
        }

        public bool Relative
        {
            get
            {
                return this.relativeField;
            }
            set
            {
                this.relativeField = value;
            }
        }

        public bool Start
        {
            get
            {
                return this.startField;
            }
            set
            {
                this.startField = value;
            }
        }

        public bool Stop
        {
            get
            {
                return this.stopField;
            }
            set
            {
                this.stopField = value;
            }
        }

        public bool Speed
        {
            get
            {
                return this.speedField;
            }
            set
            {
                this.speedField = value;
            }
        }

        public bool Automatic
        {
            get
            {
                return this.automaticField;
            }
            set
            {
                this.automaticField = value;
            }
        }
    }
}
