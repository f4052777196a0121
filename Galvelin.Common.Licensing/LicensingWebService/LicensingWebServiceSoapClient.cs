namespace Galvelin.Common.Licensing.LicensingWebService
{
    using System.Diagnostics;
    using System.ServiceModel;
    using System.CodeDom.Compiler;
    using System;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class LicensingWebServiceSoapClient : System.ServiceModel.ClientBase<LicensingWebServiceSoap>, LicensingWebServiceSoap
    {
        
        public LicensingWebServiceSoapClient()
        {
        }
        
        public LicensingWebServiceSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName)
        {
        }
        
        public LicensingWebServiceSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public LicensingWebServiceSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public LicensingWebServiceSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress)
        {
        }
        
        public System.DateTime GetServerDate()
        {
            return base.Channel.GetServerDate();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Galvelin.Common.Licensing.LicensingWebService.ValidateOnServerResponse Galvelin.Common.Licensing.LicensingWebService.LicensingWebServiceSoap.ValidateOnServer(Galvelin.Common.Licensing.LicensingWebService.ValidateOnServerRequest request)
        {
            return base.Channel.ValidateOnServer(request);
        }
        
        public Galvelin.Common.Licensing.LicensingWebService.ValidationResult ValidateOnServer(Galvelin.Common.Licensing.LicensingWebService.AuthHeader AuthHeader, string licenseKey)
        {
            Galvelin.Common.Licensing.LicensingWebService.ValidateOnServerRequest inValue = new Galvelin.Common.Licensing.LicensingWebService.ValidateOnServerRequest();
            inValue.AuthHeader = AuthHeader;
            inValue.licenseKey = licenseKey;
            Galvelin.Common.Licensing.LicensingWebService.ValidateOnServerResponse retVal = ((Galvelin.Common.Licensing.LicensingWebService.LicensingWebServiceSoap)(this)).ValidateOnServer(inValue);
            return retVal.ValidateOnServerResult;
        }
    }
}
