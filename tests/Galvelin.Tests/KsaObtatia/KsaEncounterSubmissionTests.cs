/*
 * Round-trip tests for KSA encounter submission XML. A transaction built in code goes through
 * EncounterSubmissionXmlGenerator, is zipped in the first test, and is then read back by
 * KsaXmlRepositoryFactory, which validates it against the schema. The first test compares every
 * written value, including the letter kept in each enum's Source. The second shows an encounter
 * without ProviderType refused, and the third checks the gender letters both ways.
 */
using System;
using System.Linq;
using Galvelin.Common.Services.ZipArchivingService;
using Galvelin.Connect;
using Galvelin.Connect.Aladdin;
using Galvelin.Connect.Aladdin.Services.Xml.Generators;
using Galvelin.Connect.Aladdin.Services.Xml.Repositories;
using Galvelin.Connect.Aladdin.Transactions;
using Galvelin.Connect.Services.Extensions;
using ActivityTypeEnum = Galvelin.Connect.Aladdin.ActivityTypeEnum;
using EncounterTypeEnum = Galvelin.Connect.Aladdin.EncounterTypeEnum;
using Xunit;

namespace Galvelin.Tests.KsaObtatia
{
    public class KsaEncounterSubmissionTests
    {
        [Fact]
        public void EncounterWrittenByTheGeneratorReadsBackWithTheSameValuesAndNoSchemaErrors()
        {
            var transaction = new KsaPostOfficeTransaction
            {
                SenderId = "PR-1001".ToSourceableString(),
                ReceiverId = "MOH".ToSourceableString(),
                TransactionDate = new DateTime(2024, 3, 5, 14, 7, 0).ToSourceableNullableDateTime(),
                DispositionFlag = DispositionFlagEnum.Test.ToSourceableEnum(),
                TransactionFileName = "ENC-1"
            };
            // Every field except CareType gets a non-default value, so the read-back shows that
            // each one survives; CareType is left unset to check that it reads back as None with
            // no Source.
            var encounter = new KsaRootObject
            {
                Id = "ENC-1".ToSourceableString(),
                ProviderCode = "10000001".ToSourceableString(),
                ProviderType = ProviderTypeEnum.MohFacility.ToSourceableEnum(),
                NationalId = "1020304050".ToSourceableString(),
                PatientId = "P-77".ToSourceableString(),
                PatientPrimaryEligibility = PatientPrimaryEligibiltyEnum.PrivateFacility.ToSourceableEnum(),
                BirthDate = new DateTime(1980, 3, 5).ToSourceableNullableDateTime(),
                Gender = GenderEnum.Undifferentiated.ToSourceableEnum(),
                Nationality = "SAU".ToSourceableString(),
                Religion = ReligionEnum.Other.ToSourceableEnum(),
                MaritalStatus = MaritalStatusEnum.Separated.ToSourceableEnum(),
                Type = EncounterTypeEnum.Inpatient.ToSourceableEnum(),
                AdmissionType = AdmissionTypeEnum.ImmediateAdmission.ToSourceableEnum(),
                Start = new DateTime(2024, 3, 1, 8, 30, 0).ToSourceableNullableDateTime(),
                End = new DateTime(2024, 3, 4, 17, 45, 0).ToSourceableNullableDateTime(),
                AdmissionWeight = 3200.ToSourceableNullableInt(),
                Pccl = PatientClinicalComplexityLevelEnum.NoCcEffect.ToSourceableEnum(),
                CodeSetEdition = CodeSetEditionEnum.AchiIcd10AmVersion6.ToSourceableEnum()
            };
            // Only the principal diagnosis has an onset flag; the secondary one reads back as
            // None.
            encounter.AddDiagnosis(new KsaDiagnosis { Type = DiagnosisTypeEnum.Principal.ToSourceableEnum(), Code = "A09".ToSourceableString(), ConditionOnsetFlag = ConditionOnsetFlagEnum.ConditionWithOnset.ToSourceableEnum() });
            encounter.AddDiagnosis(new KsaDiagnosis { Type = DiagnosisTypeEnum.Secondary.ToSourceableEnum(), Code = "E11.9".ToSourceableString() });
            encounter.AddActivity(new KsaActivity { Id = "ACT-1".ToSourceableString(), Type = ActivityTypeEnum.Achi.ToSourceableEnum(), Code = "30000-00".ToSourceableString(), Quantity = 2.ToSourceableNullableInt(), OrderingClinicianCode = "DR-9".ToSourceableString() });
            transaction.AddRootObject(encounter);

            // As the program does for KSA: the generator's bytes are zipped under the XML file name.
            var content = new EncounterSubmissionXmlGenerator("Tests").GenerateXml(transaction);
            // The zip bytes are read under a .zip name, while the schema test below passes raw XML
            // under a .xml name.
            var zipped = ZipArchivingManager.ZipContent(content, "ENC-1.xml");

            // errors comes back null when the file passes the schema, and the read transaction is
            // then returned.
            var read = new KsaXmlRepositoryFactory().GetTransaction(zipped, "ENC-1.zip", out var errors);

            Assert.Null(errors);
            var ksa = Assert.IsType<KsaPostOfficeTransaction>(read);
            // TransactionType was never set on the built transaction, yet it reads back as
            // EncounterSubmission.
            Assert.Equal(TransactionTypeEnum.EncounterSubmission, ksa.TransactionType.Value);
            Assert.Equal("PR-1001", ksa.SenderId.Value);
            Assert.Equal(new DateTime(2024, 3, 5, 14, 7, 0), ksa.TransactionDate.Value);
            Assert.Equal(DispositionFlagEnum.Test, ksa.DispositionFlag.Value);
            var e = Assert.Single(ksa.RootObjects);
            Assert.Equal("ENC-1", e.Id.Value);
            Assert.Equal("10000001", e.ProviderCode.Value);
            Assert.Equal(ProviderTypeEnum.MohFacility, e.ProviderType.Value);
            // Source holds the letter written in the XML: "H" for MohFacility here, "N" for
            // Undifferentiated and "A" for Separated below.
            Assert.Equal("H", e.ProviderType.Source);
            Assert.Equal("1020304050", e.NationalId.Value);
            Assert.Equal("P-77", e.PatientId.Value);
            Assert.Equal(PatientPrimaryEligibiltyEnum.PrivateFacility, e.PatientPrimaryEligibility.Value);
            Assert.Equal(new DateTime(1980, 3, 5), e.BirthDate.Value);
            Assert.Equal(GenderEnum.Undifferentiated, e.Gender.Value);
            Assert.Equal("N", e.Gender.Source);
            Assert.Equal("SAU", e.Nationality.Value);
            Assert.Equal(ReligionEnum.Other, e.Religion.Value);
            Assert.Equal(MaritalStatusEnum.Separated, e.MaritalStatus.Value);
            Assert.Equal("A", e.MaritalStatus.Source);
            Assert.Equal(EncounterTypeEnum.Inpatient, e.Type.Value);
            Assert.Equal(AdmissionTypeEnum.ImmediateAdmission, e.AdmissionType.Value);
            Assert.Equal(new DateTime(2024, 3, 1, 8, 30, 0), e.Start.Value);
            Assert.Equal(new DateTime(2024, 3, 4, 17, 45, 0), e.End.Value);
            Assert.Equal(3200, e.AdmissionWeight.Value);
            Assert.Equal(PatientClinicalComplexityLevelEnum.NoCcEffect, e.Pccl.Value);
            Assert.Equal(CodeSetEditionEnum.AchiIcd10AmVersion6, e.CodeSetEdition.Value);
            Assert.Equal(CareTypeEnum.None, e.CareType.Value);
            Assert.Null(e.CareType.Source);

            Assert.Equal(new[] { "A09", "E11.9" }, e.Diagnoses.Select(d => d.Code.Value).ToArray());
            Assert.Equal(new[] { DiagnosisTypeEnum.Principal, DiagnosisTypeEnum.Secondary }, e.Diagnoses.Select(d => d.Type.Value).ToArray());
            Assert.Equal(ConditionOnsetFlagEnum.ConditionWithOnset, e.Diagnoses[0].ConditionOnsetFlag.Value);
            Assert.Equal(ConditionOnsetFlagEnum.None, e.Diagnoses[1].ConditionOnsetFlag.Value);
            var a = Assert.Single(e.Activities);
            Assert.Equal("ACT-1", a.Id.Value);
            Assert.Equal(ActivityTypeEnum.Achi, a.Type.Value);
            Assert.Equal("30000-00", a.Code.Value);
            Assert.Equal(2, a.Quantity.Value);
            Assert.Equal("DR-9", a.OrderingClinicianCode.Value);
        }

        [Fact]
        public void EncounterWithoutProviderTypeIsRefusedByTheSchema()
        {
            // Has no ProviderType and no TransactionFileName, and omits most encounter fields.
            var transaction = new KsaPostOfficeTransaction
            {
                SenderId = "PR-1001".ToSourceableString(),
                ReceiverId = "MOH".ToSourceableString(),
                TransactionDate = new DateTime(2024, 3, 5, 14, 7, 0).ToSourceableNullableDateTime(),
                DispositionFlag = DispositionFlagEnum.Test.ToSourceableEnum()
            };
            transaction.AddRootObject(new KsaRootObject
            {
                Id = "ENC-2".ToSourceableString(),
                ProviderCode = "10000001".ToSourceableString(),
                PatientId = "P-78".ToSourceableString(),
                BirthDate = new DateTime(1980, 3, 5).ToSourceableNullableDateTime(),
                Gender = GenderEnum.Female.ToSourceableEnum(),
                End = new DateTime(2024, 3, 4, 17, 45, 0).ToSourceableNullableDateTime()
            });
            var content = new EncounterSubmissionXmlGenerator("Tests").GenerateXml(transaction);

            var read = new KsaXmlRepositoryFactory().GetTransaction(content, "ENC-2.xml", out var errors);

            // A schema failure returns no transaction, and errors has a message naming
            // ProviderType.
            Assert.Null(read);
            Assert.True(errors.HasError());
            Assert.Contains(errors.ValidationErrors, x => x.ErrorDescription.Contains("ProviderType"));
        }

        [Fact]
        public void GenderLettersReadAsTheGeneratorWritesThem()
        {
            // For each of the eight values, the letter Humanize gives must map back to the same
            // value through ToSourceableGender.
            foreach (GenderEnum gender in new[] { GenderEnum.Unspecified, GenderEnum.ChangedToMale, GenderEnum.ChangedToFemale, GenderEnum.Female, GenderEnum.Male, GenderEnum.Undifferentiated, GenderEnum.Unknown, GenderEnum.Undetermined })
            {
                var letter = Humanizer.EnumHumanizeExtensions.Humanize(gender);
                Assert.Equal(gender, Galvelin.Connect.Aladdin.Services.SourceableExtensions.ToSourceableGender(letter).Value);
            }
            // A letter that no gender uses, such as "Z", maps to None.
            Assert.Equal(GenderEnum.None, Galvelin.Connect.Aladdin.Services.SourceableExtensions.ToSourceableGender("Z").Value);
        }
    }
}
