/*
 * BaseCode entry that adds an observation activity and an observation group, both enum-valued.
 */
namespace Falcon
{
    public class ObservationCode : BaseCode
    {
        public ObservationActivityEnum Activity { get; set; }

        public ObservationGroupEnum Group { get; set; }
    }
}
