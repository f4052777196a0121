/*
 * Turns a person-register XML document into a PersonRegisterTransaction. The header is parsed
 * first. Then each Person element directly under the root becomes one root object that carries a
 * single member. ParseXml fills the person's own fields and passes the Member elements to
 * ParseMember. ParseMember fills that member and passes its Contract elements to ParseContracts,
 * which adds one contract per element. Each field takes the text of the first child with that
 * name, or null when there is none, and converts it with a sourceable extension.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Galvelin.Common.Extensions;
using Galvelin.Connect.Obtatia;
using Galvelin.Connect.Obtatia.Transactions;
using Galvelin.Connect.Services.Obtatia.Extensions;
using Galvelin.Connect.Services.Extensions;
using Galvelin.Connect.Services.Repositories.Xml;
using Galvelin.Connect.Transactions;

namespace Galvelin.Connect.Services.Obtatia.Repositories.Xml
{
    internal class PersonRegisterXmlRepository : XmlRepositoryBase
    {
        /// <summary>
        /// Checks the document argument before anything else, so a null argument stops parsing
        /// before any transaction is built.
        /// </summary>
        public override PostOfficeTransaction ParseXml(XDocument xmlDocument)
        {
            xmlDocument.ThrowIfNull("xmlDocument");

            var transaction = new PersonRegisterTransaction();
            ParseHeader(xmlDocument, transaction);

            // Only Person elements that are direct children of the root are read. Person elements
            // nested deeper are not found.
            foreach (XElement root in xmlDocument.Root.Elements("Person"))
            {
                // The member is created here so that the person.Member assignments below, and
                // ParseMember, always have an object to write into.
                var person = new ObtatiaRootObject { Member = new ObtatiaMember() };

                transaction.AddRootObject(person);

                // If FirstName is repeated, only the first value counts. If it is missing,
                // FirstOrDefault gives null and that null is passed to the conversion.
                person.FirstName =
                    root.Elements("FirstName").Select(x => x.Value).FirstOrDefault().ToSourceableString();

                person.SecondName =
                    root.Elements("SecondName").Select(x => x.Value).FirstOrDefault().ToSourceableString();

                person.FamilyName =
                    root.Elements("FamilyName").Select(x => x.Value).FirstOrDefault().ToSourceableString();

                person.MaritalStatus =
                    root.Elements("MaritalStatus").Select(x => x.Value).FirstOrDefault().ToSourceablePersonMaritalStatus();

                person.ContactNumber =
                    root.Elements("ContactNumber").Select(x => x.Value).FirstOrDefault().ToSourceableString();

                // The date is read day first, so "05/03/1990" means 5 March 1990, not May 3.
                person.Member.BirthDate =
                    root.Elements("BirthDate").Select(x => x.Value).FirstOrDefault().ToSourceableNullableDateTime("dd/MM/yyyy");

                person.Member.Gender =
                    root.Elements("Gender").Select(x => x.Value).FirstOrDefault().ToSourceablePersonGender();

                person.Nationality =
                    root.Elements("Nationality").Select(x => x.Value).FirstOrDefault().ToSourceableString();

                person.City =
                    root.Elements("City").Select(x => x.Value).FirstOrDefault().ToSourceableString();

                person.PassportNumber =
                    root.Elements("PassportNumber").Select(x => x.Value).FirstOrDefault().ToSourceableString();

                // XML names are case sensitive, so the element must be spelled exactly
                // "EmiratesIDNumber". The casing differs from the property name.
                person.Member.EmiratesIdNumber =
                    root.Elements("EmiratesIDNumber").Select(x => x.Value).FirstOrDefault().ToSourceableString();

                person.Email =
                    root.Elements("Email").Select(x => x.Value).FirstOrDefault().ToSourceableString();

                person.Emirate =
                    root.Elements("Emirate").Select(x => x.Value).FirstOrDefault().ToSourceablePersonEmirate();

                person.ResidentialLocation =
                    root.Elements("ResidentialLocation").Select(x => x.Value).FirstOrDefault().ToSourceableNullableInt();

                person.WorkLocation =
                    root.Elements("WorkLocation").Select(x => x.Value).FirstOrDefault().ToSourceableNullableInt();

                person.Salary =
                    root.Elements("Salary").Select(x => x.Value).FirstOrDefault().ToSourceablePersonSalaryBracket();

                person.Commission =
                    root.Elements("Commission").Select(x => x.Value).FirstOrDefault().ToSourceablePersonCommission();

                person.UidNumber =
                    root.Elements("UIDNumber").Select(x => x.Value).FirstOrDefault().ToSourceableString();

                // Elements returns an empty sequence, not null, when a person has no Member child.
                // In that case ParseMember simply leaves the member as created.
                ParseMember(person, root.Elements("Member"));
            }

            return transaction;
        }

        private static void ParseMember(ObtatiaRootObject person, IEnumerable<XElement> personElements)
        {
            if (personElements == null)
            {
                return;
            }

            // The return at the end of the loop body means only the first Member element is read.
            // Any later Member elements under the same person are ignored.
            foreach (XElement el in personElements)
            {
                // These assignments overwrite fields on the member created in ParseXml rather than
                // adding a new member.
                person.Member.Id =
                    el.Elements("ID").Select(x => x.Value).FirstOrDefault().ToSourceableString();

                person.Member.Relation =
                    el.Elements("Relation").Select(x => x.Value).FirstOrDefault().ToSourceableMemberRelation();

                person.Member.RelationTo =
                    el.Elements("RelationTo").Select(x => x.Value).FirstOrDefault().ToSourceableString();

                // Only the Contract elements of that first Member are parsed.
                ParseContracts(person.Member, el.Elements("Contract"));
                return;
            }
        }

        private static void ParseContracts(ObtatiaMember member, IEnumerable<XElement> contractElements)
        {
            if (contractElements == null)
            {
                return;
            }

            foreach (XElement el in contractElements)
            {
                // Every Contract element becomes its own contract, including repeated or identical
                // ones. With no Contract elements, no contract is added.
                var contract = new ObtatiaContract();
                member.AddContract(contract);

                contract.PayerId =
                    el.Elements("PayerID").Select(x => x.Value).FirstOrDefault().ToSourceableString();

                contract.TpaId =
                    el.Elements("TPAID").Select(x => x.Value).FirstOrDefault().ToSourceableString();

                contract.PackageName =
                    el.Elements("PackageName").Select(x => x.Value).FirstOrDefault().ToSourceableString();

                // StartDate, RenewalDate and ExpiryDate all use the same day-first pattern as
                // BirthDate.
                contract.StartDate =
                    el.Elements("StartDate").Select(x => x.Value).FirstOrDefault().ToSourceableNullableDateTime("dd/MM/yyyy");

                contract.RenewalDate =
                    el.Elements("RenewalDate").Select(x => x.Value).FirstOrDefault().ToSourceableNullableDateTime("dd/MM/yyyy");

                contract.ExpiryDate =
                    el.Elements("ExpiryDate").Select(x => x.Value).FirstOrDefault().ToSourceableNullableDateTime("dd/MM/yyyy");

                // The premium text is converted to a nullable decimal, while the identifiers
                // around it stay as strings.
                contract.GrossPremium =
                    el.Elements("GrossPremium").Select(x => x.Value).FirstOrDefault().ToSourceableNullableDecimal();

                contract.PolicyHolder =
                    el.Elements("PolicyHolder").Select(x => x.Value).FirstOrDefault().ToSourceableContractPolicyHolder();

                contract.CompanyId =
                    el.Elements("CompanyID").Select(x => x.Value).FirstOrDefault().ToSourceableString();
            }
        }
    }
}
