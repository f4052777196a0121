/*
 * Adds a diagnosis type and a list of DxInfo indicators to Diagnosis, with Parent retyped to
 * DohRootObject. AddDxInfoIndicator sets each indicator's Parent to this diagnosis and then
 * appends it.
 */
using System.Collections.Generic;
using Galvelin.Common.Extensions;
using Galvelin.Common.Primitives;

namespace Galvelin.Connect
{
    public class DohDiagnosis : Diagnosis
    {
        public new DohRootObject Parent
        {
            get { return (DohRootObject)base.Parent; }
            set { base.Parent = value; }
        }
        public Sourceable<string, DohDiagnosisTypeEnum> Type { get; set; }
        public IList<DohDxInfo> DxInfoIndicators { get; private set; }

        public DohDiagnosis()
            : base()
        {
            this.DxInfoIndicators = new List<DohDxInfo>();
        }

        public int AddDxInfoIndicator(DohDxInfo dxInfoIndicator)
        {
            dxInfoIndicator.ThrowIfNull("dxInfoIndicator", "DxInfo indicator must be specified.");

            if (this.DxInfoIndicators == null)
            {
                this.DxInfoIndicators = new List<DohDxInfo>();
            }

            dxInfoIndicator.Parent = this;
            this.DxInfoIndicators.Add(dxInfoIndicator);

            // Returns the new count, so the first indicator added returns 1.
            return this.DxInfoIndicators.Count;
        }

        public bool HasDxInfoIndicator()
        {
            // Returns false for both an empty list and a null one.
            return this.DxInfoIndicators?.Count > 0;
        }
    }
}
