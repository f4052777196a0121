namespace Galvelin.Connect.Services.Repositories.Database
{
	/// <summary>
	/// <see cref="ClaimDatabaseFields"/> provides table and field names of the Claim table/entity.
	/// </summary>
	public class ClaimDatabaseFields
	{
		#region Database Field Name

		/// <summary>
		/// The unique id field name
		/// </summary>
		public const string FIELD_CLAIM_UNIQUE_ID = "claimuniqueid";

		/// <summary>
		/// The id field name
		/// </summary>
		public const string FIELD_CLAIM_ID = "claimid";

		/// <summary>
		/// The id payer field name
		/// </summary>
		public const string FIELD_CLAIM_ID_PAYER = "claimidpayer";

		/// <summary>
		/// The member id field name
		/// </summary>
		public const string FIELD_CLAIM_MEMBER_ID = "claimmemberid";

		/// <summary>
		/// The payer id field name
		/// </summary>
		public const string FIELD_CLAIM_PAYER_ID = "claimpayerid";

		/// <summary>
		/// The provider id field name
		/// </summary>
		public const string FIELD_CLAIM_PROVIDER_ID = "claimproviderid";

		/// <summary>
		/// The Emirates ID Number field name
		/// </summary>
		public const string FIELD_CLAIM_EMIRATES_ID_NUMBER = "claimemiratesidnumber";

		/// <summary>
		/// The gross field name
		/// </summary>
		public const string FIELD_CLAIM_GROSS = "claimgross";

		/// <summary>
		/// The patient share field name
		/// </summary>
		public const string FIELD_CLAIM_PATIENT_SHARE = "claimpatientshare";

		/// <summary>
		/// The net field name
		/// </summary>
		public const string FIELD_CLAIM_NET = "claimnet";

		/// <summary>
		/// The payment reference field name
		/// </summary>
		public const string FIELD_CLAIM_PAYMENT_REFERENCE = "claimpaymentreference";

		/// <summary>
		/// The date settlement field name
		/// </summary>
		public const string FIELD_CLAIM_DATE_SETTLEMENT = "claimdatesettlement";

		/// <summary>
		/// The header unique id field name
		/// </summary>
		public const string FIELD_CLAIM_HEADER_UNIQUE_ID = "claimheaderuniqueid";

		/// <summary>
		/// The upload date field name
		/// </summary>
		public const string FIELD_CLAIM_UPLOAD_DATE = "claimuploaddate";
		#endregion
	}
}
