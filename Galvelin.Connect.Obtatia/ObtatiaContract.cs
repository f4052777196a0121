/*
 * Extends the base contract with OBTATIA product, fee, premium, copay and policy fields, all held
 * as Sourceable values. The contract belongs to an ObtatiaMember, which sets Parent when the
 * contract is passed to AddContract.
 */
using System;
using Galvelin.Common.Primitives;

namespace Galvelin.Connect.Obtatia
{
    /// <summary>
    /// Contract owned by a ObtatiaMember. Its Parent is the member, not the root object.
    /// </summary>
    public class ObtatiaContract: Contract
    {
        /// <summary>
        /// The cast throws if the base parent is not a ObtatiaMember.
        /// </summary>
        public new ObtatiaMember Parent
        {
            // Reads through the base Contract parent, and the setter stores the member on base, so
            // the base and typed views share one value.
            get { return (ObtatiaMember)base.Parent; }
            set { base.Parent = value; }
        }
        public Sourceable<string, ContractProductOriginEnum> ProductOrigin { get; set; }
        public Sourceable<string, decimal?> IntermediaryFee { get; set; }
        public Sourceable<string, string> PolicySequence { get; set; }
        public Sourceable<string, TpaFeeTypeEnum> TpaFeeType { get; set; }
        public Sourceable<string, decimal?> TpaFee { get; set; }
        public Sourceable<string, decimal?> NetPremium { get; set; }
        /// <summary>
        /// Copay fields are typed as strings, unlike the decimal fee and premium fields above.
        /// </summary>
        public Sourceable<string, string> IpCopay { get; set; }
        public Sourceable<string, string> OpCopay { get; set; }
        public Sourceable<string, string> OpConsultationCopay { get; set; }
        public Sourceable<string, string> PharmacyCopay { get; set; }
        public Sourceable<string, string> DentalCopay { get; set; }
        public Sourceable<string, string> OpticalCopay { get; set; }
        public Sourceable<string, string> MaternityCopay { get; set; }
        public Sourceable<string, string> ProductCode { get; set; }
        public Sourceable<string, string> ProductId { get; set; }
        public Sourceable<string, string> PolicyId { get; set; }
        public Sourceable<string, TopUpPolicyEnum> TopUpPolicy { get; set; }
        /// <summary>
        /// Enrollment and deletion dates are nullable, so an unset date stays distinct from any
        /// real date.
        /// </summary>
        public Sourceable<string, DateTime?> EnrollmentDate { get; set; }
        public Sourceable<string, DateTime?> DeletionDate { get; set; }
        public Sourceable<string, decimal?> ActualPremium { get; set; }
    }
}
