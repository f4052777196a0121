namespace Galvelin.Connect.Services.Repositories.Database
{
	/// <summary>
	/// <see cref="ContractDatabaseFields"/> provides table and field names of the Contract table/entity.
	/// </summary>
	public class ContractDatabaseFields
	{
		#region Database Field Name

		/// <summary>
		/// The unique id name
		/// </summary>
		public const string FIELD_CONTRACT_UNIQUE_ID = "contractuniqueid";

		/// <summary>
		/// The package name field name
		/// </summary>
		public const string FIELD_CONTRACT_PACKAGE_NAME = "contractpackagename";

		/// <summary>
		/// The claim unique id field name
		/// </summary>
		public const string FIELD_CONTRACT_CLAIM_UNIQUE_ID = "contractclaimuniqueid";

		/// <summary>
		/// The header unique id field name
		/// </summary>
		public const string FIELD_CONTRACT_HEADER_UNIQUE_ID = "contractheaderuniqueid";

		/// <summary>
		/// The upload date fieldname
		/// </summary>
		public const string FIELD_CONTRACT_UPLOAD_DATE = "contractuploaddate";
		#endregion
	}
}
