namespace VideoOS.Common.Proxy.Server
{
    using System;
    using System.Xml.Serialization;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AlertTypeGroupInfo))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(InputGroupInfo))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OutputGroupInfo))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MicrophoneGroupInfo))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SpeakerGroupInfo))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EventTypeGroupInfo))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CameraGroupInfo))]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://videoos.net/2/XProtectCSServerCommand")]
    public abstract class GroupInfo
    {
        
        private System.Guid groupIdField;
        
        private string nameField;

        private string descriptionField;

        public System.Guid GroupId
        {
            get
            {
                return this.groupIdField;
            }
            set
            {
                this.groupIdField = value;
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://videoos.net/2/XProtectCSServerCommand")]
    public class InputGroupInfo : GroupInfo
    {
        
        private InputGroupInfo[] inputGroupsField;
        
        private System.Guid[] inputsField;

        public InputGroupInfo[] InputGroups
        {
            get
            {
                return this.inputGroupsField;
            }
            set
            {
                this.inputGroupsField = value;
            }
        }

        public System.Guid[] Inputs
        {
            get
            {
                return this.inputsField;
            }
            set
            {
                this.inputsField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://videoos.net/2/XProtectCSServerCommand")]
    public class OutputGroupInfo : GroupInfo
    {
        
        private OutputGroupInfo[] outputGroupsField;
        
        private System.Guid[] outputsField;

        public OutputGroupInfo[] OutputGroups
        {
            get
            {
                return this.outputGroupsField;
            }
            set
            {
                this.outputGroupsField = value;
            }
        }

        public System.Guid[] Outputs
        {
            get
            {
                return this.outputsField;
            }
            set
            {
                this.outputsField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://videoos.net/2/XProtectCSServerCommand")]
    public class MicrophoneGroupInfo : GroupInfo
    {
        
        private MicrophoneGroupInfo[] microphoneGroupsField;
        
        private System.Guid[] microphonesField;

        public MicrophoneGroupInfo[] MicrophoneGroups
        {
            get
            {
                return this.microphoneGroupsField;
            }
            set
            {
                this.microphoneGroupsField = value;
            }
        }

        public System.Guid[] Microphones
        {
            get
            {
                return this.microphonesField;
            }
            set
            {
                this.microphonesField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://videoos.net/2/XProtectCSServerCommand")]
    public class SpeakerGroupInfo : GroupInfo
    {
        
        private SpeakerGroupInfo[] speakerGroupsField;
        
        private System.Guid[] speakersField;

        public SpeakerGroupInfo[] SpeakerGroups
        {
            get
            {
                return this.speakerGroupsField;
            }
            set
            {
                this.speakerGroupsField = value;
            }
        }

        public System.Guid[] Speakers
        {
            get
            {
                return this.speakersField;
            }
            set
            {
                this.speakersField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://videoos.net/2/XProtectCSServerCommand")]
    public class EventTypeGroupInfo : GroupInfo
    {
        
        private EventTypeGroupInfo[] eventTypeGroupsField;
        
        private System.Guid[] eventTypesField;

        public EventTypeGroupInfo[] EventTypeGroups
        {
            get
            {
                return this.eventTypeGroupsField;
            }
            set
            {
                this.eventTypeGroupsField = value;
            }
        }

        public System.Guid[] EventTypes
        {
            get
            {
                return this.eventTypesField;
            }
            set
            {
                this.eventTypesField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://videoos.net/2/XProtectCSServerCommand")]
    public class AlertTypeGroupInfo : GroupInfo
    {
        
        private AlertTypeGroupInfo[] alertTypeGroupsField;
        
        private System.Guid[] alertTypesField;

        public AlertTypeGroupInfo[] AlertTypeGroups
        {
            get
            {
                return this.alertTypeGroupsField;
            }
            set
            {
                this.alertTypeGroupsField = value;
            }
        }

        public System.Guid[] AlertTypes
        {
            get
            {
                return this.alertTypesField;
            }
            set
            {
                this.alertTypesField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://videoos.net/2/XProtectCSServerCommand")]
    public class CameraGroupInfo : GroupInfo
    {
        
        private CameraGroupInfo[] cameraGroupsField;
        
        private System.Guid[] camerasField;

        public CameraGroupInfo[] CameraGroups
        {
            get
            {
                return this.cameraGroupsField;
            }
            set
            {
                this.cameraGroupsField = value;
            }
        }

        public System.Guid[] Cameras
        {
            get
            {
                return this.camerasField;
            }
            set
            {
                this.camerasField = value;
            }
        }
    }
}
