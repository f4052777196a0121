/*
 * Sorts the profile data items of one batch into a successful list and a failed list, both
 * starting empty, on top of the shared outcome fields.
 */
using System.Collections.Generic;

namespace Galvelin.Connectivity.Core.Entities
{
    public class PersonalProfileDataBatch : BasePersonalProfileData
    {
        /// <summary>
        /// Successful Data.
        /// </summary>
        public List<PersonalProfileData> PersonalProfileDataList { get; set; } = new List<PersonalProfileData>();
        /// <summary>
        /// Failed Data.
        /// </summary>
        public List<PersonalProfileData> FailedPersonalProfileDataList { get; set; } = new List<PersonalProfileData>();
    }
}
