using Galvelin.Connect;

namespace Galvelin.Connectivity.Core.Entities
{
    /// <summary>
    /// Profile Update Request Data
    /// </summary>
    public class PersonalProfileData: BasePersonalProfileData
	{
        /// <summary>
        /// Original Raw Data.
        /// </summary>
        public DohRootObject OriginalRootObject { get; set; }
        /// <summary>
        /// Modified Raw Data.
        /// </summary>
        public DohRootObject ModifiedRootObject { get; set; }
        /// <summary>
        /// Response.
        /// </summary>
        public PersonalProfileResponse PersonalProfileResponse { get; set; }
    }
}
