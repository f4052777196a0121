namespace Galvelin.Connect.Services.Repositories.Database
{
	/// <summary>
	/// <see cref="ActivityDatabaseFields"/> provides table and field names of the Activity table/entity.
	/// </summary>
	public class ActivityDatabaseFields
	{
		#region Database Field Name

		/// <summary>
		/// The unique id field name
		/// </summary>
		public const string FIELD_ACTIVITY_UNIQUE_ID = "activityuniqueid";

		/// <summary>
		/// The id field name
		/// </summary>
		public const string FIELD_ACTIVITY_ID = "activityid";

		/// <summary>
		/// The start field name
		/// </summary>
		public const string FIELD_ACTIVITY_START = "activitystart";

		/// <summary>
		/// The type field name
		/// </summary>
		public const string FIELD_ACTIVITY_TYPE = "activitytype";

		/// <summary>
		/// The code field name
		/// </summary>
		public const string FIELD_ACTIVITY_CODE = "activitycode";

		/// <summary>
		/// The quantity field name
		/// </summary>
		public const string FIELD_ACTIVITY_QUANTITY = "activityquantity";

		/// <summary>
		/// The net field name
		/// </summary>
		public const string FIELD_ACTIVITY_NET = "activitynet";

		/// <summary>
		/// The list field name
		/// </summary>
		public const string FIELD_ACTIVITY_LIST = "activitylist";

		/// <summary>
		/// The gross field name
		/// </summary>
		public const string FIELD_ACTIVITY_GROSS = "activitygross";

		/// <summary>
		/// The patient share field name
		/// </summary>
		public const string FIELD_ACTIVITY_PATIENT_SHARE = "activitypatientshare";

		/// <summary>
		/// The ordering clinician field name
		/// </summary>
		public const string FIELD_ACTIVITY_ORDERING_CLINICIAN = "activityorderingclinician";

		/// <summary>
		/// The clinician field name
		/// </summary>
		public const string FIELD_ACTIVITY_CLINICIAN = "activityclinician";

		/// <summary>
		/// The prior authorization id field name
		/// </summary>
		public const string FIELD_ACTIVITY_PRIOR_AUTHORIZATION_ID = "activitypriorauthorizationid";

		/// <summary>
		/// The payment amount field name
		/// </summary>
		public const string FIELD_ACTIVITY_PAYMENT_AMOUNT = "activitypaymentamount";

		/// <summary>
		/// The denial code field name
		/// </summary>
		public const string FIELD_ACTIVITY_DENIAL_CODE = "activitydenialcode";

		/// <summary>
		/// The claim unique id field name
		/// </summary>
		public const string FIELD_ACTIVITY_CLAIM_UNIQUE_ID = "activityclaimuniqueid";

		/// <summary>
		/// The authorization unique id field name
		/// </summary>
		public const string FIELD_ACTIVITY_AUTHORIZATION_UNIQUE_ID = "activityauthorizationuniqueid";

		/// <summary>
		/// The header unique id field name
		/// </summary>
		public const string FIELD_ACTIVITY_HEADER_UNIQUE_ID = "activityheaderuniqueid";

		/// <summary>
		/// The upload date field name
		/// </summary>
		public const string FIELD_ACTIVITY_UPLOAD_DATE = "activityuploaddate";
		#endregion
	}
}
