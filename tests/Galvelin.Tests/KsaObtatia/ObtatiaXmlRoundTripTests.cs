/*
 * Builds Obtatia post-office transactions in memory, writes each one to XML with
 * ObtatiaXmlGeneratorFactory and parses the XML back with ObtatiaXmlRepositoryFactory, then checks
 * that the values come through. WriteAndRead is the shared path: it stamps a fixed header on the
 * transaction, runs the write and the read, asserts the header and that no errors were reported,
 * and returns the result as the expected transaction type. Each test builds one root object (a
 * claim submission, a remittance advice or a member register) with its child entities, hands it to
 * WriteAndRead, and compares the fields and child collections it reads back.
 */
using System;
using System.Linq;
using Galvelin.Connect;
using Galvelin.Connect.Obtatia;
using Galvelin.Connect.Obtatia.Entities;
using Galvelin.Connect.Obtatia.Transactions;
using Galvelin.Connect.Services.Extensions;
using Galvelin.Connect.Services.Obtatia.Repositories;
using Galvelin.Connect.Services.Obtatia.Repositories.Xml.Generators;
using Galvelin.Connect.Transactions;
using Xunit;

namespace Galvelin.Tests.KsaObtatia
{
    public class ObtatiaXmlRoundTripTests
    {
        /// <summary>
        /// Any header values the caller set are overwritten by the assignments below, so the tests
        /// only fill the body. The name passed to GetTransaction is TransactionFileName plus
        /// ".xml". The result is returned only after the header asserts pass, so each test's own
        /// asserts run on a transaction whose header already survived the round trip.
        /// </summary>
        private static T WriteAndRead<T>(ObtatiaPostOfficeTransaction transaction) where T : ObtatiaPostOfficeTransaction
        {
            transaction.SenderId = "MF123".ToSourceableString();
            transaction.ReceiverId = "A001".ToSourceableString();
            // The seconds are zero, so the equality check after reading passes even when the XML
            // date format stops at minutes.
            transaction.TransactionDate = new DateTime(2024, 3, 5, 9, 5, 0).ToSourceableNullableDateTime();
            transaction.DispositionFlag = DispositionFlagEnum.Test.ToSourceableEnum();
            transaction.TransactionFileName = "obtatia-file";

            // As the program does for Obtatia: the factory's file content is kept as plain XML.
            var content = new ObtatiaXmlGeneratorFactory().GetPostOfficeFile(transaction, "Tests").Content;
            // The content string is parsed as it came out of the generator, with no file on disk
            // in between. Errors come back through the out parameter, and the next assert takes
            // null to mean a clean read.
            var read = new ObtatiaXmlRepositoryFactory().GetTransaction(content, "obtatia-file.xml", out var errors);

            Assert.Null(errors);
            Assert.Equal("MF123", read.SenderId.Value);
            Assert.Equal(new DateTime(2024, 3, 5, 9, 5, 0), read.TransactionDate.Value);
            Assert.Equal(DispositionFlagEnum.Test, read.DispositionFlag.Value);
            // xUnit's IsType requires the exact runtime type, not a subclass, and returns the
            // object cast to T. This lets each test prove that the reader chose the right
            // transaction class from the XML alone.
            return Assert.IsType<T>(read);
        }

        [Fact]
        public void ClaimSubmissionReadsBackAsObtatiaClaimWithDxInfoCodes()
        {
            // Gross 150 minus PatientShare 15 gives Net 135, which also matches the single
            // activity's Net, so the amounts are consistent when they are read back.
            var claim = new ObtatiaRootObject
            {
                Id = "CLM-1".ToSourceableString(),
                IdPayer = "IDP-1".ToSourceableString(),
                PayerId = "A001".ToSourceableString(),
                ProviderId = "MF123".ToSourceableString(),
                Weight = 70.ToSourceableNullableInt(),
                Gross = 150m.ToSourceableNullableDecimal(),
                PatientShare = 15m.ToSourceableNullableDecimal(),
                Net = 135m.ToSourceableNullableDecimal(),
                PackageName = "Gold".ToSourceableString()
            };
            // Member is assigned into directly after construction, so the root object must already
            // hold a Member instance.
            claim.Member.Id = "MEM-1".ToSourceableString();
            claim.Member.EmiratesIdNumber = "784-1980-1234567-1".ToSourceableString();
            // Both Start and End carry times, and End falls on the next day, so reading back End
            // checks that the time of day is kept as well as the date.
            claim.AddEncounter(new ObtatiaEncounter
            {
                FacilityId = "MF123".ToSourceableString(),
                Type = EncounterTypeEnum.InpatientBedER.ToSourceableEnum(),
                PatientId = "P-1".ToSourceableString(),
                Start = new DateTime(2024, 3, 1, 8, 0, 0).ToSourceableNullableDateTime(),
                End = new DateTime(2024, 3, 2, 18, 30, 0).ToSourceableNullableDateTime(),
                StartType = ObtatiaEncounterStartTypeEnum.Emergency.ToSourceableEnum(),
                EndType = EncounterEndTypeEnum.DischargedWithApproval.ToSourceableEnum()
            });
            var diagnosis = new ObtatiaDiagnosis { Type = ObtatiaDiagnosisTypeEnum.Principal.ToSourceableEnum(), Code = "J20.9".ToSourceableString() };
            // The three codes are added in this order. The asserts compare ordered arrays, so a
            // reader that reorders the indicators fails the test.
            foreach (var code in new[] { ObtatiaDxInfoCodeEnum.Unknown, ObtatiaDxInfoCodeEnum.ClinicallyUndetermined, ObtatiaDxInfoCodeEnum.Unreported })
            {
                diagnosis.AddDxInfoIndicator(new ObtatiaDxInfo { Type = ObtatiaDxInfoTypeEnum.Poa.ToSourceableEnum(), Code = code.ToSourceableEnum() });
            }
            claim.AddDiagnosis(diagnosis);
            var activity = new ObtatiaActivity
            {
                Id = "ACT-1".ToSourceableString(),
                Start = new DateTime(2024, 3, 1, 9, 15, 0).ToSourceableNullableDateTime(),
                Type = ActivityTypeEnum.CPT.ToSourceableEnum(),
                Code = "99213".ToSourceableString(),
                Quantity = 1m.ToSourceableNullableDecimal(),
                Net = 135m.ToSourceableNullableDecimal(),
                Clinician = "DHA-P-1".ToSourceableString()
            };
            activity.AddObservation(new ObtatiaObservation { Type = ObtatiaObservationTypeEnum.Loinc.ToSourceableEnum(), Code = "2345-7".ToSourceableString(), Value = "5.4".ToSourceableString(), ValueType = "mmol/L".ToSourceableString() });
            claim.AddActivity(activity);
            var transaction = new ObtatiaClaimSubmissionTransaction();
            transaction.AddRootObject(claim);

            // The generic argument is the type the reader must produce; WriteAndRead fails if it
            // builds any other transaction class.
            var read = WriteAndRead<ObtatiaClaimSubmissionTransaction>(transaction);

            // Assert.Single returns the only element and fails on an empty collection or on more
            // than one element. The same pattern is used for every child collection below.
            var c = Assert.Single(read.RootObjects);
            Assert.Equal("CLM-1", c.Id.Value);
            Assert.Equal("IDP-1", c.IdPayer.Value);
            Assert.Equal("MEM-1", c.Member.Id.Value);
            Assert.Equal("784-1980-1234567-1", c.Member.EmiratesIdNumber.Value);
            Assert.Equal(70, c.Weight.Value);
            // The three amounts are compared as one nullable decimal array, so a missing amount
            // shows up as a null in the failure message.
            Assert.Equal(new decimal?[] { 150m, 15m, 135m }, new[] { c.Gross.Value, c.PatientShare.Value, c.Net.Value });
            Assert.Equal("Gold", c.PackageName.Value);
            var e = Assert.Single(c.Encounters);
            Assert.Equal(EncounterTypeEnum.InpatientBedER, e.Type.Value);
            Assert.Equal(new DateTime(2024, 3, 2, 18, 30, 0), e.End.Value);
            Assert.Equal(ObtatiaEncounterStartTypeEnum.Emergency, e.StartType.Value);
            Assert.Equal(EncounterEndTypeEnum.DischargedWithApproval, e.EndType.Value);
            var d = Assert.Single(c.Diagnoses);
            Assert.Equal(ObtatiaDiagnosisTypeEnum.Principal, d.Type.Value);
            // Source holds the code text as written in the XML, and Value holds the parsed enum.
            // Checking both proves the writer emitted U, W and 1 for these three codes and that
            // the reader mapped them back to the same enums in the same order.
            Assert.Equal(new[] { "U", "W", "1" }, d.DxInfoIndicators.Select(x => x.Code.Source).ToArray());
            Assert.Equal(new[] { ObtatiaDxInfoCodeEnum.Unknown, ObtatiaDxInfoCodeEnum.ClinicallyUndetermined, ObtatiaDxInfoCodeEnum.Unreported }, d.DxInfoIndicators.Select(x => x.Code.Value).ToArray());
            Assert.All(d.DxInfoIndicators, x => Assert.Equal(ObtatiaDxInfoTypeEnum.Poa, x.Type.Value));
            var a = Assert.Single(c.Activities);
            Assert.Equal(new DateTime(2024, 3, 1, 9, 15, 0), a.Start.Value);
            Assert.Equal(ActivityTypeEnum.CPT, a.Type.Value);
            Assert.Equal(1m, a.Quantity.Value);
            Assert.Equal("DHA-P-1", a.Clinician.Value);
            var o = Assert.Single(a.Observations);
            Assert.Equal(ObtatiaObservationTypeEnum.Loinc, o.Type.Value);
            Assert.Equal("5.4", o.Value.Value);
            Assert.Equal("mmol/L", o.ValueType.Value);
        }

        [Fact]
        public void RemittanceAdviceReadsBackAsObtatiaRemittance()
        {
            // A remittance root object: besides the claim ids it carries payment reference,
            // settlement date and comments, which are the fields this test checks.
            var claim = new ObtatiaRootObject
            {
                Id = "CLM-1".ToSourceableString(),
                IdPayer = "IDP-1".ToSourceableString(),
                ProviderId = "MF123".ToSourceableString(),
                PaymentReference = "PAY-42".ToSourceableString(),
                DateSettlement = new DateTime(2024, 4, 2, 10, 0, 0).ToSourceableNullableDateTime(),
                Comments = "partly paid".ToSourceableString()
            };
            // The encounter has only a FacilityId, so this checks that a sparse encounter still
            // writes and reads back as one element.
            claim.AddEncounter(new ObtatiaEncounter { FacilityId = "MF123".ToSourceableString() });
            claim.AddActivity(new ObtatiaActivity
            {
                Id = "ACT-1".ToSourceableString(),
                Start = new DateTime(2024, 3, 1, 9, 15, 0).ToSourceableNullableDateTime(),
                Type = ActivityTypeEnum.CPT.ToSourceableEnum(),
                Code = "99213".ToSourceableString(),
                Quantity = 1m.ToSourceableNullableDecimal(),
                Net = 135m.ToSourceableNullableDecimal(),
                Clinician = "DHA-P-1".ToSourceableString(),
                PaymentAmount = 100m.ToSourceableNullableDecimal(),
                DenialCode = "MNEC-003".ToSourceableString()
            });
            var transaction = new ObtatiaRemittanceAdviceTransaction();
            transaction.AddRootObject(claim);

            var read = WriteAndRead<ObtatiaRemittanceAdviceTransaction>(transaction);

            var c = Assert.Single(read.RootObjects);
            Assert.Equal("PAY-42", c.PaymentReference.Value);
            Assert.Equal(new DateTime(2024, 4, 2, 10, 0, 0), c.DateSettlement.Value);
            Assert.Equal("partly paid", c.Comments.Value);
            Assert.Equal("MF123", Assert.Single(c.Encounters).FacilityId.Value);
            var a = Assert.Single(c.Activities);
            // Net and PaymentAmount are checked side by side: 135 claimed against 100 paid, which
            // must stay separate values after reading.
            Assert.Equal(135m, a.Net.Value);
            Assert.Equal(100m, a.PaymentAmount.Value);
            Assert.Equal("MNEC-003", a.DenialCode.Value);
        }

        [Fact]
        public void MemberRegisterReadsBackAsMemberRegisterWithHeaderIds()
        {
            // A member register root object: person-level fields are set here, and member-level
            // fields go on the Member object below.
            var person = new ObtatiaRootObject
            {
                MemberType = ObtatiaMemberTypeEnum.ExpatInDubai.ToSourceableEnum(),
                FirstName = "Amal".ToSourceableString(),
                FamilyName = "Haddad".ToSourceableString(),
                Nationality = "Jordan".ToSourceableString(),
                PassportNumber = "N1234567".ToSourceableString(),
                MaritalStatus = PersonMaritalStatusEnum.Married.ToSourceableEnum(),
                Emirate = PersonEmirateEnum.Dubai.ToSourceableEnum(),
                ResidentialLocation = 301.ToSourceableNullableInt(),
                WorkLocation = 305.ToSourceableNullableInt(),
                Salary = PersonSalaryBracketEnum.Between4001And12000.ToSourceableEnum(),
                Commission = PersonCommissionEnum.No.ToSourceableEnum()
            };
            person.Member.Id = "MEM-7".ToSourceableString();
            person.Member.BirthDate = new DateTime(1990, 7, 3).ToSourceableNullableDateTime();
            person.Member.Gender = PersonGenderEnum.Female.ToSourceableEnum();
            person.Member.Relation = MemberRelationEnum.Principal.ToSourceableEnum();
            // RelationTo names the member's own id, which goes with the Principal relation set
            // above.
            person.Member.RelationTo = "MEM-7".ToSourceableString();
            person.Member.AddContract(new ObtatiaContract
            {
                ProductOrigin = ContractProductOriginEnum.Dubai.ToSourceableEnum(),
                ProductCode = "EBP".ToSourceableString(),
                ProductId = "PRD-1".ToSourceableString(),
                PolicyId = "POL-1".ToSourceableString(),
                TopUpPolicy = TopUpPolicyEnum.MainPolicy.ToSourceableEnum(),
                EnrollmentDate = new DateTime(2024, 1, 1).ToSourceableNullableDateTime(),
                GrossPremium = 650m.ToSourceableNullableDecimal(),
                TpaFeeType = TpaFeeTypeEnum.FixedPerMember.ToSourceableEnum()
            });
            person.Member.AddEstablishment(new ObtatiaEstablishment
            {
                EntityType = EstablishmentEntityTypeEnum.Establishment.ToSourceableEnum(),
                EntityId = "EST-9".ToSourceableString(),
                ContactNumber = "971-4-1234567".ToSourceableString(),
                Email = "hr@example.org".ToSourceableString()
            });
            // PayerId and TpaId belong to the transaction header rather than to a root object, so
            // the asserts read them from the transaction itself.
            var transaction = new MemberRegisterTransaction { PayerId = "A001".ToSourceableString(), TpaId = "T002".ToSourceableString() };
            transaction.AddRootObject(person);

            var read = WriteAndRead<MemberRegisterTransaction>(transaction);

            Assert.Equal("A001", read.PayerId.Value);
            Assert.Equal("T002", read.TpaId.Value);
            // IntermediaryId was never set; the read-back value is asserted null rather than
            // empty, so an absent field must stay absent.
            Assert.Null(read.IntermediaryId.Value);
            var p = Assert.Single(read.RootObjects);
            Assert.Equal(ObtatiaMemberTypeEnum.ExpatInDubai, p.MemberType.Value);
            Assert.Equal("Amal", p.FirstName.Value);
            Assert.Equal("Haddad", p.FamilyName.Value);
            Assert.Equal(PersonMaritalStatusEnum.Married, p.MaritalStatus.Value);
            Assert.Equal(PersonEmirateEnum.Dubai, p.Emirate.Value);
            Assert.Equal(305, p.WorkLocation.Value);
            Assert.Equal(PersonSalaryBracketEnum.Between4001And12000, p.Salary.Value);
            Assert.Equal(PersonCommissionEnum.No, p.Commission.Value);
            Assert.Equal(new DateTime(1990, 7, 3), p.Member.BirthDate.Value);
            Assert.Equal(PersonGenderEnum.Female, p.Member.Gender.Value);
            Assert.Equal(MemberRelationEnum.Principal, p.Member.Relation.Value);
            var contract = Assert.Single(p.Member.Contracts);
            Assert.Equal(ContractProductOriginEnum.Dubai, contract.ProductOrigin.Value);
            Assert.Equal(TopUpPolicyEnum.MainPolicy, contract.TopUpPolicy.Value);
            Assert.Equal(new DateTime(2024, 1, 1), contract.EnrollmentDate.Value);
            // DeletionDate was never set on the contract, and it too must read back as null.
            Assert.Null(contract.DeletionDate.Value);
            Assert.Equal(650m, contract.GrossPremium.Value);
            Assert.Equal(TpaFeeTypeEnum.FixedPerMember, contract.TpaFeeType.Value);
            var establishment = Assert.Single(p.Member.Establishments);
            Assert.Equal(EstablishmentEntityTypeEnum.Establishment, establishment.EntityType.Value);
            Assert.Equal("hr@example.org", establishment.Email.Value);
        }
    }
}
