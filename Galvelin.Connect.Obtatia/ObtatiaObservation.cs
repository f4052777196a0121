/*
 * Extends the base observation with a type, belongs to an ObtatiaActivity, and reports through
 * IsInitialized whether any of its fields carry data.
 */
using Galvelin.Common.Primitives;

namespace Galvelin.Connect.Obtatia
{
    public class ObtatiaObservation : Observation
    {
        public new ObtatiaActivity Parent
        {
            get { return (ObtatiaActivity)base.Parent; }
            set { base.Parent = value; }
        }
        public Sourceable<string, ObtatiaObservationTypeEnum> Type { get; set; }

        /// <summary>
        /// Returns false only when Type is NotSpecified and Code, Value and ValueType are all null
        /// or whitespace. For example, a NotSpecified type with Value "5" returns true.
        /// </summary>
        public bool IsInitialized()
        {
            if (this.Type.Value == ObtatiaObservationTypeEnum.NotSpecified)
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
