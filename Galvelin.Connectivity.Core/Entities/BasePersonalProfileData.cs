/*
 * Common outcome fields for profile data types: success flag, error messages starting empty,
 * change flag.
 */
using System.Collections.Generic;

namespace Galvelin.Connectivity.Core.Entities
{
    public class BasePersonalProfileData
    {
        public bool IsSuccess { get; set; }
        public List<string> ErrorMessages { get; set; } = new List<string>();
        public bool IsAnyChangeFound { get; set; }
    }
}
