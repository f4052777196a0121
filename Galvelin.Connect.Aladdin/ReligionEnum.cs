/*
 * Maps religion codes to enum values whose Description holds the code and its label, with -1
 * reserved for no value.
 */
using System.ComponentModel;

namespace Galvelin.Connect.Aladdin
{
    /// <summary>
    /// Values equal the Description codes 0 to 9, 98 and 99. None is -1, so default(ReligionEnum)
    /// is Other (0).
    /// </summary>
    public enum ReligionEnum
    {
        
        /// <summary>
        /// -1 keeps the unset value apart from 0, which is a real code here; None and its aliases
        /// carry no Description.
        /// </summary>
        None = -1,
        NotKnown = None,
        NotSet = None,
        [Description("0 = Others")]
        Other = 0,
        [Description("1 = Muslim")]
        Muslim = 1,
        [Description("2 = Christian")]
        Christian = 2,
        [Description("3 = Judaism")]
        Judaism = 3,
        [Description("4 = Buddhism")]
        Buddhism = 4,
        [Description("5 = Zoroastrian")]
        Zoroastrian = 5,
        [Description("6 = Undefined")]
        Undefined = 6,
        [Description("7 = Hinduism")]
        Hinduism = 7,
        [Description("8 = Sikh")]
        Sikh = 8,
        /// <summary>
        /// The member name Atheist differs from its label "Without"; the Description carries code
        /// 9.
        /// </summary>
        [Description("9 = Without")]
        Atheist = 9,
        [Description("98 = Not Available")]
        NotAvailable = 98,
        [Description("99 = Not Mentioned")]
        NotMentioned = 99,
    }
}
