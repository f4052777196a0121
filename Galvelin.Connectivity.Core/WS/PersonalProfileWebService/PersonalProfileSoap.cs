// The DoH personal profile web service contract and client (SOAP 1.1, document/literal, XmlSerializer
// format: the request's identifier is an xs:choice), written from the calls of PersonalProfileWebService.
// Its contract name and XML namespace are not known: http://tempuri.org/ is used here and by
// stubs/PostOfficeServer.
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Xml.Serialization;

namespace Galvelin.Connectivity.Core.WS.PersonalProfileWebService
{
    /// <summary>
    /// Namespace sets the XML namespace of the operation's messages.
    /// </summary>
    [ServiceContract(Namespace = "http://tempuri.org/", ConfigurationName = "WS.PersonalProfileWebService.PersonalProfileSoap")]
    internal interface PersonalProfileSoap
    {
        /// <summary>
        /// ReplyAction set to a star makes the client accept a reply whatever its action header.
        /// XmlSerializerFormat switches from DataContractSerializer to XmlSerializer, so the
        /// XmlElement and XmlInclude attributes on the types below take effect.
        /// </summary>
        [OperationContract(Action = "http://tempuri.org/PersonalProfileDetails", ReplyAction = "*")]
        [XmlSerializerFormat]
        PersonalProfileResponse PersonalProfileDetails(PersonalProfileRequest request);
    }

    /// <summary>
    /// Only forwards calls to the channel; creating, closing and aborting the client are left to
    /// whoever holds it.
    /// </summary>
    internal class PersonalProfileWebServiceClient : ClientBase<PersonalProfileSoap>, PersonalProfileSoap
    {
        public PersonalProfileWebServiceClient(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress)
        {
        }

        public PersonalProfileResponse PersonalProfileDetails(PersonalProfileRequest request)
        {
            return Channel.PersonalProfileDetails(request);
        }
    }

    /// <summary>
    /// Item is written as unifiedNumber when it holds a long and as identityCardNumber when it
    /// holds a string. For example, Item = 123L gives an unifiedNumber element with text 123. Any
    /// other runtime type makes XmlSerializer throw when the request is serialized.
    /// </summary>
    [XmlType(Namespace = "http://tempuri.org/")]
    public class PersonalProfileRequest
    {
        /// <summary>
        /// The person's unified number (long) or Emirates ID number (string, 15 digits).
        /// </summary>
        [XmlElement("unifiedNumber", typeof(long))]
        [XmlElement("identityCardNumber", typeof(string))]
        public object Item;

        /// <summary>
        /// DateTime is a value type, so it is always sent as an xs:dateTime; leaving it unset sends
        /// DateTime.MinValue.
        /// </summary>
        public DateTime dateofBirth;

        /// <summary>
        /// A null string is left out of the request rather than sent as an empty element.
        /// </summary>
        public string passportNumber;
    }

    [XmlType(Namespace = "http://tempuri.org/")]
    public class PersonalProfileResponse
    {
        /// <summary>
        /// Both error fields are plain text, and nothing in this file interprets them.
        /// </summary>
        public string errorCode;

        public string errorDesc;

        /// <summary>
        /// Stays null when the reply has no profile element.
        /// </summary>
        public PersonalProfile PersonalProfile;
    }

    /// <summary>
    /// A person's profile; dates are text written as yyyy-MM-ddTHH:mm:ss.fffzzz.
    /// </summary>
    [XmlType(Namespace = "http://tempuri.org/")]
    public class PersonalProfile
    {
        /// <summary>
        /// Nullable, so a missing element stays null instead of becoming 0.
        /// </summary>
        public long? unifiedNumber;
        public Document identityCard;
        public Document immigrationFile;
        public string dateOfBirth;
        public Lookup cityOfBirth;
        public Lookup emirateOfBirth;
        public CountryLookup countryOfBirth;
        public string placeOfBirthAr;
        public string placeOfBirthEn;
        public Lookup gender;
        public Lookup maritalStatus;
        public Lookup occupation;
        public Lookup personType;
        public Lookup religion;
        public Lookup faith;
        public CountryLookup nationality;
        public PassportDetails passport;
        public PersonNameDetails personName;
        public SponsorDetails sponsor;
        public string khulasitQaidNumber;
        public string familyBookNumber;
        public string edbarahNumber;
        public string motherNameAr;
        public string motherNameEn;
    }

    [XmlType(Namespace = "http://tempuri.org/")]
    public class Document
    {
        public string number;
        /// <summary>
        /// Document dates stay as text too, in the format the PersonalProfile summary gives.
        /// </summary>
        public string expiryDate;
        public string issuDate;
    }

    /// <summary>
    /// XmlInclude lets a CountryLookup be read or written where a Lookup is declared, marked with
    /// xsi:type.
    /// </summary>
    [XmlType(Namespace = "http://tempuri.org/")]
    [XmlInclude(typeof(CountryLookup))]
    public class Lookup
    {
        /// <summary>
        /// Not nullable, so a missing id reads as 0.
        /// </summary>
        public long id;
        public string arDesc;
        public string enDesc;
    }

    [XmlType(Namespace = "http://tempuri.org/")]
    public class CountryLookup : Lookup
    {
        /// <summary>
        /// Only fields typed as CountryLookup (country of birth, nationality, passport issue
        /// country) carry this extra value.
        /// </summary>
        public string SHA_id;
    }

    [XmlType(Namespace = "http://tempuri.org/")]
    public class PassportDetails
    {
        public string number;
        public Lookup type;
        public string expiryDate;
        public string issuDate;
        public string issuePlace;
        public CountryLookup issueCountry;
    }

    [XmlType(Namespace = "http://tempuri.org/")]
    public class PersonNameDetails
    {
        public string firstNameArabic;
        public string firstNameEnglish;
        public string secondNameArabic;
        public string secondNameEnglish;
        public string thirdNameArabic;
        public string thirdNameEnglish;
        public string fourthNameArabic;
        public string fourthNameEnglish;
        public string familyNameArabic;
        public string familyNameEnglish;
        public string clanNameArabic;
        public string clanNameEnglish;
        public string fullArabicName;
        public string fullEnglishName;
        public Lookup tribe;
    }

    [XmlType(Namespace = "http://tempuri.org/")]
    public class SponsorDetails
    {
        /// <summary>
        /// Nullable like unifiedNumber, so a missing sponsor number stays null.
        /// </summary>
        public long? number;
        public string arName;
        public string enName;
        public Lookup department;
    }
}
