namespace Galvelin.Connect.Services.Repositories.Database
{
	/// <summary>
	/// <see cref="HeaderDatabaseFields"/> provides table and field names of the Header table/entity.
	/// </summary>
	public class HeaderDatabaseFields
	{
		#region Database Field Name

		/// <summary>
		/// The unique id field name
		/// </summary>
		public const string FIELD_HEADER_UNIQUE_ID = "headeruniqueid";

		/// <summary>
		/// The transaction name field name
		/// </summary>
		public const string FIELD_HEADER_TRANSACTION_NAME = "headertransactionname";

		/// <summary>
		/// The sender id field name
		/// </summary>
		public const string FIELD_HEADER_SENDER_ID = "headersenderid";

		/// <summary>
		/// The receiver id field name
		/// </summary>
		public const string FIELD_HEADER_RECEIVER_ID = "headerreceiverid";

		/// <summary>
		/// The disposition flag field name
		/// </summary>
		public const string FIELD_HEADER_DISPOSITION_FLAG = "headerdispositionflag";

		/// <summary>
		/// The transaction date field name
		/// </summary>
		public const string FIELD_HEADER_TRANSACTION_DATE = "headertransactiondate";

		/// <summary>
		/// The record count field name
		/// </summary>
		public const string FIELD_HEADER_RECORD_COUNT = "headerrecordcount";

		/// <summary>
		/// The XML file original name field name
		/// </summary>
		public const string FIELD_HEADER_XML_FILE_ORIGINAL_NAME = "headerxmlfileoriginalname";

		/// <summary>
		/// The XML file name field name
		/// </summary>
		public const string FIELD_HEADER_XML_FILE_NAME = "headerxmlfilename";

		/// <summary>
		/// The XML file content field name
		/// </summary>
		public const string FIELD_HEADER_XML_FILE_CONTENT = "headerxmlfilecontent";

		/// <summary>
		/// The validation rules set field name
		/// </summary>
		public const string FIELD_HEADER_VALIDATION_RULES_SET = "headervalidationrulesset";

		/// <summary>
		/// The post-office file id field name
		/// </summary>
		public const string FIELD_HEADER_POST_OFFICE_FILE_ID = "headerpostofficefileid";

		/// <summary>
		/// The upload date field name
		/// </summary>
		public const string FIELD_HEADER_UPLOAD_DATE = "headeruploaddate"; 
		#endregion
	}
}
