/*
 * Member registration transaction that adds intermediary, payer and TPA identifiers; the
 * constructor fixes the type to MemberRegistration.
 */
using Galvelin.Common.Primitives;

namespace Galvelin.Connect.Obtatia.Transactions
{
    public class MemberRegisterTransaction : ObtatiaPostOfficeTransaction
    {
        public Sourceable<string, string> IntermediaryId { get; set; }
        public Sourceable<string, string> PayerId { get; set; }
        public Sourceable<string, string> TpaId { get; set; }

        public MemberRegisterTransaction()
            : base(TransactionTypeEnum.MemberRegistration) { }
    }
}
