/*
 * BaseCode entry that adds a facility type; it has none of DefaultCode's price or date fields.
 */
namespace Falcon
{
    public class FacilityCode : BaseCode
    {
        public FacilityTypeEnum FacilityType
        {
            get;
            set;
        }
    }
}
