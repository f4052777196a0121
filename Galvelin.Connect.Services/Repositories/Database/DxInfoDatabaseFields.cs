namespace Galvelin.Connect.Services.Repositories.Database
{
	/// <summary>
	/// <see cref="DxInfoDatabaseFields"/> provides table and field names of the DxInfo table/entity.
	/// </summary>
	public class DxInfoDatabaseFields
	{
		#region Database Field Name

		/// <summary>
		/// The unique id field name
		/// </summary>
		public const string FIELD_DXINFO_UNIQUE_ID = "dxinfouniqueid";

		/// <summary>
		/// The type field name
		/// </summary>
		public const string FIELD_DXINFO_TYPE = "dxinfotype";

		/// <summary>
		/// The code field name
		/// </summary>
		public const string FIELD_DXINFO_CODE = "dxinfocode";

		/// <summary>
		/// The diagnosis unique id field name
		/// </summary>
		public const string FIELD_DXINFO_DIAGNOSIS_UNIQUE_ID = "dxinfodiagnosisuniqueid";

		/// <summary>
		/// The header unique id field name
		/// </summary>
		public const string FIELD_DXINFO_HEADER_UNIQUE_ID = "dxinfoheaderuniqueid";

		/// <summary>
		/// The upload date field name
		/// </summary>
		public const string FIELD_DXINFO_UPLOAD_DATE = "dxinfouploaddate";
		#endregion
	}
}
