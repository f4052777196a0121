/*
 * IsPerdiemActivity returns true only when an activity's type is Service and its code appears in a
 * fixed, read-only list of code strings. No other state is involved.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Galvelin.Common.Extensions;

namespace Galvelin.Connect.Services
{
    public static class ActivityExtensions
    {
        #region Private Members
        /// <summary>
        /// Codes are compared with exact, case-sensitive string equality through List.Contains, so
        /// "4-01" matches but "04-01" or "4-1" does not.
        /// </summary>
        private static readonly IList<string> _perdiemCodes = new List<string>
        {
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "19",
            "14-01",
            "14-02",
            "14-03",
            "17-07",
            "17-07-01",
            "17-07-02",
            "17-07-03",
            "17-11",
            "17-11-1",
            "17-11-2",
            "17-12",
            "17-12-01",
            "17-12-02",
            "17-13",
            "17-14",
            "17-15",
            "17-16",
            "18",
            "18-01",
            "18-02",
            "19-01",
            "19-02",
            "24",
            "25-01",
            "25-02",
            "26",
            "4-01",
            "4-02",
            "4-03",
        };
        #endregion

        #region Public Functions
        public static bool IsPerdiemActivity(this DohActivity activity)
        {
            activity.ThrowIfNull("activity");
            // Both conditions must hold, so a listed code on any type other than Service gives
            // false.
            return activity.Type == ActivityTypeEnum.Service && _perdiemCodes.Contains(activity.Code);
        }
        #endregion
    }
}
