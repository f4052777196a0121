/*
 * Defines the layout of a person register spreadsheet for the Doh post office. The layout is a
 * single Persons worksheet whose columns cover identity numbers, names in English and Arabic,
 * nationality and residence, member details and contract terms. The constructor sets the post
 * office and transaction type, builds the one-sheet list, and then calls the inherited Init.
 */
using Galvelin.Submission.Entities.Excel;
using Galvelin.Submission.Enums;
using Galvelin.Submission.Resources;
using Galvelin.Submission.Resources.TransactionElements;
using System.Collections.Generic;

namespace Galvelin.Submission.Services.Patterns.Special_Patterns
{
    /// <summary>
    /// Because there is only one worksheet, every column is read from the Persons sheet, including
    /// the contract columns. Nothing needs to be matched across sheets, so there is no repeated key
    /// column such as the ClaimId used by the claim layouts.
    /// </summary>
    public class DohPrFilePattern : BaseFilePattern
    {
        /// <summary>
        /// Builds new lists on each call, so instances never share their Worksheets or Columns.
        /// </summary>
        public DohPrFilePattern()
        {
            // Uses the same post office value as DohCsFilePattern, so this value alone does not
            // separate the two Doh layouts.
            this.PostOfficeType = OrganizationType.Doh;
            // DohPersonRegister is the value that sets this pattern apart from the Doh claim
            // submission.
            this.TransactionType = SubTransactionTypeEnum.DohPersonRegister;

            // Only four columns here leave IsMandatory unset and so keep ColumnInfo's default:
            // Nationality, EmiratesIdNumber, BirthDate and Gender. SenderId, ReceiverId and City
            // also leave it unset. Every other column is marked optional explicitly. The
            // IsPreVerification flag is independent of IsMandatory. FirstNameEn,
            // CountryOfResidence and StartDate carry it while also being optional, and City
            // carries it with the default.
            this.Worksheets = new List<WorksheetInfo>
            {
                new WorksheetInfo
                {
                    // UnifiedNumber accepts four spellings besides its own name: "UID", "UDI No",
                    // "U.I.D." and "U.I.D. No". The twelve contract columns, from PayerId through
                    // VatPercent, are each both IsIndexed and optional. No other column in this
                    // sheet is indexed.
                    Name = WorksheetResources.Persons,
                    AlternativeNames = new List<string>() { "Person" },
                    Columns = new List<ColumnInfo>
                    {
                        new ColumnInfo { Name = HeaderResources.SenderId, AlternativeNames = new List<string>() { "Sender" } },
                        new ColumnInfo { Name = HeaderResources.ReceiverId, AlternativeNames = new List<string>() { "Receiver" } },
                        new ColumnInfo { Name = HaadPersonRes.UnifiedNumber, AlternativeNames = new List<string>() { "UID", "UDI No", "U.I.D.", "U.I.D. No" }, IsMandatory = false },
                        new ColumnInfo { Name = HaadPersonRes.IsResident, IsMandatory = false },
                        new ColumnInfo { Name = HaadPersonRes.FirstName, IsMandatory = false },
                        new ColumnInfo { Name = HaadPersonRes.FirstNameEn , AlternativeNames = new List<string>() { "First Name En" }, IsPreVerification = true, IsMandatory = false },
                        new ColumnInfo { Name = HaadPersonRes.MiddleNameEn , AlternativeNames = new List<string>() { "Middle Name En" }, IsMandatory = false },
                        new ColumnInfo { Name = HaadPersonRes.LastNameEn , AlternativeNames = new List<string>() { "Last Name En" }, IsMandatory = false },
                        new ColumnInfo { Name = HaadPersonRes.FirstNameAr , AlternativeNames = new List<string>() { "First Name Ar" }, IsMandatory = false },
                        new ColumnInfo { Name = HaadPersonRes.MiddleNameAr , AlternativeNames = new List<string>() { "Middle Name Ar" }, IsMandatory = false },
                        new ColumnInfo { Name = HaadPersonRes.LastNameAr , AlternativeNames = new List<string>() { "Last Name Ar" }, IsMandatory = false },
                        new ColumnInfo { Name = HaadPersonRes.ContactNumber, IsMandatory = false },
                        new ColumnInfo { Name = HaadPersonRes.Nationality },
                        new ColumnInfo { Name = HaadPersonRes.NationalityCode, IsMandatory = false },
                        new ColumnInfo { Name = HaadPersonRes.City, IsPreVerification = true },
                        new ColumnInfo { Name = HaadPersonRes.CityCode, IsMandatory = false },
                        new ColumnInfo { Name = HaadPersonRes.CountryOfResidence, IsPreVerification = true , IsMandatory = false },
                        new ColumnInfo { Name = HaadPersonRes.EmirateOfResidence, IsMandatory = false },

                        new ColumnInfo { Name = HaadPersonRes.PassportNumber, AlternativeNames = new List<string>() { "Passport No" } , IsMandatory = false },
                        new ColumnInfo { Name = HaadMemberRes.MemberId, IsMandatory = false },
                        new ColumnInfo { Name = HaadMemberRes.EmiratesIdNumber, AlternativeNames = new List<string>() { "Emirates ID" } },
                        new ColumnInfo { Name = HaadMemberRes.BirthDate },
                        new ColumnInfo { Name = HaadMemberRes.Gender },
                        new ColumnInfo { Name = HaadMemberRes.Relation, IsMandatory = false },
                        new ColumnInfo { Name = HaadMemberRes.RelationTo, IsMandatory = false },
                        new ColumnInfo { Name = HaadContractRes.PayerId, IsMandatory = false , IsIndexed = true},
                        new ColumnInfo { Name = HaadContractRes.TpaId, IsMandatory = false, IsIndexed = true },
                        new ColumnInfo { Name = HaadContractRes.PackageName, IsMandatory = false, IsIndexed = true },
                        new ColumnInfo { Name = HaadContractRes.StartDate, IsPreVerification = true, IsMandatory = false, IsIndexed = true },
                        new ColumnInfo { Name = HaadContractRes.RenewalDate, IsMandatory = false, IsIndexed = true },
                        new ColumnInfo { Name = HaadContractRes.ExpiryDate, IsMandatory = false, IsIndexed = true },
                        new ColumnInfo { Name = HaadContractRes.GrossPremium, AlternativeNames = new List<string>() { "Annual Premium", "Premium" }, IsMandatory = false, IsIndexed = true },
                        new ColumnInfo { Name = HaadContractRes.PolicyHolder, IsMandatory = false , IsIndexed = true},
                        new ColumnInfo { Name = HaadContractRes.CompanyId, IsMandatory = false , IsIndexed = true},
                        new ColumnInfo { Name = HaadContractRes.CollectedPremium, IsMandatory = false , IsIndexed = true},
                        new ColumnInfo { Name = HaadContractRes.Vat, AlternativeNames = new List<string>() { "Contract VAT" }, IsMandatory = false , IsIndexed = true},
                        new ColumnInfo { Name = HaadContractRes.VatPercent, AlternativeNames = new List<string>() { "Contract VAT Percent" },IsMandatory = false , IsIndexed = true},
                    }
                }
            };

            // Called only after the post office, transaction type and worksheet list are all set.
            // Whatever Init does therefore works on the complete Persons configuration.
            this.Init();
        }
    }
}
