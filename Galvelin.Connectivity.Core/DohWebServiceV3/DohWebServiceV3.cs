using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Runtime.Serialization;

namespace Galvelin.Connectivity.Core.DohWebServiceV3
{
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[DataContractAttribute(Namespace="https://www.shafafiya.org/v2/")]
	internal class UploadTransactionResponseBody
	{
		[DataMemberAttribute(Order=0)]
		public int UploadTransactionResult;
		
		[DataMemberAttribute(EmitDefaultValue=false, Order=1)]
		public string errorMessage;
		
		[DataMemberAttribute(EmitDefaultValue=false, Order=2)]
		public byte[] errorReport;
		
		[DataMemberAttribute(EmitDefaultValue=false, Order=3)]
		public string TransactionID;
		
		public UploadTransactionResponseBody() {}
		
		public UploadTransactionResponseBody(int UploadTransactionResult, string errorMessage, byte[] errorReport, string TransactionID)
		{
			this.UploadTransactionResult = UploadTransactionResult;
			this.errorMessage = errorMessage;
			this.errorReport = errorReport;
			this.TransactionID = TransactionID;
		}
	}
	
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[DataContractAttribute(Namespace="https://www.shafafiya.org/v2/")]
	internal class GetNewTransactionsResponseBody
	{
		[DataMemberAttribute(Order=0)]
		public int GetNewTransactionsResult;
		
		[DataMemberAttribute(EmitDefaultValue=false, Order=1)]
		public string xmlTransactions;
		
		[DataMemberAttribute(EmitDefaultValue=false, Order=2)]
		public string errorMessage;
		
		public GetNewTransactionsResponseBody() {}
		
		public GetNewTransactionsResponseBody(int GetNewTransactionsResult, string xmlTransactions, string errorMessage)
		{
			this.GetNewTransactionsResult = GetNewTransactionsResult;
			this.xmlTransactions = xmlTransactions;
			this.errorMessage = errorMessage;
		}
	}
	
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[DataContractAttribute(Namespace="https://www.shafafiya.org/v2/")]
	internal class SetTransactionDownloadedResponseBody
	{
		[DataMemberAttribute(Order=0)]
		public int SetTransactionDownloadedResult;
		
		[DataMemberAttribute(EmitDefaultValue=false, Order=1)]
		public string errorMessage;
		
		public SetTransactionDownloadedResponseBody() {}
		
		public SetTransactionDownloadedResponseBody(int SetTransactionDownloadedResult, string errorMessage)
		{
			this.SetTransactionDownloadedResult = SetTransactionDownloadedResult;
			this.errorMessage = errorMessage;
		}
	}
	
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[DataContractAttribute(Namespace="https://www.shafafiya.org/v2/")]
	internal class GetPrescriptionsResponseBody
	{
		[DataMemberAttribute(Order=0)]
		public int GetPrescriptionsResult;
		
		[DataMemberAttribute(EmitDefaultValue=false, Order=1)]
		public byte[] prescription;
		
		[DataMemberAttribute(EmitDefaultValue=false, Order=2)]
		public string errorMessage;
		
		public GetPrescriptionsResponseBody() {}
		
		public GetPrescriptionsResponseBody(int GetPrescriptionsResult, byte[] prescription, string errorMessage)
		{
			this.GetPrescriptionsResult = GetPrescriptionsResult;
			this.prescription = prescription;
			this.errorMessage = errorMessage;
		}
	}
	
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[DataContractAttribute(Namespace="https://www.shafafiya.org/v2/")]
	internal class AddDRGToEClaimResponseBody
	{
		[DataMemberAttribute(Order=0)]
		public int AddDRGToEClaimResult;
		
		[DataMemberAttribute(EmitDefaultValue=false, Order=1)]
		public byte[] drgFileContent;
		
		[DataMemberAttribute(EmitDefaultValue=false, Order=2)]
		public string drgFileName;
		
		[DataMemberAttribute(EmitDefaultValue=false, Order=3)]
		public byte[] auditFileContent;
		
		[DataMemberAttribute(EmitDefaultValue=false, Order=4)]
		public byte[] reportFileContent;
		
		[DataMemberAttribute(EmitDefaultValue=false, Order=5)]
		public string errorMessage;
		
		[DataMemberAttribute(EmitDefaultValue=false, Order=6)]
		public byte[] errorReport;
		
		public AddDRGToEClaimResponseBody() {}
		
		public AddDRGToEClaimResponseBody(int AddDRGToEClaimResult, byte[] drgFileContent, string drgFileName, byte[] auditFileContent, byte[] reportFileContent, string errorMessage, byte[] errorReport)
		{
			this.AddDRGToEClaimResult = AddDRGToEClaimResult;
			this.drgFileContent = drgFileContent;
			this.drgFileName = drgFileName;
			this.auditFileContent = auditFileContent;
			this.reportFileContent = reportFileContent;
			this.errorMessage = errorMessage;
			this.errorReport = errorReport;
		}
	}
	
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[DataContractAttribute(Namespace="https://www.shafafiya.org/v2/")]
	internal class CheckForNewPriorAuthorizationTransactionsResponseBody
	{
		[DataMemberAttribute(Order=0)]
		public int CheckForNewPriorAuthorizationTransactionsResult;
		
		[DataMemberAttribute(EmitDefaultValue=false, Order=1)]
		public string errorMessage;
		
		public CheckForNewPriorAuthorizationTransactionsResponseBody() {}
		
		public CheckForNewPriorAuthorizationTransactionsResponseBody(int CheckForNewPriorAuthorizationTransactionsResult, string errorMessage)
		{
			this.CheckForNewPriorAuthorizationTransactionsResult = CheckForNewPriorAuthorizationTransactionsResult;
			this.errorMessage = errorMessage;
		}
	}
}
