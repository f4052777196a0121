namespace Galvelin.Connect.Services.Repositories.Database
{
	/// <summary>
	/// <see cref="MemberDatabaseFields"/> provides table and field names of the Member table/entity.
	/// </summary>
	public class MemberDatabaseFields
	{
		#region Database Field Name

		/// <summary>
		/// The unique id field name
		/// </summary>
		public const string FIELD_MEMBER_UNIQUE_ID = "memberuniqueid";

		/// <summary>
		/// The id field name
		/// </summary>
		public const string FIELD_MEMBER_ID = "memberid";

		/// <summary>
		/// The emirates identifier number field name
		/// </summary>
		public const string FIELD_MEMBER_EMIRATES_ID_NUMBER = "memberemiratesidnumber";

		/// <summary>
		/// The birth date field name
		/// </summary>
		public const string FIELD_MEMBER_BIRTH_DATE = "memberbirthdate";

		/// <summary>
		/// The weight field name
		/// </summary>
		public const string FIELD_MEMBER_WEIGHT = "memberweight";

		/// <summary>
		/// The email field name
		/// </summary>
		public const string FIELD_MEMBER_EMAIL = "memberemail";

		/// <summary>
		/// The upload date field name
		/// </summary>
		public const string FIELD_MEMBER_UPLOAD_DATE = "memberuploaddate";

		/// <summary>
		/// The amenorrhoea weeks field name
		/// </summary>
		[System.Obsolete("AmenorrhoeaWeeks is obsolete and not used anymore.")]
		public const string FIELD_MEMBER_AMENORRHOEAWEEKS = "memberamenorrhoeaweeks";

		/// <summary>
		/// The breastfeeding status field name
		/// </summary>
		[System.Obsolete("BreastfeedingStatus is obsolete and not used anymore.")]
		public const string FIELD_MEMBER_BREASTFEEDING_STATUS = "memberbreastfeedingstatus";

		/// <summary>
		/// The gender field name
		/// </summary>
		public const string FIELD_MEMBER_GENDER = "membergender";

		/// <summary>
		/// the creatinine clearance field name
		/// </summary>
		[System.Obsolete("CreatinineClearance is obsolete and not used anymore.")]
		public const string FIELD_MEMBER_CREATININE_CLEARANCE = "membercreatinineclearance";
		#endregion
	}
}
