/*
 * Turns a member registration transaction into an XML document and then into UTF-8 bytes.
 * GenerateXml gets the text from the base class's GenerateXmlAsString. The GenerateXmlDocument
 * override checks the transaction and takes the document and header built by the base class's
 * CreateXmlDocument. It then adds the payer, TPA and intermediary IDs to the header and appends
 * one Person per root object, with an optional Member holding contracts and establishments. Each
 * private Create...Node helper builds one detached element from one entity, and the caller
 * attaches it, so the order of the Add calls fixes the element order in the output.
 */
using System;
using System.Text;
using System.Xml.Linq;
using Galvelin.Common.Extensions;
using Galvelin.Connect.Obtatia;
using Galvelin.Connect.Obtatia.Extensions;
using Galvelin.Connect.Obtatia.Transactions;
using Galvelin.Connect.Services.Obtatia.Extensions;
using Galvelin.Connect.Services.Extensions;
using Galvelin.Connect.Services.Repositories.Xml.Generators;
using Galvelin.Connect.Transactions;

namespace Galvelin.Connect.Services.Obtatia.Repositories.Xml.Generators
{
    /// <summary>
    /// Builds a member registration document: one Person per root object, each with an optional
    /// Member holding its contracts and establishments.
    /// </summary>
    public class MemberRegisterXmlGenerator : XmlGeneratorBase
    {
        /// <summary>
        /// The caller product name is only passed on to the base class.
        /// </summary>
        public MemberRegisterXmlGenerator(string callerProductName)
            : base(callerProductName)
        {
        }

        public override byte[] GenerateXml(PostOfficeTransaction transaction, PostOfficeTransaction originalTransaction = null)
        {
            // The base class produces the XML text from this transaction and the optional
            // original.
            string memberRegisterXml = GenerateXmlAsString(transaction, originalTransaction);
            // Encoding.UTF8.GetBytes writes no byte order mark, so the bytes start directly with
            // the XML text.
            byte[] memberRegisterXmlAsBytes = Encoding.UTF8.GetBytes(memberRegisterXml);
            return memberRegisterXmlAsBytes;
        }

        protected override XDocument GenerateXmlDocument(PostOfficeTransaction transaction, PostOfficeTransaction originalTransaction = null)
        {
            // The null check comes first because the error message below reads
            // transaction.TransactionType.
            transaction.ThrowIfNull("transaction");

            // Any other transaction type is rejected with a message naming the expected
            // transaction type and the actual runtime type.
            var obtatiaMemberRegisterTransaction = transaction as MemberRegisterTransaction;
            if (obtatiaMemberRegisterTransaction == null)
            {
                throw new Exception(
                    string.Format(
                        "Unable to generate {0} transaction from object of type {1}.",
                        transaction.TransactionType.Value.ToTransactionTypeAsString(),
                        transaction.GetType()
                    )
                );
            }

            // The original transaction is passed on unchanged to the base class; this method
            // itself never reads it.
            XDocument obtatiaMemberRegisterXmlDocument = CreateXmlDocument(transaction, originalTransaction);

            if (obtatiaMemberRegisterXmlDocument == null)
            {
                throw new NullReferenceException("Xml document is null.");
            }

            if (obtatiaMemberRegisterXmlDocument.Root == null)
            {
                throw new NullReferenceException("Xml document is created without root.");
            }

            // Both a null list and an empty list fail with the same message, so no document with
            // only a header is returned.
            if (obtatiaMemberRegisterTransaction.RootObjects == null || obtatiaMemberRegisterTransaction.RootObjects.Count <= 0)
            {
                throw new Exception(TRANSACTION_HAS_NO_PERSON);
            }

            // The header is created by CreateXmlDocument; the IDs below are inserted into it after
            // ReceiverID.
            XElement headerNode = obtatiaMemberRegisterXmlDocument.Root.Element("Header");

            if (headerNode == null)
            {
                throw new NullReferenceException("Xml document is created without Header.");
            }

            // The three IDs end up in the header directly after ReceiverID, ahead of whatever else
            // CreateXmlDocument placed there.
            XElement receiverIdNode = headerNode.Element("ReceiverID");

            // Each AddOptionalAfterSelf inserts directly after ReceiverID, so they are added in
            // reverse: the resulting order is PayerID, TPAID, IntermediaryID.
            receiverIdNode.AddOptionalAfterSelf("IntermediaryID", obtatiaMemberRegisterTransaction.IntermediaryId);
            receiverIdNode.AddOptionalAfterSelf("TPAID", obtatiaMemberRegisterTransaction.TpaId);
            receiverIdNode.AddOptionalAfterSelf("PayerID", obtatiaMemberRegisterTransaction.PayerId);

            // Persons are appended to the root after the Header, in the same order as RootObjects.
            foreach (var person in obtatiaMemberRegisterTransaction.RootObjects)
            {
                // The person's own fields are complete before Member is appended, so Member is
                // always the last child of Person.
                XElement personNode = CreatePersonNode(person);
                obtatiaMemberRegisterXmlDocument.Root.Add(personNode);

                // Members are written only when present; CreatePersonNode likewise reads
                // person.Member only when a Person carries one.
                if (person.Member != null)
                {
                    // Inside Member, ID, Relation and RelationTo come first, then all contracts,
                    // then all establishments.
                    XElement memberNode = CreateMemberNode(person.Member);
                    personNode.Add(memberNode);

                    // HasContract guards the loop, so Contracts is only enumerated when that check
                    // passes.
                    if (person.Member.HasContract())
                    {
                        foreach (var contract in person.Member.Contracts)
                        {
                            XElement contractNode = CreateContractNode(contract);
                            memberNode.Add(contractNode);
                        }
                    }

                    // Establishments get the same guard, and they always follow the contracts.
                    if (person.Member.HasEstablishment())
                    {
                        foreach (var establishment in person.Member.Establishments)
                        {
                            XElement establishmentNode = CreateEstablishmentNode(establishment);
                            memberNode.Add(establishmentNode);
                        }
                    }
                }
            }

            return obtatiaMemberRegisterXmlDocument;
        }

        /// <summary>
        /// Builds the Person fields in a fixed order. For example, a person without a Member goes
        /// straight from ContactNumber to Nationality and writes no EmiratesIDNumber. With a
        /// Member, BirthDate and Gender are added between those two elements, and EmiratesIDNumber
        /// is read from the Member.
        /// </summary>
        private XElement CreatePersonNode(ObtatiaRootObject person)
        {
            var personNode = new XElement("Person");

            personNode.AddOptionalElement("MemberType", person.MemberType);

            personNode.AddOptionalElement("FullName", person.FullName);
            personNode.AddOptionalElement("FirstName", person.FirstName);
            personNode.AddOptionalElement("SecondName", person.SecondName);
            personNode.AddOptionalElement("FamilyName", person.FamilyName);

            // ContactNumber is written only when its value is non-null. Email uses the same check
            // further down.
            if (person.ContactNumber.Value != null)
            {
                personNode.Add(new XElement("ContactNumber", person.ContactNumber));
            }

            // Birth date uses day/month/year with no time part.
            if (person.Member != null)
            {
                // BirthDate and Gender come from the Member, not the Person, which is why they
                // depend on the null check above.
                personNode.Add(new XElement("BirthDate", person.Member.BirthDate.Value.ToFormattedString("dd/MM/yyyy")));
                // Gender, MaritalStatus, Emirate, Salary and Commission are all written as their
                // values cast to int.
                personNode.Add(new XElement("Gender", (int)person.Member.Gender.Value));
            }
            // Nationality, PassportNumber, ResidentialLocation and WorkLocation are added
            // directly, with no null check.
            personNode.Add(new XElement("Nationality", person.Nationality));
            personNode.Add(new XElement("PassportNumber", person.PassportNumber));
            personNode.Add(new XElement("MaritalStatus", (int)person.MaritalStatus.Value));

            if (person.Email.Value != null)
            {
                personNode.Add(new XElement("Email", person.Email));
            }
            personNode.Add(new XElement("Emirate", (int)person.Emirate.Value));
            personNode.Add(new XElement("ResidentialLocation", person.ResidentialLocation));
            personNode.Add(new XElement("WorkLocation", person.WorkLocation));
            personNode.Add(new XElement("Salary", (int)person.Salary.Value));
            personNode.Add(new XElement("Commission", (int)person.Commission.Value));

            if (person.Member != null)
            {
                // EmiratesIDNumber sits after Commission and before the other identity numbers,
                // and only a Member can supply it.
                personNode.AddOptionalElement("EmiratesIDNumber", person.Member.EmiratesIdNumber);
            }
            personNode.AddOptionalElement("UIDNumber", person.UidNumber);
            personNode.AddOptionalElement("GDRFAFileNumber", person.GdrfaFileNumber);
            personNode.AddOptionalElement("BirthCertificateID", person.BirthCertificateId);

            return personNode;
        }

        /// <summary>
        /// All three Member fields are always written; Relation is written as its int value.
        /// </summary>
        private XElement CreateMemberNode(ObtatiaMember member)
        {
            var memberNode = new XElement("Member");

            memberNode.Add(new XElement("ID", member.Id));
            memberNode.Add(new XElement("Relation", (int)member.Relation.Value));
            memberNode.Add(new XElement("RelationTo", member.RelationTo));

            return memberNode;
        }

        private XElement CreateContractNode(ObtatiaContract contract)
        {
            var contractNode = new XElement("Contract");

            // A contract can carry its own PayerID, separate from the PayerID in the header.
            contractNode.AddOptionalElement("PayerID", contract.PayerId);
            contractNode.Add(new XElement("ProductOrigin", (int)contract.ProductOrigin.Value));
            // ProductOrigin, ProductCode, ProductID and PolicyID are always written, and
            // ProductOrigin is written as its int value.
            contractNode.Add(new XElement("ProductCode", contract.ProductCode));
            contractNode.Add(new XElement("ProductID", contract.ProductId));
            contractNode.Add(new XElement("PolicyID", contract.PolicyId));
            contractNode.AddOptionalElement("PolicySequence", contract.PolicySequence);
            // A TopUpPolicy value of -1 means the element is left out.
            if ((int)contract.TopUpPolicy.Value != -1)
            {
                contractNode.Add(new XElement("TopUpPolicy", (int)contract.TopUpPolicy.Value));
            }
            // Enrollment and deletion dates are always written, each as day/month/year.
            contractNode.Add(new XElement("EnrollmentDate", contract.EnrollmentDate.Value.ToFormattedString("dd/MM/yyyy")));
            contractNode.Add(new XElement("DeletionDate", contract.DeletionDate.Value.ToFormattedString("dd/MM/yyyy")));
            // Gross premium is always written with two decimals; the other premium and copay
            // fields are optional.
            contractNode.Add(new XElement("GrossPremium", contract.GrossPremium.Value.ToFormattedString(2, false)));

            // The remaining fee and copay elements are passed to AddOptionalElement in the fixed
            // order ActualPremium through MaternityCopay.
            contractNode.AddOptionalElement("ActualPremium", contract.ActualPremium);
            contractNode.AddOptionalElement("NetPremium", contract.NetPremium);
            contractNode.AddOptionalElement("IntermediaryFee", contract.IntermediaryFee);
            contractNode.AddOptionalElement("TPAFeeType", contract.TpaFeeType);
            contractNode.AddOptionalElement("TPAFee", contract.TpaFee);
            contractNode.AddOptionalElement("IPCopay", contract.IpCopay);
            contractNode.AddOptionalElement("OPCopay", contract.OpCopay);
            contractNode.AddOptionalElement("OPConsultationCopay", contract.OpConsultationCopay);
            contractNode.AddOptionalElement("PharmacyCopay", contract.PharmacyCopay);
            contractNode.AddOptionalElement("DentalCopay", contract.DentalCopay);
            contractNode.AddOptionalElement("OpticalCopay", contract.OpticalCopay);
            contractNode.AddOptionalElement("MaternityCopay", contract.MaternityCopay);

            return contractNode;
        }

        /// <summary>
        /// All four Establishment fields are always written, and EntityType is written as its int
        /// value.
        /// </summary>
        private XElement CreateEstablishmentNode(ObtatiaEstablishment establishment)
        {
            var establishmentNode = new XElement("Establishment");

            establishmentNode.Add(new XElement("EntityType", (int)establishment.EntityType.Value));
            establishmentNode.Add(new XElement("EntityID", establishment.EntityId));
            establishmentNode.Add(new XElement("ContactNumber", establishment.ContactNumber));
            establishmentNode.Add(new XElement("Email", establishment.Email));

            return establishmentNode;
        }

        /// <summary>
        /// This is the message thrown when a transaction has no root objects.
        /// </summary>
        private const string TRANSACTION_HAS_NO_PERSON = "Transaction has no person.";
    }
}
