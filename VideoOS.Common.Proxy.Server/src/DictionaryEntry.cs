namespace VideoOS.Common.Proxy.Server
{
    using System;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42"),
     System.Xml.Serialization.XmlTypeAttribute(Namespace="http://videoos.net/2/XProtectCSServerCommand"), System.Serializable, 
     System.Diagnostics.DebuggerStepThroughAttribute, System.ComponentModel.DesignerCategoryAttribute("code")]
    public class DictionaryEntry
    {
        
        private object keyField;
        
        private object valueField;

        public object Key
        {
            get
            {
                return this.keyField;
            }
            set
            {
                this.keyField = value;
            }
        }

        public object Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }
}
