/*
 * Builds and holds transactions under the HAAD rule set, with root objects typed as DohRootObject.
 * CreateTransaction checks the header arguments and picks one of four HAAD subclasses by type. It
 * then fills sender, receiver and disposition as Sourceable values with a null source and adds the
 * single root object. AddRootObject sets the object's Transaction back-reference before adding it,
 * in the same way as the base class.
 */
using System;
using System.Collections.Generic;
using Galvelin.Common.Extensions;
using Galvelin.Common.Primitives;
using Galvelin.Connect.Transactions.Haad;

namespace Galvelin.Connect.Transactions
{
    /// <summary>
    /// Base of the DOH (HAAD) transactions; the constructor fixes the HAAD rule set.
    /// </summary>
    public class DohPostOfficeTransaction : PostOfficeTransaction
    {
        /// <summary>
        /// Hides the base RootObjects, and both accessors convert between element types with
        /// CastList. Code holding a PostOfficeTransaction reference reaches the base property
        /// instead.
        /// </summary>
        public new IList<DohRootObject> RootObjects
        {
            get { return base.RootObjects.CastList<RootObject, DohRootObject>(); }
            set { base.RootObjects = value.CastList<DohRootObject, RootObject>(); }
        }

        public DohPostOfficeTransaction(TransactionTypeEnum transactionType)
            : base(ValidationRulesSet.HAAD, transactionType)
        {
            // Goes through the typed setter, which assigns base.RootObjects and replaces the list
            // the base constructor created.
            this.RootObjects = new List<DohRootObject>();
        }

        public void AddRootObject(DohRootObject rootObject)
        {
            rootObject.ThrowIfNull("rootObject");

            if (this.RootObjects == null)
            {
                this.RootObjects = new List<DohRootObject>();
            }

            rootObject.Transaction = this;
            this.RootObjects.Add(rootObject);
        }

        /// <summary>
        /// Checks the arguments in order (type, sender, receiver, disposition, root object), then
        /// builds the HAAD transaction class of the type.
        /// </summary>
        public static DohPostOfficeTransaction CreateTransaction(TransactionTypeEnum transactionType, string senderId, string receiverId, DispositionFlagEnum dispositionFlag, DohRootObject rootObject, string transactionFileName)
        {
            // None is rejected first. Other unsupported types pass this check and fail in the
            // switch below, after every argument has been checked.
            if (transactionType == TransactionTypeEnum.None)
            {
                throw new ArgumentException("Transaction type must be initialized.", "transactionType");
            }

            // Whitespace-only ids count as missing, like null.
            if (string.IsNullOrWhiteSpace(senderId))
            {
                throw new ArgumentNullException("senderId");
            }

            if (string.IsNullOrWhiteSpace(receiverId))
            {
                throw new ArgumentNullException("receiverId");
            }

            if (dispositionFlag == DispositionFlagEnum.Unspecified)
            {
                throw new ArgumentException("Disposition flag must be initialized.", "dispositionFlag");
            }

            rootObject.ThrowIfNull("rootObject");

            DohPostOfficeTransaction transaction;

            // Only ClaimSubmission, RemittanceAdvice, PriorRequest and PersonRegister are built;
            // aliases such as Claims share those values and match too. Any other value throws,
            // such as PriorAuthorization (32) or a combination like 2 | 8 = 10.
            switch (transactionType)
            {
                case TransactionTypeEnum.ClaimSubmission:
                    transaction = new ClaimSubmissionTransaction();
                    break;
                case TransactionTypeEnum.RemittanceAdvice:
                    transaction = new RemittanceAdviceTransaction();
                    break;
                case TransactionTypeEnum.PriorRequest:
                    transaction = new PriorRequestTransaction();
                    break;
                case TransactionTypeEnum.PersonRegister:
                    transaction = new PersonRegisterTransaction();
                    break;
                default:
                    throw new ArgumentException(string.Format("Transaction {0} cannot be created.", transactionType));
            }

            // A blank name leaves TransactionFileName null, because no constructor here sets it.
            if (!string.IsNullOrWhiteSpace(transactionFileName))
            {
                transaction.TransactionFileName = transactionFileName;
            }

            transaction.SenderId = new Sourceable<string, string>(null, senderId);
            transaction.ReceiverId = new Sourceable<string, string>(null, receiverId);
            transaction.DispositionFlag = new Sourceable<string, DispositionFlagEnum>(null, dispositionFlag);

            // Runs after the subclass is chosen, so the root object's Transaction refers to the
            // concrete transaction.
            transaction.AddRootObject(rootObject);

            return transaction;
        }
    }
}
