/*
 * Base transaction for OBTATIA: it holds typed root objects and always uses the Obtatia validation
 * rule set. CreateTransaction checks its arguments, picks the subclass matching the transaction
 * type, and fills sender, receiver, disposition and an optional file name. It then attaches the
 * root object through AddRootObject, so the root's Transaction points back.
 */
using System;
using System.Collections.Generic;
using Galvelin.Common.Entities;
using Galvelin.Common.Extensions;
using Galvelin.Common.Primitives;
using Galvelin.Connect.Transactions;

namespace Galvelin.Connect.Obtatia.Transactions
{
    /// <summary>
    /// Base for all OBTATIA transactions. The constructor fixes the OBTATIA validation rule set, and
    /// subclasses supply only the type.
    /// </summary>
    public class ObtatiaPostOfficeTransaction : PostOfficeTransaction
    {
        /// <summary>
        /// Root objects are stored in the base list and converted through CastList in both
        /// directions.
        /// </summary>
        public new IList<ObtatiaRootObject> RootObjects
        {
            get { return base.RootObjects.CastList<RootObject, ObtatiaRootObject>(); }
            set { base.RootObjects = value.CastList<ObtatiaRootObject, RootObject>(); }
        }

        public ObtatiaPostOfficeTransaction(TransactionTypeEnum transactionType)
            : base(ValidationRulesSet.Obtatia, transactionType)
        {
            this.RootObjects = new List<ObtatiaRootObject>();
        }

        /// <summary>
        /// Sets rootObject.Transaction before adding, which the root's Transaction and
        /// EffectiveDate read. No duplicate check is made, so adding the same root twice stores it
        /// twice.
        /// </summary>
        public void AddRootObject(ObtatiaRootObject rootObject)
        {
            rootObject.ThrowIfNull("rootObject");

            if (this.RootObjects == null)
            {
                this.RootObjects = new List<ObtatiaRootObject>();
            }

            rootObject.Transaction = this;
            this.RootObjects.Add(rootObject);
        }

        public static ObtatiaPostOfficeTransaction CreateTransaction(TransactionTypeEnum transactionType, string senderId, string receiverId, DispositionFlagEnum dispositionFlag, ObtatiaRootObject rootObject, string transactionFileName)
        {
            // Checks run in order: type, sender, receiver, disposition, root object. The first
            // failure throws, and nothing is built.
            if (transactionType == TransactionTypeEnum.NotSpecified)
            {
                throw new ArgumentException("Transaction type must be initialized.", "transactionType");
            }

            if (string.IsNullOrWhiteSpace(senderId))
            {
                throw new ArgumentNullException("senderId");
            }

            if (string.IsNullOrWhiteSpace(receiverId))
            {
                throw new ArgumentNullException("receiverId");
            }

            if (dispositionFlag == DispositionFlagEnum.NotSpecified)
            {
                throw new ArgumentException("Disposition flag must be initialized.", "dispositionFlag");
            }

            rootObject.ThrowIfNull("rootObject");

            ObtatiaPostOfficeTransaction transaction;

            // Only these five types map to a subclass; any other initialized type throws
            // ArgumentException.
            switch (transactionType)
            {
                case TransactionTypeEnum.PersonRegisterRequest:
                    transaction = new PersonRegisterTransaction();
                    break;
                case TransactionTypeEnum.RxRequest:
                    transaction = new RxRequestTransaction();
                    break;
                case TransactionTypeEnum.MemberRegistration:
                    transaction = new MemberRegisterTransaction();
                    break;
                case TransactionTypeEnum.ClaimSubmission:
                    transaction = new ObtatiaClaimSubmissionTransaction();
                    break;
                case TransactionTypeEnum.RemittanceAdvice:
                    transaction = new ObtatiaRemittanceAdviceTransaction();
                    break;
                default:
                    throw new ArgumentException(string.Format("Transaction {0} cannot be created.", transactionType));
            }

            // A null or blank file name leaves TransactionFileName at the base default.
            if (!string.IsNullOrWhiteSpace(transactionFileName))
            {
                transaction.TransactionFileName = transactionFileName;
            }

            // Each Sourceable gets null as its first argument and the given value as its second.
            transaction.SenderId = new Sourceable<string, string>(null, senderId);
            transaction.ReceiverId = new Sourceable<string, string>(null, receiverId);
            transaction.DispositionFlag = new Sourceable<string, DispositionFlagEnum>(null, dispositionFlag);

            // The root object is attached last, after all fields are set.
            transaction.AddRootObject(rootObject);

            return transaction;
        }
    }
}
