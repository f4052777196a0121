/*
 * An Observation under a DohActivity, with a DOH observation type. IsInitialized tells a filled
 * observation from an empty one.
 */
using Galvelin.Common.Primitives;

namespace Galvelin.Connect
{
    public class DohObservation : Observation
    {
        public new DohActivity Parent
        {
            get { return (DohActivity)base.Parent; }
            set { base.Parent = value; }
        }
        public Sourceable<string, DohObservationTypeEnum> Type { get; set; }

        /// <summary>
        /// False only when Type is Unspecified and Code, Value and ValueType are all blank.
        /// </summary>
        public bool IsInitialized()
        {
            // Returns false only when all four fields are empty, for example Type Unspecified,
            // Code null, Value empty and ValueType only spaces; any single filled field, such as
            // Type Text with blank text, counts as initialized.
            if (this.Type.Value == DohObservationTypeEnum.Unspecified)
            {
                if (string.IsNullOrWhiteSpace(this.Code.Value))
                {
                    if (string.IsNullOrWhiteSpace(this.Value.Value))
                    {
                        if (string.IsNullOrWhiteSpace(this.ValueType.Value))
                        {
                            return false;
                        }
                    }
                }
            }

            return true;
        }
    }
}
