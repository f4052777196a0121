namespace Galvelin.Connect.Services.Repositories.Database
{
	/// <summary>
	/// <see cref="ResubmissionDatabaseFields"/> provides table and field names of the Resubmission table/entity.
	/// </summary>
	public class ResubmissionDatabaseFields
	{
		#region Database Field Name

		/// <summary>
		/// The unique id field name
		/// </summary>
		public const string FIELD_RESUBMISSION_UNIQUE_ID = "resubmissionuniqueid";

		/// <summary>
		/// The type field name
		/// </summary>
		public const string FIELD_RESUBMISSION_TYPE = "resubmissiontype";

		/// <summary>
		/// The comment field name
		/// </summary>
		public const string FIELD_RESUBMISSION_COMMENT = "resubmissioncomment";

		/// <summary>
		/// The attachment field name
		/// </summary>
		public const string FIELD_RESUBMISSION_ATTACHMENT = "resubmissionattachment";

		/// <summary>
		/// The attachment content field name
		/// </summary>
		public const string FIELD_RESUBMISSION_ATTACHMENT_CONTENT = "resubmissionattachmentcontent";

		/// <summary>
		/// The claim unique id field name
		/// </summary>
		public const string FIELD_RESUBMISSION_CLAIM_UNIQUE_ID = "resubmissionclaimuniqueid";

		/// <summary>
		/// The authorization unique id field name
		/// </summary>
		public const string FIELD_RESUBMISSION_AUTHORIZATION_UNIQUE_ID = "resubmissionauthorizationuniqueid";

		/// <summary>
		/// The header unique id field name
		/// </summary>
		public const string FIELD_RESUBMISSION_HEADER_UNIQUE_ID = "resubmissionheaderuniqueid";

		/// <summary>
		/// The upload date field name
		/// </summary>
		public const string FIELD_RESUBMISSION_UPLOAD_DATE = "resubmissionuploaddate";
		#endregion
	}
}
