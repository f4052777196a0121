namespace Galvelin.Connect.Services.Repositories.Database
{
	/// <summary>
	/// <see cref="AuthorizationDatabaseFields"/> provides table and field names of the Authorization table/entity.
	/// </summary>
	public class AuthorizationDatabaseFields
	{
		#region Database Field Name

		/// <summary>
		/// The unique id field name
		/// </summary>
		public const string FIELD_AUTHORIZATION_UNIQUE_ID = "authorizationuniqueid";

		/// <summary>
		/// The type field name
		/// </summary>
		public const string FIELD_AUTHORIZATION_TYPE = "authorizationtype";

		/// <summary>
		/// The id field name
		/// </summary>
		public const string FIELD_AUTHORIZATION_ID = "authorizationid";

		/// <summary>
		/// The id payer field-name
		/// </summary>
		public const string FIELD_AUTHORIZATION_ID_PAYER = "authorizationidpayer";

		/// <summary>
		/// The member id field name
		/// </summary>
		public const string FIELD_AUTHORIZATION_MEMBER_ID = "authorizationmemberid";

		/// <summary>
		/// The payer id field name
		/// </summary>
		public const string FIELD_AUTHORIZATION_PAYER_ID = "authorizationpayerid";

		/// <summary>
		/// The emirates identifier number field name
		/// </summary>
		public const string FIELD_AUTHORIZATION_EMIRATES_ID_NUMBER = "authorizationemiratesidnumber";

		/// <summary>
		/// The date ordered field name
		/// </summary>
		public const string FIELD_AUTHORIZATION_DATE_ORDERED = "authorizationdateordered";

		/// <summary>
		/// The header unique id field name
		/// </summary>
		public const string FIELD_AUTHORIZATION_HEADER_UNIQUE_ID = "authorizationheaderuniqueid";

		/// <summary>
		/// The upload date field name
		/// </summary>
		public const string FIELD_AUTHORIZATION_UPLOAD_DATE = "authorizationuploaddate";
		#endregion
	}
}
