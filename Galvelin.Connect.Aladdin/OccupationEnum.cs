/*
 * Occupation codes whose integer values equal the reported codes and whose Descriptions pair code
 * and label; zero, shared by None, NotKnown and NotSet, is no occupation code.
 */
using System.ComponentModel;

namespace Galvelin.Connect.Aladdin
{
    public enum OccupationEnum
    {
        None = 0,
        NotKnown = None,
        NotSet = None,
        [Description("1 = Administration")]
        Administration = 1,
        [Description("2 = Agriculture")]
        Agriculture = 2,
        [Description("3 = Business")]
        Business = 3,
        [Description("4 = Education")]
        Education = 4,
        [Description("5 = Housewife")]
        Housewife = 5,
        [Description("6 = Marine")]
        Marine = 6,
        [Description("7 = Medical Field")]
        MedicalField = 7,
        /// <summary>
        /// No member has value 8, so the values jump from MedicalField at 7 to Military at 9.
        /// </summary>
        [Description("9 = Military")]
        Military = 9,
        [Description("10 = Skilled Worker")]
        SkilledWorker = 10,
        [Description("11 = Student")]
        Student = 11,
        [Description("12 = Oil Industries")]
        OilIndustries = 12,
        [Description("13 = Unemployed")]
        Unemployed = 13,
        /// <summary>
        /// Others and Unknown take 88 and 99, leaving 14 to 87 unassigned.
        /// </summary>
        [Description("88 = Others")]
        Others = 88,
        [Description("99 = Unknown")]
        Unknown = 99,
    }
}
