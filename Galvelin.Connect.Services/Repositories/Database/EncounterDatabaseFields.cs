namespace Galvelin.Connect.Services.Repositories.Database
{
	/// <summary>
	/// <see cref="EncounterDatabaseFields"/> provides table and field names of the Encounter table/entity.
	/// </summary>
	public class EncounterDatabaseFields
	{
		#region Database Field Name

		/// <summary>
		/// The unique id field name
		/// </summary>
		public const string FIELD_ENCOUNTER_UNIQUE_ID = "encounteruniqueid";

		/// <summary>
		/// The facility id field name
		/// </summary>
		public const string FIELD_ENCOUNTER_FACILITY_ID = "encounterfacilityid";

		/// <summary>
		/// The type field name
		/// </summary>
		public const string FIELD_ENCOUNTER_TYPE = "encountertype";

		/// <summary>
		/// The patient id field name
		/// </summary>
		public const string FIELD_ENCOUNTER_PATIENT_ID = "encounterpatientid";

		/// <summary>
		/// The eligbility id payer field name
		/// </summary>
		public const string FIELD_ENCOUNTER_ELIGIBILITY_ID_PAYER = "encountereligibilityidpayer";

		/// <summary>
		/// The start field name
		/// </summary>
		public const string FIELD_ENCOUNTER_START = "encounterstart";

		/// <summary>
		/// The end field name
		/// </summary>
		public const string FIELD_ENCOUNTER_END = "encounterend";

		/// <summary>
		/// The start type field name
		/// </summary>
		public const string FIELD_ENCOUNTER_START_TYPE = "encounterstarttype";

		/// <summary>
		/// The end type field name
		/// </summary>
		public const string FIELD_ENCOUNTER_END_TYPE = "encounterendtype";

		/// <summary>
		/// The transfer source field name
		/// </summary>
		public const string FIELD_ENCOUNTER_TRANSFER_SOURCE = "encountertransfersource";

		/// <summary>
		/// The transfer destination field name
		/// </summary>
		public const string FIELD_ENCOUNTER_TRANSFER_DESTINATION = "encountertransferdestination";

		/// <summary>
		/// The claim unique id field name
		/// </summary>
		public const string FIELD_ENCOUNTER_CLAIM_UNIQUE_ID = "encounterclaimuniqueid";

		/// <summary>
		/// The authorization unique id field name
		/// </summary>
		public const string FIELD_ENCOUNTER_AUTHORIZATION_UNIQUE_ID = "encounterauthorizationuniqueid";

		/// <summary>
		/// The header unique id field name
		/// </summary>
		public const string FIELD_ENCOUNTER_HEADER_UNIQUE_ID = "encounterheaderuniqueid";

		/// <summary>
		/// The upload date field name
		/// </summary>
		public const string FIELD_ENCOUNTER_UPLOAD_DATE = "encounteruploaddate";
		#endregion
	}
}
