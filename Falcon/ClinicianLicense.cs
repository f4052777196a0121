using System;
using System.Collections.Generic;
using Galvelin.Common.Templates;

namespace Falcon
{
    public class ClinicianLicense : BaseCode
    {
        public string FacilityLicense { get; set; }
        
        public ClinicianTypeEnum ClinicianType { get; set; }
        
        /// <summary>
        /// List of status change dates and statuses. Each record represents from that date the status of the 
        /// clinician changes until next change. The first record indicates when the status changes from default
        /// to anything else. If the clinician was always active/inactive, then there will be no dates. If the first
        /// record is of inactive status, then the person is active by default.
        /// </summary>
        public IList<StatusChangeInfo> StatusChangeDates { get; set; }

        /// <summary>
        /// StatusChangeDates must be sorted by ascending date, since each entry is compared only
        /// with the next one.
        /// </summary>
        public bool IsActive(DateTime activityStart)
        {
            // No recorded changes is treated as active.
            if (StatusChangeDates.IsNullOrEmpty())
            {
                return true;
            }

            for (int i = 0; i < StatusChangeDates.Count; i++)
            {
                StatusChangeInfo currentStatusChange = StatusChangeDates[i];
                StatusChangeInfo nextStatusChange = StatusChangeDates.Count > i + 1 ? StatusChangeDates[i + 1] : null;

                if (nextStatusChange != null)
                {
                    // The window is half-open: current date inclusive, next date exclusive. A null
                    // date on either side skips the window.
                    if (currentStatusChange.EffectiveDate.HasValue && currentStatusChange.EffectiveDate.Value <= activityStart && nextStatusChange.EffectiveDate.HasValue && nextStatusChange.EffectiveDate.Value > activityStart)
                    {
                        // Equal statuses on both sides keep the current status.
                        if (currentStatusChange.IsActive && !nextStatusChange.IsActive)
                        {
                            return true;
                        }

                        if (!currentStatusChange.IsActive && nextStatusChange.IsActive)
                        {
                            return false;
                        }

                        return currentStatusChange.IsActive;
                    }
                }
                else if (currentStatusChange.EffectiveDate.HasValue && currentStatusChange.EffectiveDate.Value <= activityStart)
                {
                    return currentStatusChange.IsActive;
                }
                else
                {
                    return !currentStatusChange.IsActive;
                }
            }

            return false;
        }
    }
}
