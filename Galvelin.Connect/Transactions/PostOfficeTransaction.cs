using System;
using System.Collections.Generic;
using Galvelin.Common.Extensions;
using Galvelin.Common.Primitives;

namespace Galvelin.Connect.Transactions
{
    /// <summary>
    /// A transaction file: its header and its root objects. The constructor fixes the rule set
    /// and the type; Id is a new GUID.
    /// </summary>
    public class PostOfficeTransaction : TransactionObjectBase
    {
        public string Id { get; set; }
        public string TransactionFileName { get; set; }
        public string TransactionOriginalFileName { get; set; }
        public string PostOfficeId { get; set; }
        public byte[] TransactionFileContent { get; set; }
        public Sourceable<string, string> SenderId { get; set; }
        public Sourceable<string, string> ReceiverId { get; set; }
        public Sourceable<string, DateTime?> TransactionDate { get; set; }
        public Sourceable<string, TransactionTypeEnum> TransactionType { get; set; }
        public Sourceable<string, DispositionFlagEnum> DispositionFlag { get; set; }
        public Sourceable<string, int?> HeaderRecordCount { get; set; }
        public ValidationRulesSet ValidationRulesSet { get; private set; }
        public IList<RootObject> RootObjects { get; set; }

        /// <summary>
        /// The number of root objects held (not the header's RecordCount).
        /// </summary>
        public int RecordCount
        {
            get { return this.RootObjects == null ? 0 : this.RootObjects.Count; }
        }

        protected PostOfficeTransaction(ValidationRulesSet validationRulesSet, TransactionTypeEnum transactionType)
        {
            this.Id = Guid.NewGuid().ToString();
            this.ValidationRulesSet = validationRulesSet;
            this.TransactionType = new Sourceable<string, TransactionTypeEnum>(null, transactionType);
            this.RootObjects = new List<RootObject>();
        }

        public void AddRootObject(RootObject rootObject)
        {
            rootObject.ThrowIfNull("rootObject");

            if (this.RootObjects == null)
            {
                this.RootObjects = new List<RootObject>();
            }

            rootObject.Transaction = this;
            this.RootObjects.Add(rootObject);
        }

        /// <summary>
        /// A new transaction of the given type holding the root object; the arguments are checked
        /// first, in order. Only DOH root objects can be placed here: the KSA and OBTATIA
        /// transactions have their own CreateTransaction.
        /// </summary>
        public static PostOfficeTransaction CreateTransaction(TransactionTypeEnum transactionType, string senderId, string receiverId, DispositionFlagEnum dispositionFlag, RootObject rootObject, string transactionFileName)
        {
            rootObject.ThrowIfNull("rootObject");

            var dohRootObject = rootObject as DohRootObject;
            if (dohRootObject == null)
            {
                throw new ArgumentException(string.Format("Root object {0} cannot be placed in a transaction here.", rootObject.GetType().Name), "rootObject");
            }

            return DohPostOfficeTransaction.CreateTransaction(transactionType, senderId, receiverId, dispositionFlag, dohRootObject, transactionFileName);
        }
    }
}
