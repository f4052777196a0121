// The OBTATIA member registration web service contract and client (a WCF service on BasicHttpBinding),
// written from the calls of ObtatiaMembersWebService. Its contract name and XML namespaces are not
// known: the WCF defaults (http://tempuri.org/) are used here and by stubs/PostOfficeServer.
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace Galvelin.Connectivity.Core.ObtatiaMembersWebServiceClient
{
    [ServiceContract(Namespace = "http://tempuri.org/", ConfigurationName = "ObtatiaMembersWebServiceClient.IMemberRegistration")]
    internal interface IMemberRegistration
    {
        [OperationContract(Action = "http://tempuri.org/IMemberRegistration/UploadMemberRegistration",
            ReplyAction = "http://tempuri.org/IMemberRegistration/UploadMemberRegistrationResponse")]
        MemberRegistrationResult UploadMemberRegistration(string login, string pwd, byte[] fileContent);
    }

    /// <summary>
    /// The answer of an upload: the reply code, the id given to the stored file, and the errors found.
    /// </summary>
    [DataContract(Namespace = "http://tempuri.org/")]
    internal class MemberRegistrationResult
    {
        [DataMember(Order = 0)]
        public int Result { get; set; }

        [DataMember(EmitDefaultValue = false, Order = 1)]
        public string FileId { get; set; }

        [DataMember(EmitDefaultValue = false, Order = 2)]
        public byte[] ErrorReport { get; set; }

        [DataMember(EmitDefaultValue = false, Order = 3)]
        public string ErrorMessage { get; set; }
    }

    internal class MemberRegistrationClient : ClientBase<IMemberRegistration>, IMemberRegistration
    {
        public MemberRegistrationClient(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress)
        {
        }

        public MemberRegistrationResult UploadMemberRegistration(string login, string pwd, byte[] fileContent)
        {
            return Channel.UploadMemberRegistration(login, pwd, fileContent);
        }
    }
}
