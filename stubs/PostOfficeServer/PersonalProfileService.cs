// Stand-in for the DoH personal profile web service (which can't be had here): answers
// PersonalProfileDetails (namespace http://tempuri.org/, as its client uses) from a small data file of
// made-up persons shipped with it (persons.xml beside the program): found by Emirates ID number or
// unified number, the birth date must match. Credentials are not checked: over http the client sends
// none (its WS-Security user name token goes over https only).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace PostOfficeServer
{
    public class PersonalProfileService : ISoapEndpoint
    {
        public const string Path = "doh/PersonalProfile";
        public const string DataFileName = "persons.xml";
        public static readonly XNamespace Ns = "http://tempuri.org/";

        private const string DateFormat = "yyyy-MM-ddTHH:mm:ss.fffzzz";
        private static readonly TimeSpan UaeOffset = TimeSpan.FromHours(4);

        private readonly IList<XElement> _persons;

        public PersonalProfileService(string dataFile)
        {
            _persons = XDocument.Load(dataFile).Root.Elements("Person").ToList();
        }

        /// <summary>
        /// The data file shipped beside the program (copied beside the programs that reference it).
        /// </summary>
        public static string DefaultDataFile => System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, DataFileName);

        public XElement Invoke(XElement operation)
        {
            if (operation.Name != Ns + "PersonalProfileDetails")
            {
                throw new InvalidOperationException($"Operation '{operation.Name}' is not served.");
            }

            string Arg(string argument) => operation.Descendants(Ns + argument).FirstOrDefault()?.Value;
            var emiratesId = Arg("identityCardNumber");
            var unifiedNumber = Arg("unifiedNumber");
            var person = _persons.FirstOrDefault(p => emiratesId != null
                ? (string)p.Attribute("EmiratesId") == emiratesId
                : unifiedNumber != null && (string)p.Attribute("UnifiedNumber") == unifiedNumber);
            if (person == null)
            {
                return Answer("1", "No data found");
            }

            var birthDate = DateTime.ParseExact((string)person.Attribute("BirthDate"), "yyyy-MM-dd", CultureInfo.InvariantCulture);
            var requestedBirthDate = Arg("dateofBirth");
            if (requestedBirthDate != null && XmlConvert.ToDateTime(requestedBirthDate, XmlDateTimeSerializationMode.Unspecified).Date != birthDate)
            {
                return Answer("1", "Invalid date of birth");
            }

            return Answer("0", null, new XElement(Ns + "PersonalProfile",
                new XElement(Ns + "unifiedNumber", (string)person.Attribute("UnifiedNumber")),
                new XElement(Ns + "identityCard", new XElement(Ns + "number", (string)person.Attribute("EmiratesId"))),
                new XElement(Ns + "dateOfBirth", new DateTimeOffset(birthDate, UaeOffset).ToString(DateFormat, CultureInfo.InvariantCulture)),
                new XElement(Ns + "cityOfBirth", new XElement(Ns + "id", (string)person.Attribute("CityId")), new XElement(Ns + "enDesc", (string)person.Attribute("City"))),
                new XElement(Ns + "nationality", new XElement(Ns + "id", (string)person.Attribute("NationalityId")), new XElement(Ns + "enDesc", (string)person.Attribute("Nationality"))),
                new XElement(Ns + "personName",
                    new XElement(Ns + "fullArabicName", (string)person.Attribute("FullNameAr")),
                    new XElement(Ns + "fullEnglishName", (string)person.Attribute("FullNameEn")))));
        }

        private static XElement Answer(string errorCode, string errorDescription, XElement profile = null)
        {
            var result = new XElement(Ns + "PersonalProfileDetailsResult", new XElement(Ns + "errorCode", errorCode));
            if (errorDescription != null)
            {
                result.Add(new XElement(Ns + "errorDesc", errorDescription));
            }

            result.Add(profile);
            return new XElement(Ns + "PersonalProfileDetailsResponse", result);
        }
    }
}
