namespace Galvelin.Connect.Services.Repositories.Database
{
	/// <summary>
	/// <see cref="DiagnosisDatabaseFields"/> provides table and field names of the Diagnosis table/entity.
	/// </summary>
	public class DiagnosisDatabaseFields
	{
		#region Database Field Name

		/// <summary>
		/// The unique id field name
		/// </summary>
		public const string FIELD_DIAGNOSIS_UNIQUE_ID = "diagnosisuniqueid";

		/// <summary>
		/// The type field name
		/// </summary>
		public const string FIELD_DIAGNOSIS_TYPE = "diagnosistype";

		/// <summary>
		/// The code field name
		/// </summary>
		public const string FIELD_DIAGNOSIS_CODE = "diagnosiscode";

		/// <summary>
		/// The claim unique id field name
		/// </summary>
		public const string FIELD_DIAGNOSIS_CLAIM_UNIQUE_ID = "diagnosisclaimuniqueid";

		/// <summary>
		/// The authorization unique id field name
		/// </summary>
		public const string FIELD_DIAGNOSIS_AUTHORIZATION_UNIQUE_ID = "diagnosisauthorizationuniqueid";

		/// <summary>
		/// The header unique id field name
		/// </summary>
		public const string FIELD_DIAGNOSIS_HEADER_UNIQUE_ID = "diagnosisheaderuniqueid";

		/// <summary>
		/// The upload date field name
		/// </summary>
		public const string FIELD_DIAGNOSIS_UPLOAD_DATE = "diagnosisuploaddate"; 
		#endregion
	}
}
