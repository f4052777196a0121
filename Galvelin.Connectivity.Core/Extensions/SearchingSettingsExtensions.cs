/*
 * Turns one search into several smaller searches. SplitOnChunksBy cuts a bounded date range into
 * consecutive windows of a fixed number of days, recursing on the remainder. SplitByPostOfficeType
 * applies 100-day windows for the listed environments. For Pilot only, it also expands each window
 * into one search per single transaction type, direction and download status flag. The three Get
 * helpers break a combined flag value into the enum members it shares bits with.
 */
using Galvelin.Connect;
using Galvelin.Common.Templates;
using Galvelin.Common.Extensions;
using Galvelin.Connectivity.Core.Entities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galvelin.Connectivity.Core.Extensions
{
    /// <summary>
    /// SearchingSetting extension.
    /// </summary>
    public static class SearchingSettingsExtensions
    {
        /// <summary>
        /// Prepare search request.
        /// </summary>
        /// <param name="settings">Search settings</param>
        /// <param name="days">Days</param>
        /// <returns>Separated search settings</returns>
        internal static IList<SearchingSettings> SplitOnChunksBy(this SearchingSettings settings, int days)
        {
            settings.ThrowIfNull();
            // An open-ended range has nothing to cut, so the settings come back whole as a
            // one-item list.
            if (settings.TransactionFromDate == null || settings.TransactionToDate == null)
            {
                return new List<SearchingSettings> { settings };
            }
            // A chunk size of zero or less would never shrink the range, so no split is made.
            if (days < 1)
            {
                return new List<SearchingSettings> { settings };
            }
            var from = settings.TransactionFromDate.Value;
            var to = settings.TransactionToDate.Value;
            // Only whole days count here, so a range of exactly `days` days plus some hours still
            // stays one chunk.
            var difference = to.Subtract(from);
            if (difference.Days <= days)
            {
                return new List<SearchingSettings> { settings };
            }
            var result = new List<SearchingSettings>();

            var firstPart = settings.Copy()
                .AddDateCondition(from, from.Add(TimeSpan.FromDays(days)));

            result.Add(firstPart);

            // The remainder starts 1 ms after the first window ends, so the boundary instant falls
            // in one window only. With days 100 and a 250-day range, the windows are 0–100 d, 100
            // d+1 ms–200 d+1 ms, and 200 d+2 ms to the end. The last piece is 49 whole days, so
            // the recursion stops there.
            var secondPart = settings.Copy()
                .AddDateCondition(firstPart.TransactionToDate?.Add(TimeSpan.FromMilliseconds(1)), to);
            result.AddRange(SplitOnChunksBy(secondPart, days));
            return result;
        }


        /// <summary>
        /// Prepare search request.
        /// </summary>
        /// <param name="settings">Search settings</param>
        /// <param name="env">Post office environment type</param>
        /// <returns>Separated search settings</returns>
        internal static IList<SearchingSettings> SplitByPostOfficeType(this SearchingSettings settings,
            PostOfficeEnvironmentTypeEnum env)
        {
            // Unlike SplitOnChunksBy, a null settings value yields null instead of reaching a
            // check.
            if (settings == null)
            {
                return null;
            }
            var disabledTypes = new HashSet<PostOfficeEnvironmentTypeEnum>
            {
                PostOfficeEnvironmentTypeEnum.Production,
                PostOfficeEnvironmentTypeEnum.Pilot,
                PostOfficeEnvironmentTypeEnum.ProductionPublic,
                PostOfficeEnvironmentTypeEnum.iClaim2Production,
                PostOfficeEnvironmentTypeEnum.iClaim2Pilot
            };
            // Environments outside the set keep the search as a single item. Those inside it are
            // windowed.
            IList<SearchingSettings> searchSettingsList =
                !disabledTypes.Contains(env)
                    ? new List<SearchingSettings> { settings } :
                    //range must be less than equal to 100 for all users.
                    settings.SplitOnChunksBy(100);
            // Every environment but Pilot returns here. Only Pilot searches are expanded per flag.
            if (env != PostOfficeEnvironmentTypeEnum.Pilot)
                return searchSettingsList;
            var transactions = settings.GetTransactionTypes();
            var directions = settings.GetSendingDirections();
            var downloadStatuses = settings.GetDownloadStatuses();

            // With no matching type, NONE stands in, so each window still produces searches per
            // direction and status. If directions or statuses decompose to nothing, the loops add
            // nothing and the result is empty.
            if (transactions.IsNullOrEmpty())
            {
                transactions = new List<TransactionTypeEnum> { TransactionTypeEnum.NONE };
            }
            // The windows are snapshotted before the list is cleared, because the same list is
            // refilled. Without the copy the loops would iterate an empty list.
            var searchSettingsListBackup = searchSettingsList.ToList();
            searchSettingsList.Clear();
            foreach (var searchSettingsOne in searchSettingsListBackup)
            {
                foreach (var tran in transactions)
                {
                    foreach (var di in directions)
                    {
                        foreach (var dl in downloadStatuses)
                        {
                            // Each new search copies the window's dates, record counts, licenses
                            // and file name filter, but takes a single flag for type, direction
                            // and status. The licenses are stored comma-joined and are split back
                            // into lists for WithLicenses. The count is windows × types ×
                            // directions × statuses, for example 2 × 2 × 1 × 2 = 8.
                            searchSettingsList.Add(
                                new SearchingSettings(di, dl)
                                    .AddDateCondition(searchSettingsOne.TransactionFromDate, searchSettingsOne.TransactionToDate)
                                    .AddRecordCountCondition(searchSettingsOne.MinRecordCount, searchSettingsOne.MaxRecordCount)
                                    .WithLicenses(searchSettingsOne.CallerLicenses?.Split(','), searchSettingsOne.ePartner?.Split(','))
                                        .WithTransactionId(tran)
                                        .SetFileNameFilter(searchSettingsOne.TransactionFileName)
                            );
                        }
                    }
                }
            }
            return searchSettingsList;
        }

        /// <summary>
        /// Keeps every enum member that shares at least one bit with TransactionID, so composite
        /// members overlapping it also match. A member whose value is zero never matches. Distinct
        /// drops repeated values that GetValues returns for aliased members.
        /// </summary>
        internal static IList<TransactionTypeEnum> GetTransactionTypes(this SearchingSettings settings)
        {
            return Enum.GetValues(typeof(TransactionTypeEnum)).Cast<TransactionTypeEnum>().Distinct()
              .Where(x => (x & settings.TransactionID) != 0)
              .ToList();
        }

        /// <summary>
        /// Same bit-overlap test against TransactionStatus, without Distinct.
        /// </summary>
        internal static IList<DownloadStatusEnum> GetDownloadStatuses(this SearchingSettings settings)
        {
            return Enum.GetValues(typeof(DownloadStatusEnum)).Cast<DownloadStatusEnum>()
                 .Where(x => (x & settings.TransactionStatus) != 0)
                 .ToList();
        }

        /// <summary>
        /// Same bit-overlap test against Direction.
        /// </summary>
        internal static IList<SendingDirectionEnum> GetSendingDirections(this SearchingSettings settings)
        {
            return Enum.GetValues(typeof(SendingDirectionEnum)).Cast<SendingDirectionEnum>()
                .Where(x => (x & settings.Direction) != 0)
                .ToList();
        }
    }
}
