/*
 * Splits a search's transaction date window into two pieces at its midpoint. It returns (false,
 * null) when either date is missing or the window is 60 seconds or shorter, and otherwise returns
 * two copies of the settings with adjacent date conditions.
 */
using System;
using System.Collections.Generic;
using Galvelin.Common.Templates;
using Galvelin.Connectivity.Core.Entities;

namespace Galvelin.Connectivity.Core.Splitters
{
    public class SearchSettingsHalveSplitter : ISearchSettingsSplitter
    {
        public Tuple<bool, IList<SearchingSettings>> Split(SearchingSettings requestSettings)
        {
            if (!requestSettings.TransactionFromDate.HasValue || !requestSettings.TransactionToDate.HasValue)
            {
                return new Tuple<bool, IList<SearchingSettings>>(false, null);
            }

            var dateFrom = requestSettings.TransactionFromDate.Value;
            var dateTo = requestSettings.TransactionToDate.Value;
            var timeSpan = dateTo.Subtract(dateFrom);

            if (timeSpan.TotalSeconds <= 60)
            {
                return new Tuple<bool, IList<SearchingSettings>>(false, null);
            }

            // The offset may be fractional: an 11-minute window puts the middle at 5.5 minutes.
            // Spans under 2 minutes get an offset of 0.
            var minutesResult = timeSpan.TotalMinutes < 2 ? 0 : timeSpan.TotalMinutes / 2;
            var dateMiddle = dateFrom.AddMinutes(minutesResult);

            if(dateMiddle == dateFrom)
            {
                // A zero offset would make the first piece empty, so the split is moved to one
                // minute after the start. For 90 seconds, the pieces are [from, from+60s-1ms] and
                // [from+60s, to].
                dateMiddle = dateFrom.AddSeconds(60);
            }

            var settingsList = new List<SearchingSettings>
            {
                requestSettings.Copy().AddDateCondition(dateFrom, dateMiddle.AddMilliseconds(-1)),
                requestSettings.Copy().AddDateCondition(dateMiddle, dateTo)
            };

            return new Tuple<bool, IList<SearchingSettings>>(true, settingsList);
        }
    }
}
