using Galvelin.Common.Primitives;

namespace Galvelin.Connect.Aladdin
{
    /// <summary>
    /// Activity specialised for KSA encounters. Parent is retyped to KsaRootObject with new, so
    /// code holding an Activity reference still sees the base Parent.
    /// </summary>
    public class KsaActivity : Activity
    {
        #region Class Properties
        public new KsaRootObject Parent
        {
            get
            {
                // Throws InvalidCastException if the base parent is another RootObject subtype; a
                // null parent reads back as null.
                return (KsaRootObject) base.Parent;
            }

            set
            {
                // Stored through the base so both views share one parent.
                base.Parent = value;
            }
        }

        /// <summary>
        /// 1 = ACHI
        /// 2 = Trade Drug
        /// 3 = AR-DRG
        /// 4 = Laboratory Test
        /// </summary>
        public Sourceable<string, ActivityTypeEnum> Type { get; set; }

        /// <summary>
        /// If Activity_Type is ACHI, should be defaulted correctly, otherwise use 1 in all cases.
        /// </summary>
        public Sourceable<string, int?> Quantity { get; set; }

        /// <summary>
        /// Validation: 
        /// 1) Must exist in User Metadata. 
        /// 2) Must have cliniclal source (consultant). 
        /// 3) Should generally not be missing except in the case of imported clinical coded activities at a hospital by a Hospital Information Management Unit (HIMU) coder. 
        /// 4) Should not be present for activities imported from Clinical Documentation (e.g. Insights) 
        /// 5) If the activity type is ACHI, ordering clinician code is optional. 
        /// 6) If the activity type is a coded clinical observation, ordering clinician code is optional. 
        /// If present it must be valid in the User Metadata. 
        /// If missing, must have a default value associated with the user.
        /// </summary>
        public Sourceable<string, string> OrderingClinicianCode { get; set; }
        #endregion // Class Properties
    }
}
