using Galvelin.Connect;
using System;

namespace Galvelin.Connectivity.Core.Entities
{
    /// <summary>
    /// Represents Node PatientProfileRes.
    /// </summary>
    public class PersonalProfile
    {
        /// <summary>
        /// Node : PatientProfileRes/UnifiedId.
        /// </summary>
        public long? UnifiedNumber { get; set; }
        /// <summary>
        /// Node : PatientProfileRes/IdentityCard.
        /// </summary>
        public IdentityCard IdentityCard { get; set; }
        /// <summary>
        /// Node : PatientProfileRes/NationalityCode.
        /// </summary>
        public CountryLookup Nationality { get; set; }
        /// <summary>
        /// Node : PatientProfileRes/PersonName.
        /// </summary>
        public PersonName PersonName { get; set; }
        /// <summary>
        /// Node : PatientProfileRes/KhuslaitQaid.
        /// </summary>
        public string KhulasitQaidNumber { get; set; }
        /// <summary>
        /// Node : PatientProfileRes/FamilyBook.
        /// </summary>
        public string FamilyBookNumber { get; set; }
        /// <summary>
        /// Node : PatientProfileRes/EdbarahNumber.
        /// </summary>
        public string EdbarahNumber { get; set; }
        /// <summary>
        /// Node : PatientProfileRes/Gender.
        /// </summary>
        public Lookup Gender { get; set; }
        /// <summary>
        /// Node : PatientProfileRes/DOB.
        /// </summary>
        public DateTime? BirthDate { get; set; }
        /// <summary>
        /// Node : PatientProfileRes/BirthPlace/BirthCountry.
        /// </summary>
        public CountryLookup BirthCountry { get; set; }
        /// <summary>
        /// Node : PatientProfileRes/BirthPlace/BirthEmirate.
        /// </summary>
        public Lookup BirthEmirate { get; set; }
        /// <summary>
        /// Node : PatientProfileRes/BirthPlace/BirthCity.
        /// </summary>
        public Lookup BirthCity { get; set; }
        /// <summary>
        /// Node : PatientProfileRes/BirthPlace/PlaceAr.
        /// </summary>
        public string BirthPlaceArabic { get; set; }
        /// <summary>
        /// Node : PatientProfileRes/BirthPlace/PlaceEn.
        /// </summary>
        public string BirthPlaceEnglish { get; set; }
        /// <summary>
        /// Node : PatientProfileRes/MaritalStatus.
        /// </summary>
        public Lookup MaritalStatus { get; set; }
        /// <summary>
        /// Node : PatientProfileRes/Religion.
        /// </summary>
        public Lookup Religion { get; set; }
        /// <summary>
        /// Node : PatientProfileRes/Passport.
        /// </summary>
        public Passport Passport { get; set; }
        /// <summary>
        /// Node : PatientProfileRes/Sponsor.
        /// </summary>
        public Sponsor Sponsor { get; set; }
        /// <summary>
        /// Node : PatientProfileRes/Faith.
        /// </summary>
        public Lookup Faith { get; set; }
        /// <summary>
        /// Node : PatientProfileRes/PersonType.
        /// </summary>
        public Lookup PersonType { get; set; }
        /// <summary>
        /// Node : PatientProfileRes/ImmigrationFile.
        /// </summary>
        public IdentityCard ImmigrationFile { get; set; }
        /// <summary>
        /// Node : PatientProfileRes/Occupation.
        /// </summary>
        public Lookup Occupation { get; set; }
        /// <summary>
        /// Node : PatientProfileRes/MotherName/MotherNameAr.
        /// </summary>
        public string MotherNameArabic { get; set; }
        /// <summary>
        /// Node : PatientProfileRes/MotherName/MotherNameEn.
        /// </summary>
        public string MotherNameEnglish { get; set; }  
    }

    /// <summary>
    /// Represents Identity Card.
    /// </summary>
    public class IdentityCard
    {
        /// <summary>
        /// Node : PatientProfileRes/IdentityCard/Number.
        /// </summary>
        public string Number { get; set; }
        /// <summary>
        /// Node : PatientProfileRes/IdentityCard/IssueDate.
        /// </summary>
        public DateTime? IssueDate { get; set; }
        /// <summary>
        /// Node : PatientProfileRes/IdentityCard/ExpiryDate.
        /// </summary>
        public DateTime? ExpiryDate { get; set; }
    }

    /// <summary>
    /// Represents DataDictionary CountryLookup.
    /// </summary>
    public class CountryLookup:Lookup
    {
        /// <summary>
        /// Shafafiya CountryLookup Id.
        /// </summary>
        public string ShafafiyaId { get; set; }
    } 

    /// <summary>
    /// Represents Person Name.
    /// </summary>
    public class PersonName
    {
        //Arabic Full Name
        /// <summary>
        /// Node : PatientProfileRes/PersonName/FullNameAr.
        /// </summary>
        public string FullNameArabic { get; set; }
        //English Full Name
        /// <summary>
        /// Node : PatientProfileRes/PersonName/FullNameEn.
        /// </summary>
        public string FullNameEnglish { get; set; }
        //Arabic First Name
        /// <summary>
        /// Node : PatientProfileRes/PersonName/FirstNameAr.
        /// </summary>
        public string FirstNameArabic { get; set; }
        //English First Name
        /// <summary>
        /// Node : PatientProfileRes/PersonName/FirstNameEn.
        /// </summary>
        public string FirstNameEnglish { get; set; }
        //Arabic Second Name
        /// <summary>
        /// Node : PatientProfileRes/PersonName/SecondNameAr.
        /// </summary>
        public string SecondNameArabic { get; set; }
        //English Second Name
        /// <summary>
        /// Node : PatientProfileRes/PersonName/SecondNameEn.
        /// </summary>
        public string SecondNameEnglish { get; set; }
        //Arabic Third Name
        /// <summary>
        /// Node : PatientProfileRes/PersonName/ThirdNameAr.
        /// </summary>
        public string ThirdNameArabic { get; set; }
        //English Third Name
        /// <summary>
        /// Node : PatientProfileRes/PersonName/ThirdNameEn.
        /// </summary>
        public string ThirdNameEnglish { get; set; }
        //Arabic Fourth Name
        /// <summary>
        /// Node : PatientProfileRes/PersonName/FourthNameAr.
        /// </summary>
        public string FourthNameArabic { get; set; }
        //English Fourth Name
        /// <summary>
        /// Node : PatientProfileRes/PersonName/FourthNameEn.
        /// </summary>
        public string FourthNameEnglish { get; set; }
        //Arabic Family Name
        /// <summary>
        /// Node : PatientProfileRes/PersonName/FamilyNameAr.
        /// </summary>
        public string FamilyNameArabic { get; set; }
        //English Family Name
        /// <summary>
        /// Node : PatientProfileRes/PersonName/FamilyNameEn.
        /// </summary>
        public string FamilyNameEnglish { get; set; }
        //Arabic Clan Name
        /// <summary>
        /// Node : PatientProfileRes/PersonName/ClanNameAr.
        /// </summary>
        public string ClanNameArabic { get; set; }
        //English Clan Name
        /// <summary>
        /// Node : PatientProfileRes/PersonName/ClanNameEn.
        /// </summary>
        public string ClanNameEnglish { get; set; }
        //Tribe
        /// <summary>
        /// Node : PatientProfileRes/PersonName/Tribe.
        /// </summary>
        public Lookup Tribe { get; set; }
    }

    /// <summary>
    /// Represents DataDictionary Lookup.
    /// </summary>
    public class Lookup
    {
        /// <summary>
        /// Shafafiya Lookup Id.
        /// </summary>
        public long Id { get; set; }
        /// <summary>
        /// Arabic Description.
        /// </summary>
        public string ArabicDescription { get; set; }
        /// <summary>
        /// English Description.
        /// </summary>
        public string EnglishDescription { get; set; }
    }

    /// <summary>
    /// Represents Passport.
    /// </summary>
    public class Passport
    {
        /// <summary>
        /// Node : PatientProfileRes/Passport/Number.
        /// </summary>
        public string Number { get; set; }
        /// <summary>
        /// Node : PatientProfileRes/Passport/Type
        /// </summary>
        public Lookup Type { get; set; }
        /// <summary>
        /// Node : PatientProfileRes/Passport/IssueDate.
        /// </summary>
        public DateTime? IssueDate { get; set; }
        /// <summary>
        /// Node : PatientProfileRes/Passport/ExpiryDate.
        /// </summary>
        public DateTime? ExpiryDate { get; set; }
        /// <summary>
        /// Node : PatientProfileRes/Passport/IssueCountry.
        /// </summary>
        public CountryLookup IssueCountry { get; set; }
        /// <summary>
        /// Node : PatientProfileRes/Passport/IssuePlace.
        /// </summary>
        public string IssuePlace { get; set; }
    }

    /// <summary>
    /// Represents Sponsor.
    /// </summary>
    public class Sponsor
    {
        /// <summary>
        /// Node : PatientProfileRes/Sponsor/Number.
        /// </summary>
        public long? Number { get; set; }
        /// <summary>
        /// Node : PatientProfileRes/Sponsor/ArabicName.
        /// </summary>
        public string ArabicName { get; set; }
        /// <summary>
        /// Node : PatientProfileRes/Sponsor/EnglishName.
        /// </summary>
        public string EnglishName { get; set; }
        /// <summary>
        /// Node : PatientProfileRes/Sponsor/sponsorDeptType.
        /// </summary>
        public Lookup Department { get; set; }
    }
}
