/*
 * Extends Member with residency and clinical fields, and gives a typed view of the inherited
 * Contracts list as DohContract. AddContract links each contract back through its Parent, appends
 * it and returns the new count.
 */
using System.Collections.Generic;
using Galvelin.Common.Extensions;
using Galvelin.Common.Primitives;
using Galvelin.Connect.Dto;

namespace Galvelin.Connect
{
    public class DohMember : Member
    {
        public new DohRootObject Parent
        {
            get { return (DohRootObject)base.Parent; }
            set { base.Parent = value; }
        }
        /// <summary>
        /// A plain nullable bool rather than a Sourceable, so no source text is kept for it; it
        /// stays null until set.
        /// </summary>
        public bool? IsResident { get; set; }
        public Sourceable<string, int?> AmenorrhoeaWeeks { get; set; }
        public Sourceable<string, BreastfeedingStatusEnum> BreastfeedingStatus { get; set; }
        public Sourceable<string, decimal?> CreatinineClearance { get; set; }
        public new IList<DohContract> Contracts
        {
            get { return base.Contracts.CastList<Contract, DohContract>(); }
            set { base.Contracts = value.CastList<DohContract, Contract>(); }
        }

        public DohMember()
            : base()
        {
            // Replaces the base Contracts list through the typed setter, so it starts empty.
            this.Contracts = new List<DohContract>();
        }

        /// <summary>
        /// Contracts added here get this DohMember as Parent, which is what the DohContract Parent
        /// getter casts back to.
        /// </summary>
        public int AddContract(DohContract contract)
        {
            contract.ThrowIfNull("contract", "Contract must be specified.");

            if (this.Contracts == null)
            {
                this.Contracts = new List<DohContract>();
            }

            contract.Parent = this;
            this.Contracts.Add(contract);

            return this.Contracts.Count;
        }
    }
}
