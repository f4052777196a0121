/*
 * Reads a person register XML document into a PersonRegisterTransaction. ParseXml fills the
 * header, then turns each Person element under the root into a DohRootObject. ParseMember copies
 * the first Member element's fields onto that person's Member, and ParseContracts adds one
 * DohContract per Contract element inside that Member. Each value is the text of the first
 * matching child element, converted by a ToSourceable extension for the target field's type, and
 * child elements with other names are not read.
 */
using System.Collections.Generic;
using System.Linq;
using Galvelin.Connect.Services.Extensions;
using Galvelin.Connect.Services.Repositories.Xml;
using Galvelin.Connect.Transactions;
using Galvelin.Connect.Transactions.Haad;
using Galvelin.Common.Extensions;
using System.Xml.Linq;

namespace Galvelin.Connect.Services.Repositories.Xml
{
    /// <summary>
    /// Parses person register transactions from XML.
    /// </summary>
    internal class PersonRegisterXmlRepository : XmlRepositoryBase
    {
        #region Methods

        /// <summary>
        /// Only direct children of the root named Person become root objects, so a document without
        /// any yields a transaction that holds just its header values.
        /// </summary>
        public override PostOfficeTransaction ParseXml(XDocument xmlDocument)
        {
            // The null check runs before Root is touched, so a missing document fails here rather
            // than inside the LINQ calls.
            xmlDocument.ThrowIfNull("xmlDocument");

            var transaction = new PersonRegisterTransaction();
            // Header values are read from the same document before any person is added.
            ParseHeader(xmlDocument, transaction);

            foreach (var personNode in xmlDocument.Root.Elements(PersonXmlNodes.NODE_PERSON))
            {
                var person = new DohRootObject(null);
                // The person is attached to the transaction first and then filled in place, so
                // every Person element adds exactly one root object.
                transaction.AddRootObject(person);

                // For every field, FirstOrDefault takes the first matching child's text, so later
                // duplicates are ignored and an absent element hands null to the converter.
                person.UnifiedNumber = personNode.Elements(PersonXmlNodes.NODE_UNIFIED_NUMBER).Select(x => x.Value).FirstOrDefault().ToSourceableString();
                person.FirstName = personNode.Elements(PersonXmlNodes.NODE_FIRST_NAME).Select(x => x.Value).FirstOrDefault().ToSourceableString();
                person.FirstNameEn = personNode.Elements(PersonXmlNodes.NODE_FIRST_NAME_EN).Select(x => x.Value).FirstOrDefault().ToSourceableString();
                person.MiddleNameEn = personNode.Elements(PersonXmlNodes.NODE_MIDDLE_NAME_EN).Select(x => x.Value).FirstOrDefault().ToSourceableString();
                person.LastNameEn = personNode.Elements(PersonXmlNodes.NODE_LAST_NAME_EN).Select(x => x.Value).FirstOrDefault().ToSourceableString();
                person.FirstNameAr = personNode.Elements(PersonXmlNodes.NODE_FIRST_NAME_AR).Select(x => x.Value).FirstOrDefault().ToSourceableString();
                person.MiddleNameAr = personNode.Elements(PersonXmlNodes.NODE_MIDDLE_NAME_AR).Select(x => x.Value).FirstOrDefault().ToSourceableString();
                person.LastNameAr = personNode.Elements(PersonXmlNodes.NODE_LAST_NAME_AR).Select(x => x.Value).FirstOrDefault().ToSourceableString();
                person.ContactNumber = personNode.Elements(PersonXmlNodes.NODE_CONTACT_NUMBER).Select(x => x.Value).FirstOrDefault().ToSourceableString();
                // Birth date, gender and Emirates ID number go onto person.Member, the same object
                // ParseMember later fills with ID and relation values; the date text is parsed as
                // day, month and four-digit year separated by slashes.
                person.Member.BirthDate = personNode.Elements(PersonXmlNodes.NODE_BIRTH_DATE).Select(x => x.Value).FirstOrDefault().ToSourceableNullableDateTime("dd/MM/yyyy");
                person.Member.Gender = personNode.Elements(PersonXmlNodes.NODE_GENDER).Select(x => x.Value).FirstOrDefault().ToSourceablePersonGender();
                person.Nationality = personNode.Elements(PersonXmlNodes.NODE_NATIONALITY).Select(x => x.Value).FirstOrDefault().ToSourceableString();
                person.NationalityCode = personNode.Elements(PersonXmlNodes.NODE_NATIONALITY_CODE).Select(x => x.Value).FirstOrDefault().ToSourceableNullableInt();
                person.City = personNode.Elements(PersonXmlNodes.NODE_CITY).Select(x => x.Value).FirstOrDefault().ToSourceableString();
                person.CityCode = personNode.Elements(PersonXmlNodes.NODE_CITY_CODE).Select(x => x.Value).FirstOrDefault().ToSourceableNullableInt();
                person.CountryOfResidence = personNode.Elements(PersonXmlNodes.NODE_COUNTRY_OF_RESIDENCE).Select(x => x.Value).FirstOrDefault().ToSourceableString();
                person.EmirateOfResidence = personNode.Elements(PersonXmlNodes.NODE_EMIRATE_OF_RESIDENCE).Select(x => x.Value).FirstOrDefault().ToSourceableEmirate();
                person.PassportNumber = personNode.Elements(PersonXmlNodes.NODE_PASSPORT_NUMBER).Select(x => x.Value).FirstOrDefault().ToSourceableString();
                person.Member.EmiratesIdNumber = personNode.Elements(PersonXmlNodes.NODE_EMIRATES_ID_NUMBER).Select(x => x.Value).FirstOrDefault().ToSourceableString();

                //Parse Member info
                ParseMember(person, personNode.Elements(MemberXmlNodes.NODE_MEMBER));

            }
            // The same transaction instance passed to ParseHeader is returned, now holding every
            // parsed person.
            return transaction;
        }

        /// <summary>
        /// Fills the person's single Member from a Member element; without one, the member's ID and
        /// relation fields stay unset and no contracts are added.
        /// </summary>
        private void ParseMember(DohRootObject person, IEnumerable<XElement> personElements)
        {
            if (personElements == null)
            {
                return;
            }

            foreach (var memberNode in personElements)
            {
                person.Member.Id = memberNode.Elements(MemberXmlNodes.NODE_ID).Select(x => x.Value).FirstOrDefault().ToSourceableString();
                person.Member.Relation = memberNode.Elements(MemberXmlNodes.NODE_RELATION).Select(x => x.Value).FirstOrDefault().ToSourceableMemberRelation();
                person.Member.RelationTo = memberNode.Elements(MemberXmlNodes.NODE_RELATION_TO).Select(x => x.Value).FirstOrDefault().ToSourceableString();

                //Parse contracts
                ParseContracts(person.Member, memberNode.Elements("Contract"));
                // Leaving after the first pass means only the first Member element is applied, and
                // any further Member elements are skipped.
                break;
            }
        }
        /// <summary>
        /// Adds one DohContract to the member for each Contract element, in document order; the
        /// child element names here are written as literals rather than taken from a node constants
        /// class.
        /// </summary>
        private void ParseContracts(DohMember member, IEnumerable<XElement> contractElements)
        {
            if (contractElements == null)
            {
                return;
            }

            foreach (var contractNode in contractElements)
            {
                var contract = new DohContract();
                // The contract is attached before its fields are set, so each Contract element
                // adds a contract even when all its children are absent.
                member.AddContract(contract);

                contract.PayerId = contractNode.Elements("PayerID").Select(x => x.Value).FirstOrDefault().ToSourceableString();
                contract.TpaId = contractNode.Elements("TPAID").Select(x => x.Value).FirstOrDefault().ToSourceableString();
                contract.PackageName = contractNode.Elements("PackageName").Select(x => x.Value).FirstOrDefault().ToSourceableString();
                // Start, renewal and expiry dates use the same day-first format as the birth date.
                contract.StartDate = contractNode.Elements("StartDate").Select(x => x.Value).FirstOrDefault().ToSourceableNullableDateTime("dd/MM/yyyy");
                contract.RenewalDate = contractNode.Elements("RenewalDate").Select(x => x.Value).FirstOrDefault().ToSourceableNullableDateTime("dd/MM/yyyy");
                contract.ExpiryDate = contractNode.Elements("ExpiryDate").Select(x => x.Value).FirstOrDefault().ToSourceableNullableDateTime("dd/MM/yyyy");
                // Premium and VAT amounts, and the VAT percent, are converted to nullable
                // decimals.
                contract.GrossPremium = contractNode.Elements("GrossPremium").Select(x => x.Value).FirstOrDefault().ToSourceableNullableDecimal();
                contract.PolicyHolder = contractNode.Elements("PolicyHolder").Select(x => x.Value).FirstOrDefault().ToSourceableContractPolicyHolder();
                contract.CompanyId = contractNode.Elements("CompanyID").Select(x => x.Value).FirstOrDefault().ToSourceableString();
                contract.CollectedPremium = contractNode.Elements("CollectedPremium").Select(x => x.Value).FirstOrDefault().ToSourceableNullableDecimal();
                contract.Vat = contractNode.Elements("VAT").Select(x => x.Value).FirstOrDefault().ToSourceableNullableDecimal();
                contract.VatPercent = contractNode.Elements("VATPercent").Select(x => x.Value).FirstOrDefault().ToSourceableNullableDecimal();

            }
        }
        #endregion
    }
}
