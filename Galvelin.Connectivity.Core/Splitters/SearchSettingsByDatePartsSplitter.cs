/*
 * Breaks a search's transaction date window into consecutive sub-windows of one day, one hour or
 * one minute, choosing the unit from the window's length. Split returns (false, null) when either
 * date is missing or the window is 60 seconds or shorter. Longer windows are split by days if over
 * a day, by hours if over an hour, and by minutes otherwise. SplitByRange does the stepping for
 * all three units, using one delegate to measure the remaining span in units and another to
 * advance a date. Each piece is a copy of the original settings with its own date condition.
 */
using System;
using System.Collections.Generic;
using Galvelin.Common.Templates;
using Galvelin.Connectivity.Core.Entities;

namespace Galvelin.Connectivity.Core.Splitters
{
    public class SearchSettingsByDatePartsSplitter : ISearchSettingsSplitter
    {
        private Tuple<bool, IList<SearchingSettings>> SplitByRange(SearchingSettings settings, Func<DateTime, DateTime, double> getRange, Func<DateTime, int, DateTime> add)
        {
            var dateFrom = settings.TransactionFromDate.Value;
            var dateTo = settings.TransactionToDate.Value;

            // Remaining span in the chosen unit, as a fractional number, for example 2.5 days.
            var minutes = getRange(dateTo, dateFrom);

            // if less than one unit We consider it as one unit
            // and cannot be so small to be splitted
            if (minutes <= 1)
            {
                // Split only reaches this method with more than one unit, so this guard applies
                // only when the method is called some other way.
                return new Tuple<bool, IList<SearchingSettings>>(false, null);
            }


            var result = new List<SearchingSettings>();

            // Keeps cutting full one-unit pieces while at least one whole unit remains from
            // dateFrom.
            while (minutes >= 1)
            {
                // Each full piece ends 1 ms before the next one starts, so adjacent pieces do not
                // overlap.
                result.Add(settings.Copy().AddDateCondition(dateFrom, add(dateFrom, 1).AddMilliseconds(-1)));

                dateFrom = add(dateFrom, 1);

                minutes = getRange(dateTo, dateFrom);

                // add the rest
                if (minutes < 1)
                {
                    // The leftover becomes the last piece and ends exactly at dateTo. For 2.5
                    // days, the pieces are [d0, d0+1d-1ms], [d0+1d, d0+2d-1ms] and [d0+2d,
                    // dateTo].
                    result.Add(settings.Copy().AddDateCondition(dateFrom, dateTo));
                }
            }


            return new Tuple<bool, IList<SearchingSettings>>(true, result);
        }


        private Tuple<bool, IList<SearchingSettings>> SplitByDays(SearchingSettings settings)
        {
            return SplitByRange(settings, (dateTo, dateFrom) => (dateTo - dateFrom).TotalDays, (dt, count) => dt.AddDays(count));
        }


        private Tuple<bool, IList<SearchingSettings>> SplitByHours(SearchingSettings settings)
        {
            return SplitByRange(settings, (dateTo, dateFrom) => (dateTo - dateFrom).TotalHours, (dt, count) => dt.AddHours(count));
        }


        private Tuple<bool, IList<SearchingSettings>> SplitByMinutes(SearchingSettings settings)
        {
            return SplitByRange(settings, (dateTo, dateFrom) => (dateTo - dateFrom).TotalMinutes, (dt, count) => dt.AddMinutes(count));
        }


        public Tuple<bool, IList<SearchingSettings>> Split(SearchingSettings requestSettings)
        {
            // if dates aren't defined
            if (!requestSettings.TransactionFromDate.HasValue || !requestSettings.TransactionToDate.HasValue)
            {
                return new Tuple<bool, IList<SearchingSettings>>(false, null);
            }


            var dateTo = requestSettings.TransactionToDate.Value;
            var dateFrom = requestSettings.TransactionFromDate.Value;
            var timeSpan = dateTo.Subtract(dateFrom);

            // Windows of a minute or less are not split.
            if (timeSpan.TotalSeconds <= 60)
            {
                return new Tuple<bool, IList<SearchingSettings>>(false, null);
            }

            // For example, 36 hours splits by days, 90 minutes by hours, and 30 minutes by
            // minutes.
            if (timeSpan.TotalDays > 1)
            {
                return SplitByDays(requestSettings);
            }

            if (timeSpan.TotalHours > 1)
            {
                return SplitByHours(requestSettings);
            }

            return SplitByMinutes(requestSettings);
        }
    }
}
