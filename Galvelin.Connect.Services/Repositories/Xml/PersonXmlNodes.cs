namespace Galvelin.Connect.Services.Repositories.Xml
{
    /// <summary>
    /// Provides constant strings for XML nodes
    /// </summary>
    public class PersonXmlNodes
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="PersonXmlNodes" /> class.
        /// </summary>
        public PersonXmlNodes()
        {
        }
        #endregion

        #region Properties

        /// <summary>
        ///  Member type
        /// </summary>
        public const string NODE_MEMBER_TYPE = "MemberType";

        /// <summary>
        ///  Full name
        /// </summary>
        public const string NODE_FULL_NAME = "FullName";

        /// <summary>
        ///  Unified number of the insured
        /// </summary>
        public const string NODE_UNIFIED_NUMBER = "UnifiedNumber";

        /// <summary>
        ///  Person
        /// </summary>
        public const string NODE_PERSON = "Person";

        /// <summary>
        ///  First Name
        /// </summary>
        public const string NODE_FIRST_NAME = "FirstName";

        /// <summary>
        ///  First name in English
        /// </summary>
        public const string NODE_FIRST_NAME_EN = "FirstNameEn";

        /// <summary>
        ///  Middle name in English
        /// </summary>
        public const string NODE_MIDDLE_NAME_EN = "MiddleNameEn";

        /// <summary>
        ///  Last name in English (family name)
        /// </summary>
        public const string NODE_LAST_NAME_EN = "LastNameEn";

        /// <summary>
        ///  First name in Arabic
        /// </summary>
        public const string NODE_FIRST_NAME_AR = "FirstNameAr";

        /// <summary>
        ///  Middle name in Arabic
        /// </summary>
        public const string NODE_MIDDLE_NAME_AR = "MiddleNameAr";

        /// <summary>
        ///  Last name in Arabic (family name)
        /// </summary>
        public const string NODE_LAST_NAME_AR = "LastNameAr";

        /// <summary>
        ///  Contact number
        /// </summary>
        public const string NODE_CONTACT_NUMBER = "ContactNumber";

        /// <summary>
        ///  Birth date
        /// </summary>
        public const string NODE_BIRTH_DATE = "BirthDate";

        /// <summary>
        ///  Gender
        /// </summary>
        public const string NODE_GENDER = "Gender";

        /// <summary>
        ///  Nationality
        /// </summary>
        public const string NODE_NATIONALITY = "Nationality";

        /// <summary>
        ///  Nationality code
        /// </summary>
        public const string NODE_NATIONALITY_CODE = "NationalityCode";

        /// <summary>
        ///  City
        /// </summary>
        public const string NODE_CITY = "City";

        /// <summary>
        ///  City code
        /// </summary>
        public const string NODE_CITY_CODE = "CityCode";

        /// <summary>
        ///  Country of residence
        /// </summary>
        public const string NODE_COUNTRY_OF_RESIDENCE = "CountryOfResidence";

        /// <summary>
        ///  Emirate of residence
        /// </summary>
        public const string NODE_EMIRATE_OF_RESIDENCE = "EmirateOfResidence";

        /// <summary>
        ///  Passport number
        /// </summary>
        public const string NODE_PASSPORT_NUMBER = "PassportNumber";

        /// <summary>
        ///  Emirates id number
        /// </summary>
        public const string NODE_EMIRATES_ID_NUMBER = "EmiratesIDNumber";

		/// <summary>
        ///  GDRFA file number
        /// </summary>
        public const string NODE_GDRFAD_FILE_NUMBER = "GDRFAFileNumber";
		
        /// <summary>
        ///  Birth certificate id
        /// </summary>
        public const string NODE_BIRTH_CERTIFICATE_ID = "BirthCertificateID";

        #endregion

    }
}
