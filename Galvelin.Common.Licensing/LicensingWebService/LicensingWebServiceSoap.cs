namespace Galvelin.Common.Licensing.LicensingWebService
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://203.0.113.10:8152/", ConfigurationName="LicensingWebService.LicensingWebServiceSoap")]
    public interface LicensingWebServiceSoap
    {
        [System.ServiceModel.OperationContractAttribute(Action="http://203.0.113.10:8152/GetServerDate", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.DateTime GetServerDate();

        [System.ServiceModel.OperationContractAttribute(Action="http://203.0.113.10:8152/ValidateOnServer", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Galvelin.Common.Licensing.LicensingWebService.ValidateOnServerResponse ValidateOnServer(Galvelin.Common.Licensing.LicensingWebService.ValidateOnServerRequest request);
    }

    /// <summary>
    /// SOAP header of ValidateOnServer: the credentials and OS version, encrypted with the call's
    /// keys; Session and Auth carry those keys, wrapped with the server's public key.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://203.0.113.10:8152/")]
    public partial class AuthHeader
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string Username { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Password { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string Session { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string Auth { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string OsVersion { get; set; }
    }

    /// <summary>
    /// Answer of ValidateOnServer: ValidationStatus is the encrypted JSON of the validation result,
    /// Session and Auth the wrapped keys to decrypt it.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://203.0.113.10:8152/")]
    public partial class ValidationResult
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string Session { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Auth { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string ValidationStatus { get; set; }
    }
}
