/*
 * Adds collected premium and VAT fields to a Contract, and retypes Parent as DohMember by casting
 * the base value.
 */
using Galvelin.Common.Primitives;

namespace Galvelin.Connect
{
    public class DohContract : Contract
    {
        public new DohMember Parent
        {
            get { return (DohMember)base.Parent; }
            set { base.Parent = value; }
        }
        public Sourceable<string, decimal?> CollectedPremium { get; set; }
        public Sourceable<string, decimal?> Vat { get; set; }
        public Sourceable<string, decimal?> VatPercent { get; set; }
    }
}
