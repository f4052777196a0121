using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Xml.Serialization;

namespace Falcon.FalconWebService
{
    // Client of the Falcon web service (SOAP 1.1, XmlSerializer), written from its callers: one
    // operation, GetUpdates, returning the changes of one coding file page by page.

    /// <summary>
    /// Kind of change of a code.
    /// </summary>
    [XmlType(Namespace = "http://tempuri.org/")]
    public enum CodeModificationFlags
    {
        Added,
        Changed,
        Removed
    }

    /// <summary>
    /// One change of a code: Value is the code's record in the full protobuf model.
    /// </summary>
    [XmlType(Namespace = "http://tempuri.org/")]
    public class CodeUpdate
    {
        public string Code { get; set; }

        [XmlElement(DataType = "base64Binary")]
        public byte[] Value { get; set; }

        public int CodingFileId { get; set; }

        public CodeModificationFlags ModificationFlag { get; set; }

        public DateTime UpdateEnd { get; set; }
    }

    [ServiceContract(Namespace = "http://tempuri.org/", ConfigurationName = "FalconWebService.FalconWebServiceSoap")]
    public interface FalconWebServiceSoap
    {
        [OperationContract(Action = "http://tempuri.org/GetUpdates", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        CodeUpdate[] GetUpdates(int codingFileId, DateTime fromDate, int pageNumber, int pageSize, bool isCodeFileExisted);
    }

    public partial class FalconWebServiceSoapClient : ClientBase<FalconWebServiceSoap>, FalconWebServiceSoap
    {
        public FalconWebServiceSoapClient(Binding binding, EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        {
        }

        public CodeUpdate[] GetUpdates(int codingFileId, DateTime fromDate, int pageNumber, int pageSize, bool isCodeFileExisted)
        {
            return Channel.GetUpdates(codingFileId, fromDate, pageNumber, pageSize, isCodeFileExisted);
        }
    }
}
