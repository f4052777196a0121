/*
 * Maps the care type codes 1 to 6 to enum values whose Description holds the code and label as one
 * string.
 */
using System.ComponentModel;

namespace Galvelin.Connect.Aladdin
{
    /// <summary>
    /// Values match the codes 1 to 6 in the Descriptions; default(CareTypeEnum) is None (0).
    /// </summary>
    public enum CareTypeEnum
    {
        /// <summary>
        /// NotKnown and NotSet share 0 with None and have no Description, so all three are the same
        /// value.
        /// </summary>
        None = 0,
        NotKnown = None,
        NotSet = None,
        [Description("1 = Acute Care")]
        AcuteCare = 1,
        [Description("2 = Rehabilitation")]
        Rehabilitation = 2,
        [Description("3 = General Maintenance")]
        GeneralMaintenance = 3,
        [Description("4 = Complex Maintenance")]
        ComplexMaintenance = 4,
        [Description("5 = Border")]
        Border = 5,
        [Description("6 = Palliative")]
        Palliative = 6,
    }
}
