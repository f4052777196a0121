/*
 * Initial or subsequent service event codes, 1 and 2; zero is shared by None, NotKnown and NotSet.
 */
using System.ComponentModel;

namespace Galvelin.Connect.Aladdin
{
    public enum ServiceEventTypeEnum
    {
        None = 0,
        NotKnown = None,
        NotSet = None,
        [Description("1 = Initial client service event")]
        InitialClientServiceEvent = 1,
        [Description("2 = Subsequent client service event")]
        SubsequentClientServiceEvent = 2,
    }
}
