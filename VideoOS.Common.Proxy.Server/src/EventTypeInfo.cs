namespace VideoOS.Common.Proxy.Server
{
    using System;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42"), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://videoos.net/2/XProtectCSServerCommand"), System.Serializable, System.Diagnostics.DebuggerStepThroughAttribute, System.ComponentModel.DesignerCategoryAttribute("code")]
    public class EventTypeInfo
    {
        
        private Guid eventTypeIdField;
        
        private string nameField;
        
        private string descriptionField;

        public Guid EventTypeId
        {
            get
            {
                return this.eventTypeIdField;
            }
            set
            {
                this.eventTypeIdField = value;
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

        public string Description
        {
            get
            {
                return this.descriptionField;
            }
            set
            {
                this.descriptionField = value;
            }
        }
    }
}
