using System.CodeDom.Compiler;
using System.Diagnostics;
using System.ServiceModel;

namespace Galvelin.Common.Services.ErrorsNotificationService.RequestMakerServices.DNSService
{
    [DebuggerStepThrough()]
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class DNServiceClient : System.ServiceModel.ClientBase<IDNService>, IDNService
    {
        
        public DNServiceClient()
        {

        }
        
        public DNServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName)
        {

        }
        
        public DNServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {

        }
        
        public DNServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {

        }
        
        public DNServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress)
        {

        }
        
        public void Ping(string licenseKey)
        {
            base.Channel.Ping(licenseKey);
        }
        
    }
}
