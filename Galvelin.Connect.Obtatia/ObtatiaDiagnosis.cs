/*
 * Extends the base diagnosis with a type and a list of ObtatiaDxInfo indicators, and belongs to an
 * ObtatiaRootObject. Indicators are linked back through AddDxInfoIndicator, and
 * DeleteAllDxInfoIndicators swaps in an empty list.
 */
using System.Collections.Generic;
using Galvelin.Common.Primitives;
using Galvelin.Common.Extensions;
using Galvelin.Connect.Obtatia.Entities;

namespace Galvelin.Connect.Obtatia
{
    public class ObtatiaDiagnosis : Diagnosis
    {
        public new ObtatiaRootObject Parent
        {
            get { return (ObtatiaRootObject)base.Parent; }
            set { base.Parent = value; }
        }
        public Sourceable<string, ObtatiaDiagnosisTypeEnum> Type { get; set; }
        /// <summary>
        /// The private setter leaves list replacement to this class, so callers add through
        /// AddDxInfoIndicator and Parent gets set.
        /// </summary>
        public IList<ObtatiaDxInfo> DxInfoIndicators { get; private set; }

        public ObtatiaDiagnosis()
            : base()
        {
            this.DxInfoIndicators = new List<ObtatiaDxInfo>();
        }

        /// <summary>
        /// Returns the indicator count after the add, e.g. 3 when two were already present.
        /// </summary>
        public int AddDxInfoIndicator(ObtatiaDxInfo dxInfoIndicator)
        {
            dxInfoIndicator.ThrowIfNull("dxInfoIndicator", "DxInfo indicator must be specified.");

            if (this.DxInfoIndicators == null)
            {
                this.DxInfoIndicators = new List<ObtatiaDxInfo>();
            }

            dxInfoIndicator.Parent = this;
            this.DxInfoIndicators.Add(dxInfoIndicator);

            return this.DxInfoIndicators.Count;
        }

        public void DeleteAllDxInfoIndicators()
        {
            this.DxInfoIndicators = new List<ObtatiaDxInfo>();
        }

        public bool HasDxInfoIndicator()
        {
            // A null list gives a null count, and null > 0 is false, so this returns false rather
            // than throwing.
            return this.DxInfoIndicators?.Count > 0;
        }
    }
}
