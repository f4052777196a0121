/*
 * Turns an Excel workbook of claims into a repository of claim-submission transactions. Parse
 * first reads the Claims sheet, where each non-blank row creates its own transaction with one root
 * object. It then reads the Diagnoses and Activities sheets, and the Observations sheet when it
 * exists, handing each row to TransactionHelper with that row's claim id and the list built from
 * the claims. Every step shares the IdTables, file name and parent directory stored at the start
 * of Parse, together with one observation manager. The result is merged, and totals, observations
 * and attachments are then settled on the merged list only.
 */
using System.Collections.Generic;
using System.Linq;
using Galvelin.Common.Primitives;
using Galvelin.Common.Templates;
using Galvelin.Connect;
using Galvelin.Connect.Obtatia;
using Galvelin.Connect.Obtatia.Entities;
using Galvelin.Connect.Obtatia.Transactions;
using Galvelin.Connect.Transactions;
using Galvelin.Submission.Entities;
using Galvelin.Submission.Entities.Excel;
using Galvelin.Submission.Enums;
using Galvelin.Submission.Extensions;
using Galvelin.Submission.Helper;
using Galvelin.Submission.Repositories.Interfaces;
using Galvelin.Submission.Resources;
using Galvelin.Submission.Services.Excel;
using Galvelin.Submission.Services.Interfaces;
using static Galvelin.Connect.Services.Obtatia.Extensions.ObtatiaDxInfoEnumExtensions;
using static Galvelin.Connect.Services.ResubmissionTypeEnumExtensions;
using static Galvelin.Connect.Services.Extensions.SourceableExtensions;
using static Galvelin.Connect.Services.Obtatia.Extensions.SourceableExtensions;
using Galvelin.Submission.Resources.TransactionElements;
using static Galvelin.Submission.Resources.WorksheetResources;
using static Galvelin.Submission.Services.Excel.ExcelFileManager;

namespace Galvelin.Submission.Services.Transactions.TransactionTypes
{
	/// <summary>
	/// Parses the claim-submission workbook and builds its summary table, on top of the Excel and
	/// error plumbing that TransactionManager supplies.
	/// </summary>
	public class ObtatiaClaimSubmission : TransactionManager
	{
		/// <summary>
		/// Gathers custom observations and attachments while the rows are read, then hands them
		/// back per root object in NormalizeTransactions, so one instance has to serve a whole
		/// Parse call.
		/// </summary>
		private readonly IObservationManager _observationManager;
		/// <summary>
		/// Built anew at the start of each Parse and passed to every TransactionHelper call, so
		/// claims, diagnoses, activities and observations from the same file share one set of
		/// tables.
		/// </summary>
		private IdTables _idTables;
		/// <summary>
		/// Set by Parse and used to resolve attachment cells and to search for attachments, so the
		/// Get methods only work after Parse has stored it.
		/// </summary>
		private string _parentDir;
		private string _excelFileName;

		/// <summary>
		/// When no observation manager is passed in, a new ObservationManager is created, so
		/// callers may leave the argument out.
		/// </summary>
		public ObtatiaClaimSubmission(IExcelFileManager excelFileInfo, IValidationErrorsRepository errors,
			IObservationManager observationManager = null) :
			base(excelFileInfo, errors)
		{
			_observationManager = observationManager ?? new ObservationManager();
		}

		public override ITransactionsRepository Parse(string excelFileName,
			IVerificationErrorsRepository verificationErrors, string parentDir = null)
		{
			_excelFileName = excelFileName;
			_parentDir = parentDir;
			// Must be created before GetClaims runs, because every later step reads these tables
			// through TransactionHelper.
			_idTables = new IdTables(FileInfo, SubTransactionTypeEnum.ObtatiaClaimSubmission);

			// Claims come first because the diagnosis, activity and observation steps receive this
			// list and attach their rows to it by claim id.
			var transactions = GetClaims(verificationErrors);
			GetDiagnoses(transactions, verificationErrors);
			GetActivity(transactions, verificationErrors);
			GetObservations(transactions, verificationErrors);

			// Each claim row produced its own transaction, so merging is needed before the list is
			// normalized.
			var mergedTransactions =
				TransactionHelper.MergeTransactions(SubTransactionTypeEnum.ObtatiaClaimSubmission, transactions);

			// Works on the merged list, so calculations and attachment lookups run once per merged
			// root object rather than once per raw row.
			NormalizeTransactions(mergedTransactions.Transactions);

			return mergedTransactions;
		}

		public override object GenerateSummaryTable(IList<PostOfficeTransaction> transactions)
		{
			// A null or empty list returns null instead of an empty table.
			if (transactions.IsNullOrEmpty())
			{
				return null;
			}

			// Produces one summary line per root object, paired with its transaction's sender and
			// receiver, so a transaction holding three claims gives three lines.
			return transactions
				.SelectMany(transaction => (transaction as ObtatiaClaimSubmissionTransaction)?.RootObjects,
					(transaction, rootObject) => new TableItemSummaryCs
					{
						From = transaction.SenderId,
						To = transaction.ReceiverId,
						ClaimId = rootObject.Id,
						IdPayer = rootObject.IdPayer,
						PayerId = rootObject.PayerId,
						MemberId = rootObject.Member.Id,
						ClaimedAmount = rootObject.Net,
						PatientShare = rootObject.PatientShare,
						Resubmission = rootObject.Resubmission.Type.Value.ToResubmissionTypeAsString()
					})
				.ToList();
		}

		/// <summary>
		/// Reads the Claims sheet one row at a time and builds a transaction with a single root
		/// object for each row, plus its encounter, custom observations and attachments.
		/// </summary>
		private IList<PostOfficeTransaction> GetClaims(IVerificationErrorsRepository verificationErrors)
		{
			var transactions = new List<PostOfficeTransaction>();
			var claimsWorksheet = FileInfo.GetExcelWorksheetInfo(Claims);
			var diagnosesWorksheet = FileInfo.GetExcelWorksheetInfo(Diagnoses);
			var activitiesWorksheet = FileInfo.GetExcelWorksheetInfo(Activities);

			// Starts at row 1, so row 0 is never read as data.
			for (var row = 1; row < claimsWorksheet.ExcelWorksheet.Rows.Count; row++)
			{
				var senderId = FileInfo.GetStringCell(claimsWorksheet, row, HeaderResources.SenderId);
				var receiverId = FileInfo.GetStringCell(claimsWorksheet, row, HeaderResources.ReceiverId);

				// A row is skipped only when both sender and receiver are empty; a row with just
				// one of them still creates a transaction.
				if (senderId.Value.IsNullOrEmpty() && receiverId.Value.IsNullOrEmpty())
				{
					continue;
				}

				var transaction = new ObtatiaClaimSubmissionTransaction
				{SenderId = senderId, ReceiverId = receiverId};

				transactions.Add(transaction);

				var claimId = FileInfo.GetStringCell(claimsWorksheet, row, HaadClaimRes.ClaimId);

				// The claim id is read once and reused both as the root object's Id and as the key
				// for custom observations at the end of the loop.
				var rootObject = new ObtatiaRootObject
				{
					Id = claimId,
					IdPayer = FileInfo.GetStringCell(claimsWorksheet, row, HaadClaimRes.IdPayer),
					Member = new ObtatiaMember
					{
						Id = FileInfo.GetStringCell(claimsWorksheet, row, HaadClaimRes.MemberId),
						EmiratesIdNumber = FileInfo.GetStringCell(claimsWorksheet, row, HaadClaimRes.EmiratesIdNumber)
					},
					PayerId = FileInfo.GetStringCell(claimsWorksheet, row, HaadClaimRes.PayerId),
					Weight = FileInfo.GetIntCell(claimsWorksheet, row, ObtatiaClaimRes.Weight),
					// Now it is allowed to have a decimal value for <ProviderId></ProviderId>
					ProviderId = FileInfo.GetStringCell(claimsWorksheet, row, HaadClaimRes.ProviderId),
					Gross = FileInfo.GetDecimalCell(claimsWorksheet, row, HaadClaimRes.Gross),
					Resubmission =
					{
						Type =
							FileInfo.GetStringCell(claimsWorksheet, row,
									HaadResubmissionRes.Type).Value
								.ToSourceableResubmissionType(),
						Comment = FileInfo.GetStringCell(claimsWorksheet, row, HaadResubmissionRes.Comment)
					},
					PackageName = FileInfo.GetStringCell(claimsWorksheet, row, HaadContractRes.PackageName),
				};

				var resubAttachment = FileInfo.GetStringCell(claimsWorksheet, row, HaadResubmissionRes.Attachment);
				AttachmentHelper.AddClaimResubmissionAttachment(rootObject, claimsWorksheet.Name,
					HaadResubmissionRes.Attachment,
					resubAttachment, _excelFileName, _parentDir, Errors);

				// Passes the Diagnoses and Activities sheets along with the root object, so the
				// helper can look across them while it registers the claim.
				TransactionHelper.AddRootObject(transaction, rootObject, SubTransactionTypeEnum.ObtatiaClaimSubmission,
					_idTables, diagnosesWorksheet,
					activitiesWorksheet, verificationErrors);

				var patientInstruction =
					FileInfo.GetStringCell(claimsWorksheet, row, HaadObservationRes.PatientInstructions);
				// Patient instructions and comments are stored under the claim id, so they can be
				// attached to the right root object in NormalizeTransactions.
				_observationManager.AddCustom(rootObject.Id.Value, patientInstruction,
					HaadObservationRes.PatientInstructions,
					SubTransactionTypeEnum.ObtatiaClaimSubmission, true);

				var comments = FileInfo.GetStringCell(claimsWorksheet, row, HaadObservationRes.Comments);
				_observationManager.AddCustom(rootObject.Id.Value, comments, HaadObservationRes.Comments,
					SubTransactionTypeEnum.ObtatiaClaimSubmission, true);

				// Adding Claim observation attachments
				foreach (var column in FileInfo.GetIndexedColumns(claimsWorksheet,
					HaadObservationRes.Attachment))
				{
					// Each indexed Attachment column is read by its optimized name and index,
					// while its original header name is passed on as the attachment's label.
					var subCommentAttachment =
						FileInfo.GetStringCell(claimsWorksheet, row, column.OptimizedName, column.Index);
					_observationManager.AddAttachment(rootObject.Id.Value, claimsWorksheet.Name,
						column.OriginalName, subCommentAttachment, _excelFileName, _parentDir,
						SubTransactionTypeEnum.ObtatiaClaimSubmission, Errors);
				}

				// Start and End go through the verification error repository, so bad dates are
				// reported there while the row is still built.
				var encounter = new ObtatiaEncounter
				{
					FacilityId = FileInfo.GetStringCell(claimsWorksheet, row, HaadEncounterRes.FacilityId),
					Type = FileInfo.GetStringCell(claimsWorksheet, row, HaadEncounterRes.Type).Value
						.ToSourceableEncounterType(),
					PatientId = FileInfo.GetStringCell(claimsWorksheet, row, HaadEncounterRes.PatientId),
					Start = FileInfo.GetDateTimeCell(claimsWorksheet, row, HaadEncounterRes.Start,
						verificationErrors),
					End = FileInfo.GetDateTimeCell(claimsWorksheet, row, HaadEncounterRes.End,
						verificationErrors),
					StartType = FileInfo
						.GetStringCell(claimsWorksheet, row, HaadEncounterRes.StartType)
						.Value.ToSourceableObtatiaEncounterStartType(),
					EndType = FileInfo
						.GetStringCell(claimsWorksheet, row, HaadEncounterRes.EndType)
						.Value.ToSourceableEncounterEndType(),
					TransferSource =
						FileInfo.GetStringCell(claimsWorksheet, row, HaadEncounterRes.TransferSource),
					TransferDestination =
						FileInfo.GetStringCell(claimsWorksheet, row, HaadEncounterRes.TransferDestination)
				};

				// Each claim row adds exactly one encounter to its root object.
				rootObject.Encounters.Add(encounter);

				_observationManager.ParseClaimCustomObservations(FileInfo, claimsWorksheet, row,
					claimId,
					SubTransactionTypeEnum.ObtatiaClaimSubmission);
			}

			return transactions;
		}

		/// <summary>
		/// Reads the Diagnoses sheet and adds each diagnosis, with any DxInfo pairs found on its
		/// row, to the claim named by its claim id.
		/// </summary>
		private void GetDiagnoses(IList<PostOfficeTransaction> transactions,
			IVerificationErrorsRepository verificationErrors)
		{
			var claimsWorksheet = FileInfo.GetExcelWorksheetInfo(Claims);
			var diagnosesWorksheet = FileInfo.GetExcelWorksheetInfo(Diagnoses);
			var activitiesWorksheet = FileInfo.GetExcelWorksheetInfo(Activities);

			for (var row = 1; row < diagnosesWorksheet.ExcelWorksheet.Rows.Count; row++)
			{
				var claimId = FileInfo.GetStringCell(diagnosesWorksheet, row, HaadClaimRes.ClaimId);
				var code = FileInfo.GetStringCell(diagnosesWorksheet, row, HaadDiagnosisRes.Code);
				var type = FileInfo.GetStringCell(diagnosesWorksheet, row, HaadDiagnosisRes.Type);

				// If both Id and Code are empty, they are considered optional
				if (claimId.Value.IsNullOrEmpty() && code.Value.IsNullOrEmpty())
				{
					continue;
				}

				var diagnosis = new ObtatiaDiagnosis
				{
					Code = code,
					Type = type.Value.ToSourceableObtatiaDiagnosisType()
				};

				// DxInfo columns are read only when the sheet has a DxInfoType column.
				if (CheckColumnPresent(diagnosesWorksheet,
					HaadDiagnosisRes.DxInfoType.ToOptimizedName()))
				{
					var dxInfoTypeColumns =
						FileInfo.GetIndexedColumns(diagnosesWorksheet, HaadDiagnosisRes.DxInfoType);
					var dxInfoCodeColumns =
						FileInfo.GetIndexedColumns(diagnosesWorksheet, HaadDiagnosisRes.DxInfoCode);

					if (dxInfoTypeColumns.IsNullOrEmpty() && dxInfoCodeColumns.IsNullOrEmpty())
					{
						continue;
					}

					// Type and code columns are paired by position, so the i-th DxInfoType column
					// goes with the i-th DxInfoCode column.
					for (var i = 0; i < dxInfoTypeColumns.Count; i++)
					{
						var dxInfoTypeEnum = FileInfo
							.GetStringCell(diagnosesWorksheet, row, dxInfoTypeColumns[i].OptimizedName,
								dxInfoTypeColumns[i].Index).Value.ToObtatiaDxInfoType();
						var dxInfoCodeEnum = FileInfo
							.GetStringCell(diagnosesWorksheet, row, dxInfoCodeColumns[i].OptimizedName,
								dxInfoCodeColumns[i].Index).Value.ToObtatiaDxInfoCode();

						// A pair is kept when either part parses to a defined value, so a known
						// type with an empty code is still added, with the code left Undefined.
						if (dxInfoTypeEnum != ObtatiaDxInfoTypeEnum.Undefined ||
						    dxInfoCodeEnum != ObtatiaDxInfoCodeEnum.Undefined)
						{
							var addedDxInfo = new ObtatiaDxInfo
							{
								Type = dxInfoTypeEnum.ToSourceableEnum(),
								Code = dxInfoCodeEnum.ToSourceableEnum()
							};

							diagnosis.AddDxInfoIndicator(addedDxInfo);

						}
					}
				}

				// The claim, activity and id tables are handed over so the helper can place this
				// diagnosis under the transaction that holds its claim id.
				TransactionHelper.AddDiagnosis(transactions, diagnosis, SubTransactionTypeEnum.ObtatiaClaimSubmission,
					claimId, _idTables, claimsWorksheet, activitiesWorksheet, verificationErrors);
			}
		}

		/// <summary>
		/// Reads the Activities sheet and builds one activity per row, along with its custom
		/// observations, attachments and tooth-number observations, then registers it against its
		/// claim.
		/// </summary>
		private void GetActivity(IList<PostOfficeTransaction> transactions,
			IVerificationErrorsRepository verificationErrors)
		{
			var claimsWorksheet = FileInfo.GetExcelWorksheetInfo(Claims);
			var diagnosesWorksheet = FileInfo.GetExcelWorksheetInfo(Diagnoses);
			var activitiesWorksheet = FileInfo.GetExcelWorksheetInfo(Activities);

			for (var row = 1; row < activitiesWorksheet.ExcelWorksheet.Rows.Count; row++)
			{
				var claimId = FileInfo.GetStringCell(activitiesWorksheet, row, HaadClaimRes.ClaimId);
				var code = FileInfo.GetStringCell(activitiesWorksheet, row, HaadActivityRes.Code);

				// If both Id and Code are empty, they are considered optional
				if (claimId.Value.IsNullOrEmpty() && code.Value.IsNullOrEmpty())
				{
					continue;
				}

				var activity = new ObtatiaActivity
				{
					Id = FileInfo.GetStringCell(activitiesWorksheet, row, HaadActivityRes.ActivityId),
					Start = FileInfo.GetDateTimeCell(activitiesWorksheet, row, HaadActivityRes.Start,
						verificationErrors),
					Type = FileInfo.GetStringCell(activitiesWorksheet, row, HaadActivityRes.Type).Value
						.ToSourceableActivityType(),
					Code = code,
					Quantity =
						FileInfo.GetDecimalCell4(activitiesWorksheet, row, HaadActivityRes.Quantity),
					Net = FileInfo.GetDecimalCell(activitiesWorksheet, row, HaadActivityRes.Net),
					PatientShare =
						FileInfo.GetDecimalCell(activitiesWorksheet, row, HaadActivityRes.PatientShare),
					Clinician =
						FileInfo.GetStringCell(activitiesWorksheet, row, HaadActivityRes.Clinician),
					PriorAuthorizationId =
						FileInfo.GetStringCell(activitiesWorksheet, row,
							HaadActivityRes.PriorAuthorizationId)
				};

				var patientInstruction =
					FileInfo.GetStringCell(activitiesWorksheet, row, HaadObservationRes.PatientInstructions);
				// Unlike on the claim sheet, these custom observations are written straight onto
				// the activity object rather than stored under a claim id.
				_observationManager.CustomObservationAddToActivity(activity,
					HaadObservationRes.PatientInstructions,
					patientInstruction, SubTransactionTypeEnum.ObtatiaClaimSubmission);

				var comments = FileInfo.GetStringCell(activitiesWorksheet, row, HaadObservationRes.Comments);
				_observationManager.CustomObservationAddToActivity(activity, HaadObservationRes.Comments,
					comments,
					SubTransactionTypeEnum.ObtatiaClaimSubmission);

				// Adding Activity observation attachments
				foreach (var column in FileInfo.GetIndexedColumns(activitiesWorksheet,
					HaadObservationRes.Attachment))
				{
					var subCommentAttachment =
						FileInfo.GetStringCell(activitiesWorksheet, row, column.OptimizedName,
							column.Index);
					// Activity attachments also receive the claim id and the observation manager,
					// since each one is linked to both the claim and the activity.
					AttachmentHelper.AddActivityAttachment(activity, claimId,
						activitiesWorksheet.Name,
						column.OriginalName,
						subCommentAttachment, _excelFileName, _parentDir, _observationManager,
						SubTransactionTypeEnum.ObtatiaClaimSubmission, Errors);
				}

				_observationManager.ParseActivityCustomObservations(activity, FileInfo, activitiesWorksheet,
					row,
					claimId,
					SubTransactionTypeEnum.ObtatiaClaimSubmission);

				// Called before the tooth numbers are read; the tooth-number observations below
				// are added to this same activity object afterwards.
				TransactionHelper.AddActivity(transactions, activity,
					SubTransactionTypeEnum.ObtatiaClaimSubmission, claimId, _idTables, claimsWorksheet,
					diagnosesWorksheet, verificationErrors);

				// HAAD Observation
				var toothNumbers =
					FileInfo.GetStringCell(activitiesWorksheet, row, HaadActivityRes.ToothNumbers);

				// An empty tooth-number cell adds no observation.
				if (!toothNumbers.Value.IsNullOrEmpty())
				{
					// Tooth numbers use the ToothNumber type with null code and null value type,
					// and every observation the helper returns from the cell is added to the
					// activity.
					foreach (var observation in TransactionHelper.ParseMultipleObtatiaObservation(
						ObtatiaObservationTypeEnum.ToothNumber.ToSourceableEnum(),
						toothNumbers,
						new Sourceable<string, string>(null, (string)null),
						new Sourceable<string, string>(null, (string)null)))
					{
						activity.Observations.Add(observation);
					}
				}
			}
		}

		/// <summary>
		/// Reads the optional Observations sheet, where each row can carry several observations
		/// spread over indexed Type, Code, Value and ValueType columns.
		/// </summary>
		private void GetObservations(IList<PostOfficeTransaction> transactions,
			IVerificationErrorsRepository verificationErrors)
		{
			// A workbook without an Observations sheet simply adds no observations here.
			if (!FileInfo.CheckWorksheetPresent(Observations)) // Check if Observation worksheet exists
			{
				return;
			}
			
			var claimsWorksheet = FileInfo.GetExcelWorksheetInfo(Claims);
			var diagnosesWorksheet = FileInfo.GetExcelWorksheetInfo(Diagnoses);
			var activitiesWorksheet = FileInfo.GetExcelWorksheetInfo(Activities);
			
			var observationsWorksheet = FileInfo.GetExcelWorksheetInfo(Observations);

			for (var row = 1; row < observationsWorksheet.ExcelWorksheet.Rows.Count; row++)
			{
				var claimId = FileInfo.GetStringCell(observationsWorksheet, row, HaadClaimRes.ClaimId);
				var activityId = FileInfo.GetStringCell(observationsWorksheet, row, KsaActivityRes.ActivityId);
				
				// A row is skipped only when both the claim id and the activity id are empty.
				if (claimId.Value.IsNullOrEmpty() && activityId.Value.IsNullOrEmpty())
				{
					continue;
				}

				// The indexed column lists are read again for every row; their order pairs each
				// Type column with the Code, Value and ValueType columns at the same position.
				var types = FileInfo.GetIndexedColumns(observationsWorksheet, ObservationRes.Type);
				var codes = FileInfo.GetIndexedColumns(observationsWorksheet, ObservationRes.Code);
				var values = FileInfo.GetIndexedColumns(observationsWorksheet, ObservationRes.Value);
				var valueTypes = FileInfo.GetIndexedColumns(observationsWorksheet, ObservationRes.ValueType);

				// The number of Type columns sets how many observation groups are read from the
				// row.
				for (var j = 0; j < types.Count; j++)
				{
					var resultType = FileInfo
						.GetStringCell(observationsWorksheet, row, types[j].OptimizedName,
							types[j].Index).Value.ToSourceableObtatiaObservationType();

					var resultCode = FileInfo.GetStringCell(observationsWorksheet, row,
						codes[j].OptimizedName, codes[j].Index);

					var resultValue = FileInfo.GetStringCell(observationsWorksheet, row,
						values[j].OptimizedName, values[j].Index);

					var resultValueType = FileInfo.GetStringCell(observationsWorksheet, row,
						valueTypes[j].OptimizedName, valueTypes[j].Index);

					// An observation is only added if at least one of its cells has a value
					if (resultType.Value == ObtatiaObservationTypeEnum.Undefined &&
					    resultCode.Value.IsNullOrEmpty() &&
					    resultValue.Value.IsNullOrEmpty() &&
					    resultValueType.Value.IsNullOrEmpty())
					{
						continue;
					}

					// One group can yield several observations, and each one is added using the
					// claim id and activity id so the helper can find where it belongs.
					foreach (var observation in TransactionHelper.ParseMultipleObtatiaObservation(resultType,
						resultCode,
						resultValue, resultValueType))
					{
						TransactionHelper.AddObservation(transactions,
							SubTransactionTypeEnum.ObtatiaClaimSubmission,
							observation, claimId, activityId, _idTables, claimsWorksheet, diagnosesWorksheet,
							activitiesWorksheet, verificationErrors);
					}
				}
			}
		}

		/// <summary>
		/// Runs only on the merged transactions. Totals are worked out before the attachments are
		/// searched for, and any transaction that is not a OBTATIA post office transaction is skipped.
		/// </summary>
		private void NormalizeTransactions(IList<PostOfficeTransaction> transactions)
		{
			// Every root object gets its calculations done and its stored observations collected
			// before any attachment search starts.
			foreach (var t in transactions)
			{
				if (!(t is ObtatiaPostOfficeTransaction transaction))
				{
					continue;
				}

				foreach (var rootObject in transaction.RootObjects)
				{
					TransactionHelper.CsCalculations(rootObject);
					_observationManager.GetObservation(rootObject);
				}
			}

			// Both attachment searches run over the whole merged list and resolve files against
			// the parent directory given to Parse.
			AttachmentHelper.FindAttachments(transactions, _observationManager,
				SubTransactionTypeEnum.ObtatiaClaimSubmission, _parentDir);
			AttachmentHelper.FindResubmissionAttachments(transactions, _parentDir);
		}
	}
}
