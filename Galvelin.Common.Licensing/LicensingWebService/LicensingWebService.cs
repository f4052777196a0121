namespace Galvelin.Common.Licensing.LicensingWebService {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.ComponentModel;
    using System.ServiceModel;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ValidateOnServer", WrapperNamespace="http://203.0.113.10:8152/", IsWrapped=true)]
    public partial class ValidateOnServerRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://203.0.113.10:8152/")]
        public Galvelin.Common.Licensing.LicensingWebService.AuthHeader AuthHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://203.0.113.10:8152/", Order=0)]
        public string licenseKey;
        
        public ValidateOnServerRequest() {
        }
        
        public ValidateOnServerRequest(Galvelin.Common.Licensing.LicensingWebService.AuthHeader AuthHeader, string licenseKey) {
            this.AuthHeader = AuthHeader;
            this.licenseKey = licenseKey;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ValidateOnServerResponse", WrapperNamespace="http://203.0.113.10:8152/", IsWrapped=true)]
    public partial class ValidateOnServerResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://203.0.113.10:8152/", Order=0)]
        public Galvelin.Common.Licensing.LicensingWebService.ValidationResult ValidateOnServerResult;
        
        public ValidateOnServerResponse() {
        }
        
        public ValidateOnServerResponse(Galvelin.Common.Licensing.LicensingWebService.ValidationResult ValidateOnServerResult) {
            this.ValidateOnServerResult = ValidateOnServerResult;
        }
    }
}
