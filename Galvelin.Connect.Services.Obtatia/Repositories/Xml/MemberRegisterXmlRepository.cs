/*
 * Turns a member register XML document into a MemberRegisterTransaction. The shared base header
 * parsing runs first, then PayerID, TPAID and IntermediaryID are read from the Header element.
 * Each Person element under the root becomes one ObtatiaRootObject with its own ObtatiaMember.
 * ParseXml fills the person-level fields itself and passes the person's Member elements to
 * ParseMember, which then calls ParseContracts and ParseEstablishment on that same member object.
 * Every field is the text of the first child with the given tag, converted by a ToSourceable
 * extension, so repeated tags after the first are ignored.
 */
using System.Collections.Generic;
using System.Linq;
using Galvelin.Common.Extensions;
using Galvelin.Connect.Obtatia;
using Galvelin.Connect.Obtatia.Transactions;
using Galvelin.Connect.Services.Obtatia.Extensions;
using Galvelin.Connect.Services.Extensions;
using Galvelin.Connect.Services.Repositories.Xml;
using Galvelin.Connect.Transactions;
using System.Xml.Linq;

namespace Galvelin.Connect.Services.Obtatia.Repositories.Xml
{
    public class MemberRegisterXmlRepository : XmlRepositoryBase
    {
        public override PostOfficeTransaction ParseXml(XDocument xmlDocument)
        {
            // Guards against a null document; the reads below still expect the document to have a
            // root element.
            xmlDocument.ThrowIfNull("xmlDocument");

            #region Header

            var obtatia = new MemberRegisterTransaction();
            // Base-class header parsing runs first on the new transaction, and the three
            // Obtatia-specific header IDs are set afterwards.
            ParseHeader(xmlDocument, obtatia);

            // Takes the first Header child of the root; the next lines read from it with no null
            // test, so a Header element is expected to be present.
            var headerNode = xmlDocument.Root.Element("Header");
            // This read pattern is used throughout: Elements plus FirstOrDefault gives the first
            // matching child's text, or null when the tag is absent, and that value is passed to
            // the conversion extension. For example, two PayerID children holding A and B give A.
            obtatia.PayerId = headerNode.Elements("PayerID").Select(x => x.Value).FirstOrDefault().ToSourceableString();
            obtatia.TpaId = headerNode.Elements("TPAID").Select(x => x.Value).FirstOrDefault().ToSourceableString();
            obtatia.IntermediaryId = headerNode.Elements("IntermediaryID").Select(x => x.Value).FirstOrDefault().ToSourceableString();

            #endregion

            #region Person

            // Only direct Person children of the root are visited, in document order; with no
            // Person elements the transaction gets no root objects.
            foreach (var personNode in xmlDocument.Root.Elements("Person"))
            {
                var person = new ObtatiaRootObject();
                var member = new ObtatiaMember();
                // The member is linked to its person, and the person is attached to the
                // transaction, before any field is read, so these objects exist even when every
                // tag is missing.
                person.Member = member;
                obtatia.AddRootObject(person);

                #region Person

                // MemberType goes through the generic enum converter with ObtatiaMemberTypeEnum,
                // while gender, marital status, emirate, salary and commission use their own
                // dedicated converters.
                person.MemberType = personNode.Elements("MemberType").Select(x => x.Value).FirstOrDefault().ToSourceableEnum<ObtatiaMemberTypeEnum>();
                person.FullName = personNode.Elements("FullName").Select(x => x.Value).FirstOrDefault().ToSourceableString();
                person.BirthCertificateId = personNode.Elements("BirthCertificateID").Select(x => x.Value).FirstOrDefault().ToSourceableString();
                person.GdrfaFileNumber = personNode.Elements("GDRFAFileNumber").Select(x => x.Value).FirstOrDefault().ToSourceableString();

                person.FirstName = personNode.Elements("FirstName").Select(x => x.Value).FirstOrDefault().ToSourceableString();
                // Some tag names come from ObtatiaPersonXmlNodes constants and others are written
                // inline; both become plain element names with no XML namespace.
                person.SecondName = personNode.Elements(ObtatiaPersonXmlNodes.NODE_SECOND_NAME).Select(x => x.Value).FirstOrDefault().ToSourceableString();
                person.FamilyName = personNode.Elements(ObtatiaPersonXmlNodes.NODE_FAMILY_NAME).Select(x => x.Value).FirstOrDefault().ToSourceableString();
                person.ContactNumber = personNode.Elements("ContactNumber").Select(x => x.Value).FirstOrDefault().ToSourceableString();

                // BirthDate, Gender and EmiratesIdNumber are stored on the ObtatiaMember, not on
                // the person object. The dd/MM/yyyy pattern puts the day first, so 05/03/1990
                // reads as 5 March 1990.
                member.BirthDate = personNode.Elements("BirthDate").Select(x => x.Value).FirstOrDefault().ToSourceableNullableDateTime("dd/MM/yyyy");
                member.Gender = personNode.Elements("Gender").Select(x => x.Value).FirstOrDefault().ToSourceablePersonGender();

                person.Nationality = personNode.Elements("Nationality").Select(x => x.Value).FirstOrDefault().ToSourceableString();
                person.PassportNumber = personNode.Elements("PassportNumber").Select(x => x.Value).FirstOrDefault().ToSourceableString();
                person.MaritalStatus = personNode.Elements(ObtatiaPersonXmlNodes.NODE_MARITAL_STATUS).Select(x => x.Value).FirstOrDefault().ToSourceablePersonMaritalStatus();
                person.Email = personNode.Elements(ObtatiaPersonXmlNodes.NODE_EMAIL).Select(x => x.Value).FirstOrDefault().ToSourceableString();
                person.Emirate = personNode.Elements(ObtatiaPersonXmlNodes.NODE_EMIRATE).Select(x => x.Value).FirstOrDefault().ToSourceablePersonEmirate();
                // Residential and work locations become nullable integers rather than strings.
                person.ResidentialLocation = personNode.Elements(ObtatiaPersonXmlNodes.NODE_RESIDENTIAL_LOCATION).Select(x => x.Value).FirstOrDefault().ToSourceableNullableInt();
                person.WorkLocation = personNode.Elements(ObtatiaPersonXmlNodes.NODE_WORK_LOCATION).Select(x => x.Value).FirstOrDefault().ToSourceableNullableInt();
                person.Salary = personNode.Elements(ObtatiaPersonXmlNodes.NODE_SALARY).Select(x => x.Value).FirstOrDefault().ToSourceablePersonSalaryBracket();
                person.Commission = personNode.Elements(ObtatiaPersonXmlNodes.NODE_COMMISSION).Select(x => x.Value).FirstOrDefault().ToSourceablePersonCommission();
                member.EmiratesIdNumber = personNode.Elements("EmiratesIDNumber").Select(x => x.Value).FirstOrDefault().ToSourceableString();
                person.UidNumber = personNode.Elements(ObtatiaPersonXmlNodes.NODE_UID_NUMBER).Select(x => x.Value).FirstOrDefault().ToSourceableString();

                #endregion

                // Passes the person's direct Member children; ParseMember reads at most the first
                // of them into this person's member.
                ParseMember(member, personNode.Elements("Member"));
            }

            #endregion

            return obtatia;
        }
        /// <summary>
        /// Copies ID, Relation and RelationTo from the first Member element, then parses that
        /// element's contracts and establishments into the same member. With no Member element
        /// nothing is set here, and the member keeps only the fields ParseXml filled.
        /// </summary>
        private void ParseMember(ObtatiaMember member, IEnumerable<XElement> personElements)
        {
            // Guards against a null sequence; an empty sequence simply skips the loop.
            if (personElements == null)
            {
                return;
            }

            foreach (var personElement in personElements)
            {
                member.Id = personElement.Elements("ID").Select(x => x.Value).FirstOrDefault().ToSourceableString();
                member.Relation = personElement.Elements("Relation").Select(x => x.Value).FirstOrDefault().ToSourceableMemberRelation();
                member.RelationTo = personElement.Elements("RelationTo").Select(x => x.Value).FirstOrDefault().ToSourceableString();

                ParseContracts(member, personElement.Elements("Contract"));
                ParseEstablishment(member, personElement.Elements("Establishment"));

                // Returning after the first pass means any later Member elements are ignored. With
                // two Member children, only the first one's ID, contracts and establishments are
                // kept.
                return;
            }
        }
        /// <summary>
        /// Adds one ObtatiaContract for every Contract element, keeping document order, and does not
        /// check for duplicates.
        /// </summary>
        private void ParseContracts(ObtatiaMember member, IEnumerable<XElement> contractElements)
        {
            if (contractElements == null)
            {
                return;
            }

            foreach (var contractElement in contractElements)
            {
                var contract = new ObtatiaContract();
                // The contract is attached to the member before its fields are filled.
                member.AddContract(contract);

                // Each contract carries its own PayerID, read from the Contract element and
                // separate from the header PayerID.
                contract.PayerId = contractElement.Elements("PayerID").Select(x => x.Value).FirstOrDefault().ToSourceableString();
                contract.ProductOrigin = contractElement.Elements("ProductOrigin").Select(x => x.Value).FirstOrDefault().ToSourceableContractProductOrigin();
                contract.ProductCode = contractElement.Elements("ProductCode").Select(x => x.Value).FirstOrDefault().ToSourceableString();
                contract.PolicySequence = contractElement.Elements("PolicySequence").Select(x => x.Value).FirstOrDefault().ToSourceableString();
                contract.ProductId = contractElement.Elements("ProductID").Select(x => x.Value).FirstOrDefault().ToSourceableString();
                contract.PolicyId = contractElement.Elements("PolicyID").Select(x => x.Value).FirstOrDefault().ToSourceableString();
                contract.TopUpPolicy = contractElement.Elements("TopUpPolicy").Select(x => x.Value).FirstOrDefault().ToSourceableTopUpPolicy();
                // Enrollment and deletion dates use the same day-first dd/MM/yyyy pattern as the
                // birth date.
                contract.EnrollmentDate = contractElement.Elements("EnrollmentDate").Select(x => x.Value).FirstOrDefault().ToSourceableNullableDateTime("dd/MM/yyyy");
                contract.DeletionDate = contractElement.Elements("DeletionDate").Select(x => x.Value).FirstOrDefault().ToSourceableNullableDateTime("dd/MM/yyyy");
                // Premiums and fees are nullable decimals, while the copay fields from IPCopay
                // onward stay strings with no numeric conversion.
                contract.GrossPremium = contractElement.Elements("GrossPremium").Select(x => x.Value).FirstOrDefault().ToSourceableNullableDecimal();
                contract.NetPremium = contractElement.Elements("NetPremium").Select(x => x.Value).FirstOrDefault().ToSourceableNullableDecimal();
                contract.ActualPremium = contractElement.Elements("ActualPremium").Select(x => x.Value).FirstOrDefault().ToSourceableNullableDecimal();
                contract.IntermediaryFee = contractElement.Elements("IntermediaryFee").Select(x => x.Value).FirstOrDefault().ToSourceableNullableDecimal();
                // TPAFeeType uses the generic enum converter with TpaFeeTypeEnum; the TPAFee
                // amount is read separately as a decimal.
                contract.TpaFeeType = contractElement.Elements("TPAFeeType").Select(x => x.Value).FirstOrDefault().ToSourceableEnum<TpaFeeTypeEnum>();
                contract.TpaFee = contractElement.Elements("TPAFee").Select(x => x.Value).FirstOrDefault().ToSourceableNullableDecimal();
                contract.IpCopay = contractElement.Elements("IPCopay").Select(x => x.Value).FirstOrDefault().ToSourceableString();
                contract.OpCopay = contractElement.Elements("OPCopay").Select(x => x.Value).FirstOrDefault().ToSourceableString();
                contract.OpConsultationCopay = contractElement.Elements("OPConsultationCopay").Select(x => x.Value).FirstOrDefault().ToSourceableString();
                contract.PharmacyCopay = contractElement.Elements("PharmacyCopay").Select(x => x.Value).FirstOrDefault().ToSourceableString();
                contract.DentalCopay = contractElement.Elements("DentalCopay").Select(x => x.Value).FirstOrDefault().ToSourceableString();
                contract.OpticalCopay = contractElement.Elements("OpticalCopay").Select(x => x.Value).FirstOrDefault().ToSourceableString();
                contract.MaternityCopay = contractElement.Elements("MaternityCopay").Select(x => x.Value).FirstOrDefault().ToSourceableString();
            }
        }
        /// <summary>
        /// Adds one ObtatiaEstablishment for every Establishment element found under the first Member
        /// element.
        /// </summary>
        private void ParseEstablishment(ObtatiaMember member, IEnumerable<XElement> establishmentElements)
        {
            if (establishmentElements == null)
            {
                return;
            }

            foreach (var xmlElement in establishmentElements)
            {
                var establishment = new ObtatiaEstablishment();
                // As with contracts, the establishment is attached before its fields are filled,
                // and repeated entries are not detected.
                member.AddEstablishment(establishment);

                establishment.EntityType = xmlElement.Elements("EntityType").Select(x => x.Value).FirstOrDefault().ToSourceableEstablishmentEntityType();
                establishment.EntityId = xmlElement.Elements("EntityID").Select(x => x.Value).FirstOrDefault().ToSourceableString();
                establishment.ContactNumber = xmlElement.Elements("ContactNumber").Select(x => x.Value).FirstOrDefault().ToSourceableString();
                // The email tag name comes from ObtatiaPersonXmlNodes, so it is the same Email tag
                // that persons use.
                establishment.Email = xmlElement.Elements(ObtatiaPersonXmlNodes.NODE_EMAIL).Select(x => x.Value).FirstOrDefault().ToSourceableString();
            }
        }
    }
}
