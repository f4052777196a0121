/*
 * Codes 1 to 4 classifying a patient as local, worker, Hajj pilgrim or Umrah performer, each
 * Description holding code and label; zero is shared by None, NotKnown and NotSet.
 */
using System.ComponentModel;

namespace Galvelin.Connect.Aladdin
{
    public enum PilgrimTypeEnum
    {
        None = 0,
        NotKnown = None,
        NotSet = None,
        [Description("1 = Non-Pilgrim Local Living In The Area")]
        NonPilgrimLocal = 1,
        [Description("2 = Non-Pilgrim Worker Serving In The Area")]
        NonPilgrimWorker = 2,
        [Description("3 = Pilgrim Who Is Performing Hajj Duties")]
        Pilgrim = 3,
        [Description("4 = Person Who Is Performing Umrah Duties")]
        PersonUmrah = 4,
    }
}
