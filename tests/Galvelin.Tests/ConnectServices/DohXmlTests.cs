/*
 * Builds DOH claim submission, remittance advice and person register transactions in memory,
 * writes each one to a post-office file and reads it back, comparing the values. Header fills the
 * shared header fields. WriteAndRead does the write, the read and the header checks, then hands
 * back the typed transaction for each test's own asserts. Two more tests start from a written
 * claim submission and expect the reader to refuse it: once with a mandatory element removed, and
 * once with a schema folder that holds no schemas.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Galvelin.Connect;
using Galvelin.Connect.Services.Extensions;
using Galvelin.Connect.Services.Repositories.Xml;
using Galvelin.Connect.Services.Repositories.Xml.Generators;
using Galvelin.Connect.Transactions;
using Galvelin.Connect.Transactions.Haad;
using Xunit;

namespace Galvelin.Tests.ConnectServices
{
    /// <summary>
    /// DOH transactions written by XmlGeneratorFactory and read back by XmlRepositoryFactory, which
    /// checks them against the XSDs shipped with Galvelin.Connect.Services (copied to Galvelin/GCF/Schemas/HAAD beside
    /// the test assembly, the folder the factory reads under Mono).
    /// </summary>
    public class DohXmlTests
    {
        /// <summary>
        /// A fixed instant is shared by the header, the encounter and the activities, so read-back
        /// values compare exactly with it and with times derived from it.
        /// </summary>
        private static readonly DateTime Start = new DateTime(2024, 3, 5, 14, 30, 0);

        /// <summary>
        /// Fills the header fields every transaction needs and names the file from the sender and
        /// the transaction type, for example "MF1234_" followed by the type's value. The caller's
        /// own object is filled and returned.
        /// </summary>
        private static T Header<T>(T transaction) where T : PostOfficeTransaction
        {
            transaction.SenderId = "MF1234".ToSourceableString();
            transaction.ReceiverId = "A001".ToSourceableString();
            transaction.TransactionDate = Start.ToSourceableNullableDateTime();
            transaction.DispositionFlag = DispositionFlagEnum.Test.ToSourceableEnum();
            transaction.TransactionFileName = "MF1234_" + transaction.TransactionType.Value;
            return transaction;
        }

        /// <summary>
        /// Writes the transaction to a file, reads the bytes back under the same name and checks
        /// the header. The reader picks the transaction class, which must be T.
        /// </summary>
        private static T WriteAndRead<T>(PostOfficeTransaction transaction) where T : PostOfficeTransaction
        {
            var file = new XmlGeneratorFactory().GetPostOfficeFile(transaction, "Tests");
            // The file name is the transaction's file name with ".xml" added, and the reader is
            // given that same name.
            Assert.Equal(transaction.TransactionFileName + ".xml", file.Name);

            ValidationErrorsCollection errors;
            var read = new XmlRepositoryFactory().GetTransaction(file.Content, file.Name, out errors);

            // Errors stay null when the file passed the schema check, whereas a failing file gives
            // a collection, as the later tests show.
            Assert.Null(errors);
            Assert.Equal("MF1234", read.SenderId.Value);
            Assert.Equal("A001", read.ReceiverId.Value);
            Assert.Equal(Start, read.TransactionDate.Value);
            Assert.Equal(DispositionFlagEnum.Test, read.DispositionFlag.Value);
            // The count stated in the file header must equal the number of records the transaction
            // held, which is one in each test here.
            Assert.Equal(transaction.RecordCount, read.HeaderRecordCount.Value);
            // The read transaction keeps the very byte array it was read from, not a copy.
            Assert.Same(file.Content, read.TransactionFileContent);
            return Assert.IsType<T>(read);
        }

        /// <summary>
        /// Builds one claim holding an encounter, a principal diagnosis with a POA indicator, a CPT
        /// visit with a LOINC observation, a drug with a patient share, and a correction
        /// resubmission with an attachment. Two tests use it.
        /// </summary>
        private static ClaimSubmissionTransaction BuildClaimSubmission()
        {
            var transaction = Header(new ClaimSubmissionTransaction());
            // IdPayer is left unset here, so the read-back checks that it comes back null.
            var claim = new DohRootObject
            {
                Id = "CLM-1".ToSourceableString(),
                PayerId = "A001".ToSourceableString(),
                ProviderId = "MF1234".ToSourceableString(),
                Gross = 100m.ToSourceableNullableDecimal(),
                PatientShare = 12.5m.ToSourceableNullableDecimal(),
                Net = 87.5m.ToSourceableNullableDecimal(),
                Vat = 4.38m.ToSourceableNullableDecimal(),
                PackageName = "Gold".ToSourceableString()
            };
            // Member is used without being assigned, so a new root object already holds one, and
            // its ID and Emirates ID number are written with the claim.
            claim.Member.Id = "MEM-77".ToSourceableString();
            claim.Member.EmiratesIdNumber = "784-1990-1234567-1".ToSourceableString();
            transaction.AddRootObject(claim);

            claim.AddEncounter(new DohEncounter
            {
                FacilityId = "MF1234".ToSourceableString(),
                Type = EncounterTypeEnum.NoBedNoER.ToSourceableEnum(),
                PatientId = "PAT-9".ToSourceableString(),
                Start = Start.ToSourceableNullableDateTime(),
                End = Start.AddHours(1).ToSourceableNullableDateTime(),
                StartType = DohEncounterStartTypeEnum.Elective.ToSourceableEnum(),
                EndType = EncounterEndTypeEnum.DischargedWithApproval.ToSourceableEnum()
            });

            var diagnosis = new DohDiagnosis { Type = DohDiagnosisTypeEnum.Principal.ToSourceableEnum() };
            ((Diagnosis)diagnosis).Code = "J20.9".ToSourceableString();
            // The indicator hangs under the diagnosis, and the test expects exactly one of them
            // back.
            diagnosis.AddDxInfoIndicator(new DohDxInfo { Type = DohDxInfoTypeEnum.POA.ToSourceableEnum(), Code = "Y".ToSourceableString() });
            claim.AddDiagnosis(diagnosis);

            var visit = new DohActivity
            {
                Id = "ACT-1".ToSourceableString(),
                Start = Start.ToSourceableNullableDateTime(),
                Type = ActivityTypeEnum.CPT.ToSourceableEnum(),
                Code = "99213".ToSourceableString(),
                Quantity = 1m.ToSourceableNullableDecimal(),
                Net = 80m.ToSourceableNullableDecimal(),
                Clinician = "DOH-P-1".ToSourceableString(),
                Vat = 4m.ToSourceableNullableDecimal(),
                VatPercent = 5m.ToSourceableNullableDecimal()
            };
            // The observation's Code, Value and ValueType are set through the Observation type,
            // the same way the read-back reads them.
            var observation = new DohObservation { Type = DohObservationTypeEnum.Loinc.ToSourceableEnum() };
            ((Observation)observation).Code = "8480-6".ToSourceableString();
            ((Observation)observation).Value = "120".ToSourceableString();
            ((Observation)observation).ValueType = "mmHg".ToSourceableString();
            // The observation belongs to the visit, which is then added as the claim's first
            // activity, and the read-back expects the activities in the order they were added.
            visit.AddObservation(observation);
            claim.AddActivity(visit);

            // A drug with a patient share is written with a "Drug patient share" observation, from
            // which the parser takes the share back.
            claim.AddActivity(new DohActivity
            {
                Id = "ACT-2".ToSourceableString(),
                Start = Start.ToSourceableNullableDateTime(),
                Type = ActivityTypeEnum.Drug.ToSourceableEnum(),
                Code = "B46-4387-00778-01".ToSourceableString(),
                Quantity = 2m.ToSourceableNullableDecimal(),
                Net = 7.5m.ToSourceableNullableDecimal(),
                Clinician = "DOH-P-1".ToSourceableString(),
                PatientShare = 12.5m.ToSourceableNullableDecimal()
            });

            // Resubmission is used without being assigned, like Member, and it is written with its
            // type, comment and attachment.
            claim.Resubmission.Type = ResubmissionTypeEnum.Correction.ToSourceableEnum();
            claim.Resubmission.Comment = "Code corrected".ToSourceableString();
            // The attachment is wrapped with a null source and holds four bytes under a file name,
            // and the read-back compares those bytes.
            claim.Resubmission.Attachment = new Galvelin.Common.Primitives.Sourceable<string, Attachment>(null, new Attachment(new byte[] { 37, 80, 68, 70 }, "report.pdf"));
            return transaction;
        }

        [Fact]
        public void ClaimSubmissionWrittenAndReadBackKeepsItsValues()
        {
            var read = WriteAndRead<ClaimSubmissionTransaction>(BuildClaimSubmission());

            // Assert.Single also fails if the reader split or duplicated the claim.
            var claim = Assert.Single(read.RootObjects);
            Assert.Equal("CLM-1", claim.Id.Value);
            // IdPayer was never set on the submission, so it must come back empty rather than
            // holding some other ID.
            Assert.Null(claim.IdPayer.Value);
            Assert.Equal("MEM-77", claim.Member.Id.Value);
            Assert.Equal("784-1990-1234567-1", claim.Member.EmiratesIdNumber.Value);
            Assert.Equal("A001", claim.PayerId.Value);
            Assert.Equal(100m, claim.Gross.Value);
            Assert.Equal(12.5m, claim.PatientShare.Value);
            Assert.Equal(87.5m, claim.Net.Value);
            Assert.Equal(4.38m, claim.Vat.Value);
            Assert.Equal("Gold", claim.PackageName.Value);

            var encounter = Assert.Single(claim.Encounters);
            Assert.Equal(EncounterTypeEnum.NoBedNoER, encounter.Type.Value);
            Assert.Equal("PAT-9", encounter.PatientId.Value);
            // The encounter end was written as one hour after Start and must come back to the same
            // instant.
            Assert.Equal(Start.AddHours(1), encounter.End.Value);
            Assert.Equal(DohEncounterStartTypeEnum.Elective, encounter.StartType.Value);
            Assert.Equal(EncounterEndTypeEnum.DischargedWithApproval, encounter.EndType.Value);

            var diagnosis = Assert.Single(claim.Diagnoses);
            Assert.Equal(DohDiagnosisTypeEnum.Principal, diagnosis.Type.Value);
            Assert.Equal("J20.9", ((Diagnosis)diagnosis).Code.Value);
            var dxInfo = Assert.Single(diagnosis.DxInfoIndicators);
            Assert.Equal(DohDxInfoTypeEnum.POA, dxInfo.Type.Value);
            Assert.Equal("Y", dxInfo.Code.Value);

            // Both activities come back in the order they were added: the CPT visit first, then
            // the drug.
            Assert.Equal(2, claim.Activities.Count);
            var visit = claim.Activities[0];
            Assert.Equal(ActivityTypeEnum.CPT, visit.Type.Value);
            Assert.Equal(Start, visit.Start.Value);
            Assert.Equal(80m, visit.Net.Value);
            Assert.Equal("DOH-P-1", visit.Clinician.Value);
            Assert.Equal(4m, visit.Vat.Value);
            Assert.Equal(5m, visit.VatPercent.Value);
            var observation = Assert.Single(visit.Observations);
            Assert.Equal(DohObservationTypeEnum.Loinc, observation.Type.Value);
            Assert.Equal("120", ((Observation)observation).Value.Value);
            Assert.Equal("mmHg", ((Observation)observation).ValueType.Value);

            var drug = claim.Activities[1];
            Assert.Equal(ActivityTypeEnum.Drug, drug.Type.Value);
            Assert.Equal(2m, drug.Quantity.Value);
            Assert.Equal(12.5m, drug.PatientShare.Value);
            // The test gave the drug no observation, so the single one read back is the one
            // written for its patient share, with "AED" as its value type.
            Assert.Equal("AED", ((Observation)Assert.Single(drug.Observations)).ValueType.Value);

            Assert.Equal(ResubmissionTypeEnum.Correction, claim.Resubmission.Type.Value);
            Assert.Equal("Code corrected", claim.Resubmission.Comment.Value);
            // The attachment's bytes are compared element by element with the four that were
            // written.
            Assert.Equal(new byte[] { 37, 80, 68, 70 }, claim.Resubmission.Attachment.Value.FileContent.Content);
        }

        [Fact]
        public void RemittanceAdviceWrittenAndReadBackKeepsItsValues()
        {
            // A remittance carries the payer's claim ID, a payment reference, a settlement date
            // and comments on the claim, and payment and denial fields on each activity.
            var transaction = Header(new RemittanceAdviceTransaction());
            var claim = new DohRootObject
            {
                Id = "CLM-1".ToSourceableString(),
                IdPayer = "PAYER-CLM-1".ToSourceableString(),
                ProviderId = "MF1234".ToSourceableString(),
                PaymentReference = "PAY-2024-03".ToSourceableString(),
                DateSettlement = Start.AddDays(20).ToSourceableNullableDateTime(),
                Comments = "Partly paid".ToSourceableString()
            };
            transaction.AddRootObject(claim);
            // The encounter is given only its facility ID.
            claim.AddEncounter(new DohEncounter { FacilityId = "MF1234".ToSourceableString() });
            claim.AddActivity(new DohActivity
            {
                Id = "ACT-1".ToSourceableString(),
                Start = Start.ToSourceableNullableDateTime(),
                Type = ActivityTypeEnum.CPT.ToSourceableEnum(),
                Code = "99213".ToSourceableString(),
                Quantity = 1m.ToSourceableNullableDecimal(),
                Net = 80m.ToSourceableNullableDecimal(),
                List = 90m.ToSourceableNullableDecimal(),
                Clinician = "DOH-P-1".ToSourceableString(),
                Gross = 100m.ToSourceableNullableDecimal(),
                PatientShare = 20m.ToSourceableNullableDecimal(),
                PaymentAmount = 60m.ToSourceableNullableDecimal(),
                DenialCode = "MNEC-004".ToSourceableString()
            });

            var read = WriteAndRead<RemittanceAdviceTransaction>(transaction);

            var readClaim = Assert.Single(read.RootObjects);
            Assert.Equal("PAYER-CLM-1", readClaim.IdPayer.Value);
            Assert.Equal("PAY-2024-03", readClaim.PaymentReference.Value);
            // Settlement was written as 20 days after Start and must come back to the same
            // instant.
            Assert.Equal(Start.AddDays(20), readClaim.DateSettlement.Value);
            Assert.Equal("Partly paid", readClaim.Comments.Value);
            Assert.Equal("MF1234", Assert.Single(readClaim.Encounters).FacilityId.Value);
            var activity = Assert.Single(readClaim.Activities);
            Assert.Equal(90m, activity.List.Value);
            Assert.Equal(100m, activity.Gross.Value);
            Assert.Equal(20m, activity.PatientShare.Value);
            Assert.Equal(60m, activity.PaymentAmount.Value);
            Assert.Equal("MNEC-004", activity.DenialCode.Value);
        }

        [Fact]
        public void PersonRegisterWrittenAndReadBackKeepsItsValues()
        {
            var transaction = Header(new PersonRegisterTransaction());
            // The person root object is built through the constructor that takes an argument,
            // given null here. It carries names, nationality and residence rather than claim
            // fields.
            var person = new DohRootObject(null)
            {
                UnifiedNumber = "UN-55".ToSourceableString(),
                FirstNameEn = "Mariam".ToSourceableString(),
                LastNameEn = "Haddad".ToSourceableString(),
                FirstNameAr = "مريم".ToSourceableString(),
                ContactNumber = "+971-50-1234567".ToSourceableString(),
                Nationality = "Jordan".ToSourceableString(),
                NationalityCode = 400.ToSourceableNullableInt(),
                City = "Al Ain".ToSourceableString(),
                EmirateOfResidence = EmirateEnum.AbuDhabi.ToSourceableEnum(),
                PassportNumber = "P1234567".ToSourceableString()
            };
            transaction.AddRootObject(person);
            // Member fields are set after the person has been added to the transaction, on the
            // Member the root object already holds.
            person.Member.BirthDate = new DateTime(1990, 3, 5).ToSourceableNullableDateTime();
            person.Member.Gender = PersonGenderEnum.Female.ToSourceableEnum();
            person.Member.EmiratesIdNumber = "784-1990-1234567-1".ToSourceableString();
            person.Member.Id = "MEM-77".ToSourceableString();
            person.Member.Relation = MemberRelationEnum.Principal.ToSourceableEnum();
            // One contract, with payer, package, dates, premium, policy holder and VAT, is added
            // to the member.
            person.Member.AddContract(new DohContract
            {
                PayerId = "A001".ToSourceableString(),
                PackageName = "Gold".ToSourceableString(),
                StartDate = new DateTime(2024, 1, 1).ToSourceableNullableDateTime(),
                ExpiryDate = new DateTime(2024, 12, 31).ToSourceableNullableDateTime(),
                GrossPremium = 5000m.ToSourceableNullableDecimal(),
                PolicyHolder = ContractPolicyHolderEnum.Government.ToSourceableEnum(),
                Vat = 250m.ToSourceableNullableDecimal()
            });

            var read = WriteAndRead<PersonRegisterTransaction>(transaction);

            var readPerson = Assert.Single(read.RootObjects);
            Assert.Equal("UN-55", readPerson.UnifiedNumber.Value);
            Assert.Equal("Mariam", readPerson.FirstNameEn.Value);
            // The Arabic first name must survive the round trip unchanged.
            Assert.Equal("مريم", readPerson.FirstNameAr.Value);
            // NationalityCode is an integer and must come back as 400.
            Assert.Equal(400, readPerson.NationalityCode.Value);
            Assert.Equal(EmirateEnum.AbuDhabi, readPerson.EmirateOfResidence.Value);
            Assert.Equal(new DateTime(1990, 3, 5), readPerson.Member.BirthDate.Value);
            Assert.Equal(PersonGenderEnum.Female, readPerson.Member.Gender.Value);
            Assert.Equal("MEM-77", readPerson.Member.Id.Value);
            Assert.Equal(MemberRelationEnum.Principal, readPerson.Member.Relation.Value);
            var contract = Assert.Single(readPerson.Member.Contracts);
            Assert.Equal("Gold", contract.PackageName.Value);
            Assert.Equal(new DateTime(2024, 12, 31), contract.ExpiryDate.Value);
            Assert.Equal(5000m, contract.GrossPremium.Value);
            Assert.Equal(ContractPolicyHolderEnum.Government, contract.PolicyHolder.Value);
            Assert.Equal(250m, contract.Vat.Value);
        }

        [Fact]
        public void FileMissingAMandatoryElementComesBackWithASchemaErrorNamingIt()
        {
            // Starts from a valid written claim submission and removes one mandatory element, so
            // any failure comes from that element alone.
            var file = new XmlGeneratorFactory().GetPostOfficeFile(BuildClaimSubmission(), "Tests");
            // The content is decoded as UTF-8 so that it can be edited as XML.
            var document = XDocument.Parse(Encoding.UTF8.GetString(file.Content));
            // Removes PatientID from the first Encounter of the first Claim under the root.
            document.Root.Element("Claim").Element("Encounter").Element("PatientID").Remove();
            // XDocument.ToString writes no XML declaration, and the edited text is encoded again
            // as UTF-8 for the reader.
            var content = Encoding.UTF8.GetBytes(document.ToString());

            ValidationErrorsCollection errors;
            var read = new XmlRepositoryFactory().GetTransaction(content, file.Name, out errors);

            // A file that fails the schema check gives no transaction, only the errors.
            Assert.Null(read);
            Assert.True(errors.HasError());
            // At least one entry must be of the Error type and must name the removed element.
            Assert.Contains(errors.ValidationErrors, e => e.ErrorType == ErrorTypeEnum.Error && e.ErrorDescription.Contains("PatientID"));
        }

        [Fact]
        public void EmptySchemaFolderRefusesEveryFile()
        {
            var file = new XmlGeneratorFactory().GetPostOfficeFile(BuildClaimSubmission(), "Tests");
            // A new, empty folder in the temp directory is used as the schema folder.
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            try
            {
                // ValidateXml is called directly, with no schema files to load.
                var errors = new EmptySchemaFolderFactory(folder).ValidateXml(file.Content, file.Name);

                Assert.True(errors.HasError());
                // Exactly one error must come back, and it must say that the schema files were not
                // found.
                Assert.Contains("Schema files are not found", errors.ValidationErrors.Single().ErrorDescription);
            }
            finally
            {
                // Directory.Delete without recursion throws if the folder is not empty, so the
                // test also fails if validation left files in it.
                Directory.Delete(folder);
            }
        }

        private class EmptySchemaFolderFactory : XmlRepositoryFactory
        {
            /// <summary>
            /// The base constructor runs first and the folder is set in the inherited _schemaFolder
            /// after it, so only later calls such as ValidateXml see it.
            /// </summary>
            public EmptySchemaFolderFactory(string folder)
            {
                _schemaFolder = folder;
            }
        }
    }
}
