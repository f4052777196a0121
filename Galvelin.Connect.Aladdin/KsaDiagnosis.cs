using Galvelin.Common.Primitives;

namespace Galvelin.Connect.Aladdin
{
    /// <summary>
    /// Diagnosis specialised for KSA encounters. The retyped Parent hides the base one only for
    /// KsaDiagnosis-typed references.
    /// </summary>
    public class KsaDiagnosis : Diagnosis
    {
        #region Class Properties
        public new KsaRootObject Parent
        {
            get
            {
                // Throws InvalidCastException if the base parent is not a KsaRootObject; null
                // passes through as null.
                return (KsaRootObject) base.Parent;
            }

            set
            {
                base.Parent = value;
            }
        }

        /// <summary>
        /// 1 = Principal
        /// 2 = Secondary
        /// 3 = Morphology
        /// 4 = Cause of Death
        /// </summary>
        public Sourceable<string, DiagnosisTypeEnum> Type { get; set; }

        /// <summary>
        /// Defaults to 9 for morphology, cause of death in KSA (otherwise, for other types to the SE)
        /// Constraint: Can be blank if no condition is routed for the episode of patient care.
        /// 1 = Condition With Onset During The Episode Of Admitted Patient Care
        /// 2 = Condition NOT Noted As Arising During The Episode Of Admitted Patient Care
        /// 9 = Not reported
        /// </summary>
        public Sourceable<string, ConditionOnsetFlagEnum> ConditionOnsetFlag { get; set; }
        #endregion // Class Properties
    }
}
