namespace Galvelin.Connect.Services.Repositories.Database
{
	/// <summary>
	/// <see cref="ObservationDatabaseFields"/> provides table and field names of the Observation table/entity.
	/// </summary>
	public class ObservationDatabaseFields
	{
		#region Database Field Name

		/// <summary>
		/// The unique id field name
		/// </summary>
		public const string FIELD_OBSERVATION_UNIQUE_ID = "observationuniqueid";

		/// <summary>
		/// The type field name
		/// </summary>
		public const string FIELD_OBSERVATION_TYPE = "observationtype";

		/// <summary>
		/// The code field name
		/// </summary>
		public const string FIELD_OBSERVATION_CODE = "observationcode";

		/// <summary>
		/// The value field name
		/// </summary>
		public const string FIELD_OBSERVATION_VALUE = "observationvalue";

		/// <summary>
		/// The value type field name
		/// </summary>
		public const string FIELD_OBSERVATION_VALUE_TYPE = "observationvaluetype";

		/// <summary>
		/// The activity unique id field name
		/// </summary>
		public const string FIELD_OBSERVATION_ACTIVTY_UNIQUE_ID = "observationactivityuniqueid";

		/// <summary>
		/// The header unique id field name
		/// </summary>
		public const string FIELD_OBSERVATION_HEADER_UNIQUE_ID = "observationheaderuniqueid";

		/// <summary>
		/// The upload date field name
		/// </summary>
		public const string FIELD_OBSERVATION_UPLOAD_DATE = "observationuploaddate";
		#endregion
	}
}
