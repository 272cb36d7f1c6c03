namespace VideoOS.Common.Proxy.Server
{
    using System;

    /// <summary>
    /// Whose a view group is (ViewGroupInfo.ViewGroupType): the user's own, or shared with all users.
    /// Private is the default value.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42"), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://videoos.net/2/XProtectCSServerCommand"), System.Serializable]
    public enum ViewGroupType
    {
        Private,
        Shared,
    }
}
