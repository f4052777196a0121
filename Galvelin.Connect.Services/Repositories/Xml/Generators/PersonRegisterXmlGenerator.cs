/*
 * Turns a PersonRegisterTransaction into UTF-8 XML bytes. GenerateXml encodes the string that the
 * base's GenerateXmlAsString returns. GenerateXmlDocument checks, in order, for a non-null
 * transaction, the right class, a document with a root and at least one person. Each person then
 * becomes a Person element on the root, with its fields in a fixed order and a Member child that
 * holds one element per contract, each built by CreateContractNode.
 */
using System;
using System.Text;
using System.Xml.Linq;
using Galvelin.Common.Extensions;
using Galvelin.Connect.Services.Extensions;
using Galvelin.Connect.Transactions.Haad;

namespace Galvelin.Connect.Services.Repositories.Xml.Generators
{

    /// <summary>
    /// Builds person register XML: one Person node per root object, each with its Member and the
    /// member's contracts. Unset optional values leave no element; coded values are written as
    /// their numbers.
    /// </summary>
    public class PersonRegisterXmlGenerator : XmlGeneratorBase
    {
        /// <summary>
        /// Thrown when RootObjects is null or empty, so XML with no Person element is never
        /// produced.
        /// </summary>
        private const string TRANSACTION_HAS_NO_PERSON = "Transaction has no person.";

        public PersonRegisterXmlGenerator(string callerProductName) : base(callerProductName)
        {
        }

        public override byte[] GenerateXml(Transactions.PostOfficeTransaction transaction, Transactions.PostOfficeTransaction originalTransaction = null)
        {
            var xmlString = GenerateXmlAsString(transaction, originalTransaction);
            // Encoding.UTF8.GetBytes writes no byte order mark, so the bytes start with the XML
            // text itself.
            return Encoding.UTF8.GetBytes(xmlString);
        }

        protected override XDocument GenerateXmlDocument(Transactions.PostOfficeTransaction transaction, Transactions.PostOfficeTransaction originalTransaction = null)
        {
            // Runs before the class test. Without it, the wrong-class branch would dereference
            // null while building its message.
            transaction.ThrowIfNull("transaction");

            var personRegisterTransaction = transaction as PersonRegisterTransaction;
            if (personRegisterTransaction == null)
            {
                // The message receives the transaction type's text and the runtime class name, so
                // a mismatch shows what was actually passed.
                throw new Exception(string.Format(ERROR_UNABLE_TO_GENERATE_TRANSACTION, transaction.TransactionType.Value.ToTransactionTypeAsString(), transaction.GetType()));
            }

            // The base builds the document from both transactions. Persons are appended to its
            // root below, so a root is required.
            var xmlDocument = CreateXmlDocument(transaction, originalTransaction);
            if (xmlDocument.Root == null)
            {
                throw new NullReferenceException(XML_CREATED_WITHOUT_ROOT);
            }

            if ((personRegisterTransaction.RootObjects == null) || (personRegisterTransaction.RootObjects.Count <= 0))
            {
                throw new Exception(TRANSACTION_HAS_NO_PERSON);
            }

            foreach (var person in personRegisterTransaction.RootObjects)
            {
                // Child elements appear in the output in the order they are added here.
                var personNode = new XElement(PersonXmlNodes.NODE_PERSON);
                personNode.AddOptionalElement(PersonXmlNodes.NODE_UNIFIED_NUMBER, person.UnifiedNumber);
                personNode.AddOptionalElement(PersonXmlNodes.NODE_FIRST_NAME, person.FirstName);
                personNode.AddOptionalElement(PersonXmlNodes.NODE_FIRST_NAME_EN, person.FirstNameEn);
                personNode.AddOptionalElement(PersonXmlNodes.NODE_MIDDLE_NAME_EN, person.MiddleNameEn);
                personNode.AddOptionalElement(PersonXmlNodes.NODE_LAST_NAME_EN, person.LastNameEn);
                personNode.AddOptionalElement(PersonXmlNodes.NODE_FIRST_NAME_AR, person.FirstNameAr);
                personNode.AddOptionalElement(PersonXmlNodes.NODE_MIDDLE_NAME_AR, person.MiddleNameAr);
                personNode.AddOptionalElement(PersonXmlNodes.NODE_LAST_NAME_AR, person.LastNameAr);
                personNode.AddOptionalElement(PersonXmlNodes.NODE_CONTACT_NUMBER, person.ContactNumber);
                // BirthDate and Gender are written unconditionally through .Value, so each person
                // needs a Member with both set. The date comes out day-first, for example
                // 31/01/2020.
                personNode.Add(new XElement(PersonXmlNodes.NODE_BIRTH_DATE, person.Member.BirthDate.Value.ToFormattedString("dd/MM/yyyy")));
                // The enum is cast to int, so the element holds the number, for example "1", and
                // not the member name.
                personNode.Add(new XElement(PersonXmlNodes.NODE_GENDER, (int)person.Member.Gender.Value));
                personNode.AddOptionalElement(PersonXmlNodes.NODE_NATIONALITY, person.Nationality);
                // NationalityCode.Value is nullable. The element is added only when it holds a
                // number, and it is written as that number.
                if (person.NationalityCode.Value.HasValue)
                {
                    personNode.Add(new XElement(PersonXmlNodes.NODE_NATIONALITY_CODE, person.NationalityCode.Value.Value));
                }
                personNode.AddOptionalElement(PersonXmlNodes.NODE_CITY, person.City);
                if (person.CityCode.Value.HasValue)
                {
                    personNode.Add(new XElement(PersonXmlNodes.NODE_CITY_CODE, person.CityCode.Value.Value));
                }
                personNode.AddOptionalElement(PersonXmlNodes.NODE_COUNTRY_OF_RESIDENCE, person.CountryOfResidence);
                personNode.AddOptionalElement(PersonXmlNodes.NODE_EMIRATE_OF_RESIDENCE, person.EmirateOfResidence);
                personNode.AddOptionalElement(PersonXmlNodes.NODE_PASSPORT_NUMBER, person.PassportNumber);
                // EmiratesIdNumber is read from the Member but written among the person's own
                // fields.
                personNode.AddOptionalElement(PersonXmlNodes.NODE_EMIRATES_ID_NUMBER, person.Member.EmiratesIdNumber);

                // Member always gets its Id. Relation and RelationTo are added only when set,
                // followed by one Contract child per contract.
                var memberNode = new XElement(MemberXmlNodes.NODE_MEMBER);
                memberNode.Add(new XElement(MemberXmlNodes.NODE_ID, person.Member.Id));
                memberNode.AddOptionalElement(MemberXmlNodes.NODE_RELATION, person.Member.Relation);
                memberNode.AddOptionalElement(MemberXmlNodes.NODE_RELATION_TO, person.Member.RelationTo);
                // HasContract guards the loop, so a member without contracts yields a Member
                // element with no Contract children.
                if (person.Member.HasContract())
                {
                    foreach (var contract in person.Member.Contracts)
                    {
                        memberNode.Add(CreateContractNode(contract));
                    }
                }
                personNode.Add(memberNode);

                xmlDocument.Root.Add(personNode);
            }

            return xmlDocument;
        }

        /// <summary>
        /// Builds one Contract element. Dates go through AddOptionalDate and the other fields
        /// through AddOptionalElement, so any unset field leaves no element.
        /// </summary>
        private XElement CreateContractNode(DohContract contract)
        {
            var contractNode = new XElement(ContractXmlNodes.NODE_CONTRACT);
            contractNode.AddOptionalElement(ContractXmlNodes.NODE_PAYER_ID, contract.PayerId);
            contractNode.AddOptionalElement(ContractXmlNodes.NODE_TPA_ID, contract.TpaId);
            contractNode.AddOptionalElement(ContractXmlNodes.NODE_PACKAGE_NAME, contract.PackageName);
            AddOptionalDate(contractNode, ContractXmlNodes.NODE_START_DATE, contract.StartDate.Value);
            AddOptionalDate(contractNode, ContractXmlNodes.NODE_RENEWAL_DATE, contract.RenewalDate.Value);
            AddOptionalDate(contractNode, ContractXmlNodes.NODE_EXPIRY_DATE, contract.ExpiryDate.Value);
            contractNode.AddOptionalElement(ContractXmlNodes.NODE_GROSS_PREMIUM, contract.GrossPremium);
            contractNode.AddOptionalElement(ContractXmlNodes.NODE_POLICY_HOLDER, contract.PolicyHolder);
            contractNode.AddOptionalElement(ContractXmlNodes.NODE_COMPANY_ID, contract.CompanyId);
            contractNode.AddOptionalElement(ContractXmlNodes.NODE_COLLECTED_PREMIUM, contract.CollectedPremium);
            contractNode.AddOptionalElement(ContractXmlNodes.NODE_VAT, contract.Vat);
            contractNode.AddOptionalElement(ContractXmlNodes.NODE_VAT_PERCENT, contract.VatPercent);

            return contractNode;
        }

        /// <summary>
        /// Adds a day-first date element only when value has a date; for example, 2020-01-31 gives
        /// 31/01/2020. Null adds nothing.
        /// </summary>
        private static void AddOptionalDate(XElement parentElement, string elementName, DateTime? value)
        {
            if (value.HasValue)
            {
                parentElement.Add(new XElement(elementName, value.ToFormattedString("dd/MM/yyyy")));
            }
        }
    }

}
