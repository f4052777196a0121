/*
 * One entry of ClinicianLicense.StatusChangeDates: an optional date from which IsActive holds,
 * plus a facility license.
 */
using System;

namespace Falcon
{
    public class StatusChangeInfo
    {
        public DateTime? EffectiveDate { get; set; }

        public string FacilityLicense { get; set; }

        public bool IsActive { get; set; }
    }
}
