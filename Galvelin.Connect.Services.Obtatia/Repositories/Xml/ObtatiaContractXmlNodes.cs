/*
 * Extends the shared contract tag names with OBTATIA elements for premiums, policy and product
 * identity, enrollment and deletion dates, fees and per-benefit copays. Readers and writers can
 * then use one constant per tag.
 */
using Galvelin.Connect.Services.Repositories.Xml;

namespace Galvelin.Connect.Services.Obtatia.Repositories.Xml
{
	/// <summary>
	/// OBTATIA contract tag names added to the shared contract node names, covering premiums, policy
	/// identity, enrollment dates, fees and copays per benefit area.
	/// </summary>
	public class ObtatiaContractXmlNodes : ContractXmlNodes
	{
		/// <summary>
		/// NetPremium and ActualPremium are distinct tags, so each needs its own constant when it
		/// is read or written.
		/// </summary>
		public const string NODE_NET_PREMIUM = "NetPremium";
		public const string NODE_POLICY_SEQUENCE = "PolicySequence";
		public const string NODE_PRODUCT_ORIGIN = "ProductOrigin";
		public const string NODE_PRODUCT_CODE = "ProductCode";
		public const string NODE_PRODUCT_ID = "ProductID";
		public const string NODE_POLICY_ID = "PolicyID";
		public const string NODE_TOP_UP_POLICY = "TopUpPolicy";
		public const string NODE_ENROLLMENT_DATE = "EnrollmentDate";
		public const string NODE_DELETION_DATE = "DeletionDate";
		public const string NODE_ACTUAL_PREMIUM = "ActualPremium";
		public const string NODE_INTERMEDIARY_FEE = "IntermediaryFee";
		/// <summary>
		/// TPAFeeType and TPAFee are separate elements, so the fee type is kept apart from the fee
		/// value.
		/// </summary>
		public const string NODE_TPA_FEE_TYPE = "TPAFeeType";
		public const string NODE_TPA_FEE = "TPAFee";
		/// <summary>
		/// There is one copay tag per benefit area, from IPCopay through MaternityCopay.
		/// </summary>
		public const string NODE_IP_COPAY = "IPCopay";
		public const string NODE_OP_COPAY = "OPCopay";
		public const string NODE_OP_CONSULTATION_COPAY = "OPConsultationCopay";
		public const string NODE_PHARMACY_COPAY = "PharmacyCopay";
		public const string NODE_DENTAL_COPAY = "DentalCopay";
		public const string NODE_OPTICAL_COPAY = "OpticalCopay";
		public const string NODE_MATERNITY_COPAY = "MaternityCopay";
	}
}
