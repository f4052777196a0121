using System.ServiceModel;

namespace Galvelin.Common.Services.ErrorsNotificationService.RequestMakerServices.DNSService
{
    /// <summary>
    /// The ping contract of the error-report service; its endpoint comes from the application
    /// configuration.
    /// </summary>
    [ServiceContract(ConfigurationName = "DNSService.IDNService")]
    public interface IDNService
    {
        [OperationContract]
        void Ping(string licenseKey);
    }
}
