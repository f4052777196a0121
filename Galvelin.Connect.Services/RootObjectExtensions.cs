/*
 * Builds an identifier for a DohRootObject by joining one id with the member id.
 */
using Galvelin.Connect.Transactions;

namespace Galvelin.Connect.Services
{
    public static class RootObjectExtensions
    {
        #region Public Members
        public static string CalculateUniqueId(this DohRootObject rootObject)
        {
            // A null root, transaction or member gives null instead of an id.
            if (rootObject == null ||
                rootObject.Transaction == null ||
                rootObject.Member == null)
            {
                return null;
            }
            // ClaimSubmission and PriorRequest transactions use PayerId as the prefix; every other
            // type uses Transaction.SenderId. The parts are joined directly with no separator, so
            // "S1" and "M9" give "S1M9".
            if (rootObject.Transaction.TransactionType != TransactionTypeEnum.ClaimSubmission &&
                rootObject.Transaction.TransactionType != TransactionTypeEnum.PriorRequest)
            {
                return rootObject.Transaction.SenderId + rootObject.Member.Id;
            }
            return rootObject.PayerId + rootObject.Member.Id;
        }
        #endregion
    }

}
