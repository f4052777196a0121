/*
 * Extends the base member with OBTATIA establishments and typed contracts, and belongs to an
 * ObtatiaRootObject. AddEstablishment and AddContract each set the child's Parent to this member,
 * create the list when it is null, and return the new count.
 */
using System.Collections.Generic;
using Galvelin.Common.Entities;
using Galvelin.Common.Extensions;
using Galvelin.Common.Primitives;

namespace Galvelin.Connect.Obtatia
{
    /// <summary>
    /// Member for a OBTATIA root object. It holds establishments and contracts, and both are linked
    /// back to the member when added.
    /// </summary>
    public class ObtatiaMember : Member
    {
        /// <summary>
        /// Message passed to ThrowIfNull when AddEstablishment receives no establishment.
        /// </summary>
        private const string ERROR_MESSAGE_ESTABLISHMENT_UNSPECIFIED = "Etablishment must be specified.";

        public new ObtatiaRootObject Parent
        {
            get { return (ObtatiaRootObject)base.Parent; }
            set { base.Parent = value; }
        }
        /// <summary>
        /// The constructor does not create this list, so it stays null until AddEstablishment or an
        /// assignment; HasEstablishment checks for that.
        /// </summary>
        public IList<ObtatiaEstablishment> Establishments { get; set; }
        /// <summary>
        /// Contracts live in the base Contract list and are converted through CastList in both
        /// directions.
        /// </summary>
        public new IList<ObtatiaContract> Contracts
        {
            get { return base.Contracts.CastList<Contract, ObtatiaContract>(); }
            set { base.Contracts = value.CastList<ObtatiaContract, Contract>(); }
        }

        public ObtatiaMember()
            : base()
        {
            this.Contracts = new List<ObtatiaContract>();
        }

        public int AddEstablishment(ObtatiaEstablishment establishment)
        {
            establishment.ThrowIfNull("establishment", ERROR_MESSAGE_ESTABLISHMENT_UNSPECIFIED);

            if (this.Establishments == null)
            {
                this.Establishments = new List<ObtatiaEstablishment>();
            }

            establishment.Parent = this;
            this.Establishments.Add(establishment);

            return this.Establishments.Count;
        }

        /// <summary>
        /// Replaces the list with a new empty one instead of clearing it, so a list reference taken
        /// earlier keeps its items.
        /// </summary>
        public void DeleteAllEstablishments()
        {
            this.Establishments = new List<ObtatiaEstablishment>();
        }

        public bool HasEstablishment()
        {
            return this.Establishments != null && this.Establishments.Count > 0;
        }

        public int AddContract(ObtatiaContract contract)
        {
            contract.ThrowIfNull("contract", "Contract must be specified.");

            if (this.Contracts == null)
            {
                this.Contracts = new List<ObtatiaContract>();
            }

            contract.Parent = this;
            this.Contracts.Add(contract);

            return this.Contracts.Count;
        }
    }
}
