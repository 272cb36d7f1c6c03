namespace VideoOS.Common.Proxy.Server
{
    using System;

    /// <summary>
    /// Where a system event type comes from (SystemEventTypeInfo.EventSource): the server itself, or one
    /// of the devices that raise events, a camera or an input. System is the default value.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42"), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://videoos.net/2/XProtectCSServerCommand"), System.Serializable]
    public enum EventSource
    {
        System,
        Camera,
        Input,
    }
}
