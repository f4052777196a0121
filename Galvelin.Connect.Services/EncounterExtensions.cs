/*
 * Extension methods on DohEncounter: length of stay in calendar days, and inpatient or outpatient
 * classification taken from the encounter type.
 */
using Galvelin.Common.Extensions;

namespace Galvelin.Connect.Services
{
    public static class EncounterExtensions
    {
        #region Public Memebers
        /// <summary>
        /// Counts calendar days inclusively and compares dates only. Start and end on the same day
        /// give 1; an end one day after the start gives 2. A missing start or end, or an end before
        /// the start, gives 0.
        /// </summary>
        public static int CalculateLoS(this DohEncounter encounter)
        {
            if (!encounter.Start.Value.HasValue || !encounter.End.Value.HasValue)
            {
                return 0;
            }
            if (encounter.End.Value.Value.Date < encounter.Start.Value.Value.Date)
            {
                return 0;
            }
            return (encounter.End.Value.Value.Date - encounter.Start.Value.Value.Date).Days + 1;
        }

        public static bool IsInpatient(this DohEncounter encounter)
        {
            if (encounter != null)
            {
                return encounter.Type.Value.IsInpatient();
            }
            return false;
        }

        public static bool IsOutpatient(this DohEncounter encounter)
        {
            // A null encounter is neither inpatient nor outpatient, so both methods return false
            // for it.
            return encounter != null && !encounter.IsInpatient();
        }
        #endregion
    }
}
