/*
 * Defines the OBTATIA member register layout that FilePattens returns for ObtatiaMemberRegister
 * and includes in its default pre-verification list. The constructor sets the organization and
 * transaction type, assigns a single Members worksheet, and ends with Init to build the optimized
 * alternative names. Neither the sheet nor any column sets IsMandatory, so all of them keep the
 * defaults of WorksheetInfo and ColumnInfo.
 */
using System;
using System.Collections.Generic;
using Galvelin.Submission.Entities.Excel;
using Galvelin.Submission.Enums;
using Galvelin.Submission.Resources;
using Galvelin.Submission.Resources.TransactionElements;

namespace Galvelin.Submission.Services.Patterns.Special_Patterns
{
    /// <summary>
    /// Member registration layout for OBTATIA with a single members sheet; the product, policy,
    /// enrollment and premium columns are indexed, so they can repeat per member.
    /// </summary>
    public class ObtatiaMrFilePattern : BaseFilePattern
    {
        /// <summary>
        /// Everything is built per instance. FilePattens creates one instance and shares it, so
        /// later changes to these columns reach every caller.
        /// </summary>
        public ObtatiaMrFilePattern()
        {
            // Organization and transaction type match the ObtatiaMemberRegister case in
            // FilePattens.GetFilePattern, which is the key that returns this layout.
            PostOfficeType = OrganizationType.Obtatia;
            TransactionType = SubTransactionTypeEnum.ObtatiaMemberRegister;

            // Ten columns are indexed: payer, product origin, product code, product ID, policy,
            // top-up policy, enrollment date, deletion date, gross premium and actual premium. Six
            // are marked IsPreVerification: residential location, work location, salary, product
            // code, enrollment date and establishment entity type. Product code and enrollment
            // date carry both flags.
            Worksheets = new List<WorksheetInfo>
            {
                new WorksheetInfo
                {
                    // The sheet is matched by its resource name or by "Member", "Persons" or
                    // "Person". Sender and receiver use the same "Sender" and "Receiver"
                    // alternatives as the claim layout. The UID column has the most alternatives,
                    // three, and gross premium also accepts "Annual Premium" and "Premium".
                    Name = WorksheetResources.Members,
                    AlternativeNames = new List<string>
                    {
                        "Member",
                        "Persons",
                        "Person"
                    },
                    Columns = new List<ColumnInfo>
                    {
                        new ColumnInfo { Name = HeaderResources.SenderId, AlternativeNames = new List<string> { "Sender" } },
                        new ColumnInfo { Name = HeaderResources.ReceiverId, AlternativeNames = new List<string> { "Receiver" } },
                        new ColumnInfo { Name = ObtatiaMemberRes.FirstName },
                        new ColumnInfo { Name = ObtatiaMemberRes.SecondName, AlternativeNames = new List<string> { "Middle Name" } },
                        new ColumnInfo { Name = ObtatiaMemberRes.FamilyName, AlternativeNames = new List<string> { "Last Name" } },
                        new ColumnInfo { Name = ObtatiaMemberRes.ContactNumber },
                        new ColumnInfo { Name = ObtatiaMemberRes.BirthDate },
                        new ColumnInfo { Name = ObtatiaMemberRes.Gender },
                        new ColumnInfo { Name = ObtatiaMemberRes.Nationality },
                        new ColumnInfo { Name = ObtatiaMemberRes.PassportNumber, AlternativeNames = new List<string> { "Passport No" } },
                        new ColumnInfo { Name = ObtatiaMemberRes.MaritalStatus },
                        new ColumnInfo { Name = ObtatiaMemberRes.Email, AlternativeNames = new List<string> { "Person Email" } },
                        new ColumnInfo { Name = ObtatiaMemberRes.Emirate },
                        new ColumnInfo { Name = ObtatiaMemberRes.ResidentialLocation ,IsPreVerification = true},
                        new ColumnInfo { Name = ObtatiaMemberRes.WorkLocation,IsPreVerification = true },
                        new ColumnInfo { Name = ObtatiaMemberRes.Salary,IsPreVerification = true },
                        new ColumnInfo { Name = ObtatiaMemberRes.Commission },
                        new ColumnInfo { Name = ObtatiaMemberRes.EmiratesIDNumber, AlternativeNames = new List<string> { "Emirates ID" } },
                        new ColumnInfo { Name = ObtatiaMemberRes.UIDNumber, AlternativeNames = new List<string> { "UID", "UID No", "Unified Number" } },
                        new ColumnInfo { Name = ObtatiaMemberRes.MemberId },
                        new ColumnInfo { Name = ObtatiaMemberRes.Relation },
                        new ColumnInfo { Name = ObtatiaMemberRes.RelationTo },
                        new ColumnInfo { Name = ObtatiaMemberRes.PayerId ,IsIndexed = true},
                        new ColumnInfo { Name = ObtatiaMemberRes.ProductOrigin ,IsIndexed = true},
                        new ColumnInfo { Name = ObtatiaMemberRes.ProductCode,IsPreVerification = true,IsIndexed = true },
                        new ColumnInfo { Name = ObtatiaMemberRes.ProductId ,IsIndexed = true},
                        new ColumnInfo { Name = ObtatiaMemberRes.PolicyId ,IsIndexed = true},
                        new ColumnInfo { Name = ObtatiaMemberRes.TopUpPolicy ,IsIndexed = true},
                        new ColumnInfo { Name = ObtatiaMemberRes.EnrollmentDate,IsPreVerification = true,IsIndexed = true },
                        new ColumnInfo { Name = ObtatiaMemberRes.DeletionDate ,IsIndexed = true},
                        new ColumnInfo { Name = ObtatiaMemberRes.GrossPremium, AlternativeNames = new List<string> {"Annual Premium","Premium"},IsIndexed = true },
                        new ColumnInfo { Name = ObtatiaMemberRes.ActualPremium ,IsIndexed = true},
                        new ColumnInfo { Name = ObtatiaMemberRes.EstablishmentEntityType, AlternativeNames = new List<string> { "Entity Type" } ,IsPreVerification = true},
                        new ColumnInfo { Name = ObtatiaMemberRes.EstablishmentEntityID , AlternativeNames = new List<string> { "Entity ID" } },
                        new ColumnInfo { Name = ObtatiaMemberRes.EstablishmentContactNumber },
                        new ColumnInfo { Name = ObtatiaMemberRes.EstablishmentEmail }
                    }
                }
            };

            // Runs after Worksheets is assigned, so the sheet's three alternatives and every
            // column alternative get optimized forms; the UID column, for instance, gets three.
            // Columns without alternatives, such as FirstName, are skipped by Init.
            Init();
        }
    }
}
