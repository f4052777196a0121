/*
 * Specialises PostOfficeTransaction for KSA records, viewing the base root-object list as
 * KsaRootObject items. CreateTransaction validates its arguments, builds a transaction only for
 * the Ksa type, wraps sender, receiver and disposition in Sourceables, and attaches one record
 * through AddRootObject, which also sets that record's Transaction back-reference.
 */
using Galvelin.Common.Entities;
using Galvelin.Common.Extensions;
using Galvelin.Common.Primitives;
using Galvelin.Connect.Transactions;
using System;
using System.Collections.Generic;

namespace Galvelin.Connect.Aladdin.Transactions
{
    public class KsaPostOfficeTransaction : PostOfficeTransaction
    {
        #region Class Properties
        /// <summary>
        /// Converted with CastList in each direction; a null list maps to null both when reading
        /// and when assigning.
        /// </summary>
        public new IList<KsaRootObject> RootObjects
        {
            get
            {
                return base.RootObjects == null ? null : base.RootObjects.CastList<RootObject, KsaRootObject>(); 
            }
            set
            {
                base.RootObjects = value == null ? null : value.CastList<KsaRootObject, RootObject>(); 
            }
        }
        #endregion // Class Properties

        #region Class Constructor(s)
        /// <summary>
        /// Passes IsJavaFormat and the Ksa type to the base constructor, then starts with an empty
        /// root-object list.
        /// </summary>
        public KsaPostOfficeTransaction()
            : base(ValidationRulesSet.IsJavaFormat, TransactionTypeEnum.Ksa)
        {
            this.RootObjects = new List<KsaRootObject>();
        }
        #endregion // Class Constructor(s)

        #region Class Methods
        /// <summary>
        /// Sets the record's Transaction back-reference before adding it, and recreates the list
        /// first if it has been set to null.
        /// </summary>
        public void AddRootObject(KsaRootObject ksaRootObject)
        {
            ksaRootObject.ThrowIfNull("ksaRootObject");

            if (RootObjects == null) 
            { 
                RootObjects = new List<KsaRootObject>(); 
            }

            ksaRootObject.Transaction = this;
            RootObjects.Add(ksaRootObject); 
        }

        /// <summary>
        /// The type is checked twice: None fails first with its own message, then any type other
        /// than Ksa fails when choosing the class. A whitespace-only senderId such as "  " throws
        /// ArgumentNullException.
        /// </summary>
        public static new KsaPostOfficeTransaction CreateTransaction(TransactionTypeEnum transactionType, string senderId, string receiverId, DispositionFlagEnum dispositionFlag, KsaRootObject rootObject, string transactionFileName)
        {
            if (transactionType == TransactionTypeEnum.None)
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

            if (dispositionFlag == DispositionFlagEnum.None)
            {
                throw new ArgumentException("Disposition flag must be initialized.", "dispositionFlag");
            }

            rootObject.ThrowIfNull("rootObject"); 

            KsaPostOfficeTransaction post;

            if (transactionType == TransactionTypeEnum.Ksa)
            {
                post = new KsaPostOfficeTransaction(); 
            }
            else
            {
                throw new ArgumentException(string.Format("Transaction {0} cannot be created.", transactionType)); 
            }

            // A null or whitespace file name leaves TransactionFileName unchanged.
            if (!string.IsNullOrWhiteSpace(transactionFileName))
            {
                post.TransactionFileName = transactionFileName;
            }

            post.SenderId = new Sourceable<string, string>(null, senderId);
            post.ReceiverId = new Sourceable<string, string>(null, receiverId);
            post.DispositionFlag = new Sourceable<string, DispositionFlagEnum>(null, dispositionFlag);

            // Going through AddRootObject rather than the list directly sets
            // rootObject.Transaction to this new transaction.
            post.AddRootObject(rootObject);

            return post; 
        }
        #endregion // Class Methods
    }
}
