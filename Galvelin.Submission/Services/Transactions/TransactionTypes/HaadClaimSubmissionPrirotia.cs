/*
 * Reads claim rows from the generated-claims worksheet and turns them into claim submission
 * transactions. GetClaims builds one transaction per usable row, each holding a single claim with
 * one encounter, one activity and its diagnoses. MergeTransactions then folds rows that share
 * sender and receiver into one transaction, and rows that also match on claim fields into one
 * claim. It then orders diagnoses, assigns claim ids and computes totals. Parse runs these steps
 * in that order and then applies per-claim VAT normalization; GenerateSummaryTable flattens the
 * resulting claims into summary rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galvelin.Common.Extensions;
using Galvelin.Common.Primitives;
using Galvelin.Common.Templates;
using Galvelin.Connect;
using Galvelin.Connect.Services;
using Galvelin.Connect.Services.Extensions;
using Galvelin.Connect.Transactions;
using Galvelin.Connect.Transactions.Haad;
using Galvelin.Submission.Entities;
using Galvelin.Submission.Entities.Excel;
using Galvelin.Submission.Helper;
using Galvelin.Submission.Repositories;
using Galvelin.Submission.Repositories.Interfaces;
using Galvelin.Submission.Resources;
using Galvelin.Submission.Resources.TransactionElements;
using Galvelin.Submission.Services.Interfaces;
using GemBox.Spreadsheet;
using R = Galvelin.Submission.Resources.TransactionElements.PrirotiaResources;
using E = Galvelin.Submission.Enums;

namespace Galvelin.Submission.Services.Transactions.TransactionTypes
{
	/// <summary>
	/// Parser for the claim-submission spreadsheet layout; parsing settings come from the worksheet
	/// columns named in the resource classes.
	/// </summary>
	public class HaadClaimSubmissionPrirotia : TransactionManager
	{
		public HaadClaimSubmissionPrirotia(IExcelFileManager excelFileInfo, IValidationErrorsRepository errors) : base(excelFileInfo, errors, null)
		{
		}

		/// <summary>
		/// The steps depend on order: merging needs the one-claim-per-row shape GetClaims produces,
		/// and normalization runs only after activities from several rows have been gathered into
		/// the final claims. The file name and parent directory arguments are not read here.
		/// </summary>
		public override ITransactionsRepository Parse(string excelFileName, IVerificationErrorsRepository verificationErrors, string parentDir = null)
		{
			var transactions = GetClaims(verificationErrors);

			var result = MergeTransactions(transactions);

			NormalizeTransactions(result.Transactions);

			return result;
		}

		/// <summary>
		/// Produces one summary row per claim, not per transaction, carrying that claim's
		/// transaction's sender and receiver; a null or empty input gives null rather than an empty
		/// list.
		/// </summary>
		public override object GenerateSummaryTable(IList<PostOfficeTransaction> transactions)
		{
			if (transactions.IsNullOrEmpty()) return null;

			return transactions.SelectMany(transaction => ((ClaimSubmissionTransaction)transaction).RootObjects, (transaction, rootObject) => new TableItemSummaryCs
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
		/// Each returned transaction holds exactly one claim with one encounter and one activity,
		/// which MergeTransactions relies on when it reads index 0 of those lists.
		/// </summary>
		private IList<PostOfficeTransaction> GetClaims(IVerificationErrorsRepository verificationErrors)
		{
			var transactions = new List<PostOfficeTransaction>();
			var worksheet = FileInfo.GetExcelWorksheetInfo(WorksheetResources.GeneratedClaims);
			var claimId = 1;

			// Starts at 1 so row 0, the column header row, is not read as data.
			for (var row = 1; row < worksheet.ExcelWorksheet.Rows.Count; row++)
			{
				var senderId = FileInfo.GetStringCell(worksheet, row, Resources.TransactionElements.HeaderResources.SenderId);
				var receiverId = FileInfo.GetStringCell(worksheet, row, Resources.TransactionElements.HeaderResources.ReceiverId);
				// The parsed cell keeps its source information for the encounter and activity
				// starts, while the claim start is rebuilt from the plain nullable value below.
				var startDateAndTime = FileInfo.GetDateTimeCell(worksheet, row, R.StartDateAndTime, verificationErrors);
				var startDateAndTimeNullable = default(DateTime?);

				if (startDateAndTime.Value.HasValue)
				{
					startDateAndTimeNullable = startDateAndTime.Value.Value;
				}

				// Rows with neither a sender nor a receiver are skipped and do not advance
				// claimId.
				if (!senderId.Value.IsNullOrEmpty() || !receiverId.Value.IsNullOrEmpty())
				{
					var transaction = TransactionHelper.CreateNewTransaction(E.SubTransactionTypeEnum.DohClaimSubmissionPrirotia, senderId, receiverId);
					transactions.Add(transaction);
					var claim = new DohRootObject
					{
						PayerId = FileInfo.GetStringCell(worksheet, row, HaadClaimRes.PayerId),
						ProviderId = FileInfo.GetStringCell(worksheet, row, HaadClaimRes.ProviderId),
						Start = startDateAndTimeNullable.ToSourceableNullableDateTime(),
						Member = new DohMember
						{
							Id = FileInfo.GetStringCell(worksheet, row, HaadClaimRes.MemberId),
							EmiratesIdNumber = FileInfo.GetStringCell(worksheet, row, R.EmiratesID)
						}
					};
					transaction.AddRootObject(claim);

					var encounter = new DohEncounter
					{
						FacilityId = claim.ProviderId,
						PatientId = FileInfo.GetStringCell(worksheet, row, R.PatientFileNo),
						Type = FileInfo.GetStringCell(worksheet, row, R.EncounterType).Value.ToSourceableEncounterType(),
						Start = startDateAndTime,
						StartType = FileInfo.GetStringCell(worksheet, row, R.EncounterStartType).Value.ToSourceableDohEncounterStartType()
					};
					claim.Encounters.Add(encounter);

					// A principal cell may hold a comma-separated list; for "A01, B02, C03" the
					// first trimmed code "A01" becomes principal and "B02" and "C03" are added as
					// secondary.
					var secondaryDiagnosis = new List<string>();
					var principal = FileInfo.GetStringCell(worksheet, row, R.PrincipalDiagnosisCode);

					if (!principal.Value.IsNullOrEmpty())
					{
						if (principal.Value.Contains(","))
						{
							secondaryDiagnosis = principal.Value.Split(',').Select(x => x.Trim()).ToList();
							principal = secondaryDiagnosis.FirstOrDefault().ToSourceableString();
							secondaryDiagnosis.Remove(principal);
						}

						AddDiagnosis(claim, principal, DohDiagnosisTypeEnum.Principal);
					}

					foreach (var diag in secondaryDiagnosis)
					{
						AddDiagnosis(claim, diag, DohDiagnosisTypeEnum.Secondary);
					}

					AddDiagnosis(claim, principal, DohDiagnosisTypeEnum.Principal);

					// Reads every numbered secondary diagnosis column for this row; each may hold
					// one code or a comma-separated list.
					var secondaryDiagnosisCodes = FileInfo.GetIndexedColumns(worksheet, R.SecondaryDiagnosisCode);

					if (!secondaryDiagnosisCodes.IsNullOrEmpty())
					{
						foreach (var secondaryDiagnosisCode in secondaryDiagnosisCodes)
						{
							var secondary = FileInfo.GetStringCell(worksheet, row, secondaryDiagnosisCode.OptimizedName, secondaryDiagnosisCode.Index);

							if (!secondary.Value.IsNullOrEmpty())
							{
								// A comma list replaces the accumulated list, while a single code
								// is appended to it, so codes from earlier columns may be passed
								// again; AddDiagnosis skips codes already on the claim, so none is
								// added twice.
								if (secondary.Value.Contains(","))
								{
									secondaryDiagnosis = secondary.Value.Split(',').Select(x => x.Trim()).ToList();
								}
								else
								{
									secondaryDiagnosis.Add(secondary);
								}

								foreach (var diag in secondaryDiagnosis)
								{
									AddDiagnosis(claim, diag, DohDiagnosisTypeEnum.Secondary);
								}
							}
						}
					}

					// The activity id comes from the running row counter, so each parsed row gets
					// a distinct id such as "1", "2", "3" in sheet order.
					var activity = new DohActivity
					{
						Id = claimId.ToString().ToSourceableString(),
						Start = startDateAndTime,
						OrderingClinician = FileInfo.GetStringCell(worksheet, row, HaadActivityRes.OrderingClinician),
						Clinician = FileInfo.GetStringCell(worksheet, row, HaadActivityRes.Clinician),
						Net = FileInfo.GetDecimalCell(worksheet, row, HaadActivityRes.Net),
						PatientShare = FileInfo.GetDecimalCell(worksheet, row, HaadActivityRes.PatientShare),
						Gross = FileInfo.GetDecimalCell(worksheet, row, HaadActivityRes.Gross),
						Quantity = FileInfo.GetDecimalCell4(worksheet, row, HaadActivityRes.Quantity),
						Code = FileInfo.GetStringCell(worksheet, row, R.ActivityCode),
						Type = FileInfo.GetStringCell(worksheet, row, R.ActivityType).Value.ToSourceableActivityType(),
						PriorAuthorizationId = FileInfo.GetStringCell(worksheet, row, R.PriorAuthorizationNo)
					};

					claim.AddActivity(activity);

					// Each of these three optional cells becomes an internal observation on the
					// activity only when the cell is non-empty.
					var fillCounter = FileInfo.GetStringCell(worksheet, row, R.FillCounter);
					var prescriptionNo = FileInfo.GetStringCell(worksheet, row, R.PrescriptionNo);
					var internalCode = FileInfo.GetStringCell(worksheet, row, R.LawsonNo);

					if (!fillCounter.Value.IsNullOrEmpty())
					{
						activity.AddObservation(new DohObservation
						{
							Type = DohObservationTypeEnum.Internal.ToSourceableEnum<DohObservationTypeEnum>(),
							Code = PrirotiaObservationCodeRes.FillCounter.ToSourceableString(),
							Value = fillCounter,
							ValueType = "Internal PRIROTIA Value".ToSourceableString()
						});
					}

					if (!prescriptionNo.Value.IsNullOrEmpty())
					{
						activity.AddObservation(new DohObservation
						{
							Type = DohObservationTypeEnum.Internal.ToSourceableEnum<DohObservationTypeEnum>(),
							Code = PrirotiaObservationCodeRes.PrescriptionNo.ToSourceableString(),
							Value = prescriptionNo,
							ValueType = "Internal PRIROTIA Value".ToSourceableString()
						});
					}

					if (!internalCode.Value.IsNullOrEmpty())
					{
						activity.AddObservation(new DohObservation
						{
							Type = DohObservationTypeEnum.Internal.ToSourceableEnum<DohObservationTypeEnum>(),
							Code = PrirotiaObservationCodeRes.InternalCode.ToSourceableString(),
							Value = internalCode,
							ValueType = "Internal Value".ToSourceableString()
						});
					}

					// Incremented only for rows that produced a transaction.
					claimId++;
				}
			}

			return transactions;
		}

		/// <summary>
		/// Works in three passes: grouping rows into transactions and claims, fixing diagnosis
		/// types and header counts, then assigning claim ids and totals. The returned repository
		/// receives only the first transaction seen for each sender and receiver pair; later passes
		/// change those same objects.
		/// </summary>
		private ITransactionsRepository MergeTransactions(IList<PostOfficeTransaction> transactions)
		{
			var result = new List<PostOfficeTransaction>();
			var transactionRepository = new TransactionsRepository();

			foreach (var transaction in transactions)
			{
				// Every input transaction comes from GetClaims, so its first claim, encounter and
				// activity are the only ones.
				var mainRootObj = ((ClaimSubmissionTransaction)transaction).RootObjects[0];
				var senderId = transaction.SenderId.Value;
				var receiverId = transaction.ReceiverId.Value;
				var payerId = mainRootObj.PayerId.Value;
				var providerId = mainRootObj.ProviderId.Value;
				var patientFileNo = mainRootObj.Encounters[0].PatientId.Value;
				var memberId = mainRootObj.Member.Id.Value;
				var startDateAndTime = mainRootObj.Start.Value;
				var orderingClinician = mainRootObj.Activities[0].OrderingClinician.Value;
				var priorAuthorizationNo = mainRootObj.Activities[0].PriorAuthorizationId.Value;

				// A row with receiver, patient file number, member id, start, ordering clinician
				// and prior authorization all empty is dropped entirely.
				if (!receiverId.IsNullOrEmpty() || !patientFileNo.IsNullOrEmpty() || !memberId.IsNullOrEmpty() || startDateAndTime.HasValue || !orderingClinician.IsNullOrEmpty() || !priorAuthorizationNo.IsNullOrEmpty())
				{
					// The grouping key is sender and receiver; a row with no start date never
					// matches, so it always starts its own transaction.
					var newTransaction = result.FirstOrDefault(x => startDateAndTime.HasValue && 
					                                                x.SenderId.Value == senderId && 
					                                                x.ReceiverId.Value == receiverId) as ClaimSubmissionTransaction;

					if (newTransaction == null)
					{
						result.Add(transaction);
						transactionRepository.AddTransaction(transaction, E.SubTransactionTypeEnum.DohClaimSubmissionPrirotia);
					}
					else
					{
						// Rows are merged into one claim only when payer, start, provider, patient
						// file number, member, ordering clinician and prior authorization all
						// match an existing claim; otherwise the row's claim becomes another claim
						// in the grouped transaction.
						var claim = newTransaction.RootObjects?.FirstOrDefault(x => x.PayerId.Value == payerId &&
						                                                            x.Start.Value == startDateAndTime &&
						                                                            x.ProviderId.Value == providerId &&
						                                                            x.Encounters?.FirstOrDefault(e => e.PatientId.Value == patientFileNo) != null &&
						                                                            x.Member?.Id.Value == memberId &&
						                                                            x.Start.Value?.Date == startDateAndTime?.Date &&
						                                                            x.Activities?.FirstOrDefault(e => e.OrderingClinician.Value == orderingClinician) != null &&
						                                                            x.Activities?.FirstOrDefault(e => e.PriorAuthorizationId.Value == priorAuthorizationNo) != null);

						if (claim == null)
						{
							newTransaction.AddRootObject(mainRootObj);
						}
						else
						{
							MergeDiagnoses(claim, mainRootObj);
							MergeActivities(claim, mainRootObj);
						}

						// Only a merged claim reaches this step, because claim is null when the
						// row was added as a new claim; the encounter start becomes the earliest
						// activity start, with null starts ignored by Min.
						var firstEncounter = claim?.Encounters.FirstOrDefault();

						if (firstEncounter != null)
						{
							firstEncounter.Start = claim.Activities.Min(x => x.Start.Value).ToSourceableNullableDateTime();
						}
					}
				}
			}

			// Merging can leave several principals or none, so each claim keeps its first
			// principal at the front with all others marked secondary, or promotes its first
			// diagnosis when no principal exists.
			foreach (var transaction in result)
			{
				foreach (var claim in ((ClaimSubmissionTransaction)transaction).RootObjects)
				{
					var principal = claim.Diagnoses.FirstOrDefault(x => x.Type.Value == DohDiagnosisTypeEnum.Principal);

					if (principal != null)
					{
						claim.Diagnoses.Remove(principal);

						foreach (var diagnosis in claim.Diagnoses)
						{
							diagnosis.Type = DohDiagnosisTypeEnum.Secondary.ToSourceableEnum<DohDiagnosisTypeEnum>();
						}

						claim.Diagnoses.Insert(0, principal);
					}
					else
					{	
						var firstDiagnosis = claim.Diagnoses.FirstOrDefault();
						
						if (firstDiagnosis != null)
						{
							firstDiagnosis.Type = DohDiagnosisTypeEnum.Principal.ToSourceableEnum<DohDiagnosisTypeEnum>();
						}
					}
				}

				// The header count is the number of claims after merging, not the number of source
				// rows.
				transaction.HeaderRecordCount = transaction.RootObjects.Count.ToSourceableNullableInt();
			}

			// The counter runs across all transactions so claim ids stay distinct even when the
			// timestamp part repeats.
			var count = 1;

			foreach (var transaction in result)
			{
				foreach (var claim in ((ClaimSubmissionTransaction)transaction).RootObjects)
				{
					// Id format is sender, then the current time as yyMMdd-HHmmss, then the
					// counter, such as "S1-yyMMdd-HHmmss-3"; the time is read per claim.
					claim.Id = $"{transaction.SenderId.Value}-{DateTime.Now.ToFormattedString("yyMMdd-HHmmss")}-{count}".ToSourceableString();
					count++;

					foreach (var activity in claim.Activities)
					{
						// Raises gross to at least net plus patient share: net 80, patient share
						// 20 and gross 90 give gross 100; if any of the three is null the
						// comparison is false and gross is kept.
						var vat = activity.PatientShare.Value + activity.Net.Value;

						if (activity.Gross.Value < vat && activity.Gross.Value.HasValue && vat.HasValue)
						{
							activity.Gross = vat.ToSourceableNullableDecimal();
						}
					}

					// Claim totals are the sums over activities after the gross adjustment; null
					// activity amounts are skipped by Sum.
					claim.Net = claim.Activities.Sum(x => x.Net.Value).ToSourceableNullableDecimal();
					claim.PatientShare = claim.Activities.Sum(x => x.PatientShare.Value).ToSourceableNullableDecimal();
					claim.Gross = claim.Activities.Sum(x => x.Gross.Value).ToSourceableNullableDecimal();
				}
			}

			return transactionRepository;
		}

		/// <summary>
		/// mainClaim is the claim being kept and claim is the incoming row's claim. An incoming
		/// principal becomes the kept claim's principal when it has none, or a secondary when its
		/// code differs from the kept principal; incoming secondaries are then added, with existing
		/// codes skipped.
		/// </summary>
		private void MergeDiagnoses(DohRootObject mainClaim, DohRootObject claim)
		{
			var mainClaimPrincipalDiag = mainClaim?.Diagnoses?.FirstOrDefault(x => x.Type == DohDiagnosisTypeEnum.Principal);
			var claimOrSecondPrincipalDiag = claim.Diagnoses?.FirstOrDefault(x => x.Type == DohDiagnosisTypeEnum.Principal);

			if (claimOrSecondPrincipalDiag != null)
			{
				if (mainClaimPrincipalDiag == null)
				{
					AddDiagnosis(mainClaim, claimOrSecondPrincipalDiag.Code, DohDiagnosisTypeEnum.Principal);
					claim.Diagnoses.Remove(claimOrSecondPrincipalDiag);
				}
				else if (!claimOrSecondPrincipalDiag.Code.Value.IsNullOrEmpty())
				{
					if (mainClaimPrincipalDiag.Code.Value != claimOrSecondPrincipalDiag.Code)
					{
						AddDiagnosis(mainClaim, claimOrSecondPrincipalDiag.Code, DohDiagnosisTypeEnum.Secondary);
						claim.Diagnoses.Remove(claimOrSecondPrincipalDiag);
					}
				}
			}

			var secondDiagnoses = claim.Diagnoses?.Where(x => x.Type.Value == DohDiagnosisTypeEnum.Secondary).ToList();

			if (secondDiagnoses != null)
			{
				foreach (var diagnosis in secondDiagnoses)
				{
					AddDiagnosis(mainClaim, diagnosis.Code, DohDiagnosisTypeEnum.Secondary);
				}
			}
		}

		/// <summary>
		/// Null or empty codes are ignored, and a code already on the claim is not added again even
		/// with a different type, so the first type recorded for a code wins.
		/// </summary>
		private static void AddDiagnosis(DohRootObject claim, string code, DohDiagnosisTypeEnum type)
		{
			if (code.IsNullOrEmpty()) return;

			var exists = claim.Diagnoses.Any(x => x.Code.Value == code);

			if (exists) return;

			var diagnosis = new DohDiagnosis
			{
				Type = type.ToSourceableEnum<DohDiagnosisTypeEnum>(),
				Code = code.ToSourceableString()
			};
			claim.AddDiagnosis(diagnosis);
		}

		/// <summary>
		/// Only the incoming claim's first activity is considered, which is its only one when it
		/// comes from GetClaims. It is dropped when the kept claim already has an activity equal on
		/// type, code, quantity, amounts, both clinicians and prior authorization; start is not
		/// compared.
		/// </summary>
		private static void MergeActivities(DohRootObject mainClaim, DohRootObject claim)
		{
			var activity = claim.Activities.FirstOrDefault();

			if (activity == null) return;
			
			var duplicate = mainClaim.Activities.FirstOrDefault(x =>
			                                                             x.Type.Value == activity.Type.Value &&
			                                                             x.Code.Value == activity.Code.Value &&
			                                                             x.Quantity.Value == activity.Quantity.Value &&
			                                                             x.Gross.Value == activity.Gross.Value &&
			                                                             x.PatientShare.Value == activity.PatientShare.Value &&
			                                                             x.Net.Value == activity.Net.Value &&
			                                                             x.OrderingClinician.Value == activity.OrderingClinician.Value &&
			                                                             x.Clinician.Value == activity.Clinician.Value &&
			                                                             x.PriorAuthorizationId.Value == activity.PriorAuthorizationId.Value);

			if (duplicate != null) return;

			mainClaim.Activities.Add(activity);
		}

		/// <summary>
		/// Only transactions that are DohPostOfficeTransaction are normalized; any other kind
		/// passes through unchanged.
		/// </summary>
		private void NormalizeTransactions(IList<PostOfficeTransaction> transactions)
		{
			foreach (var transaction in transactions)
			{
				if (transaction is DohPostOfficeTransaction dohTransaction)
				{
					foreach (var claim in dohTransaction.RootObjects)
					{
						TransactionHelper.DohCsNormalizeVat(claim);
					}
				}
			}
		}
	}
}
