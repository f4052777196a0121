using Galvelin.Common;
using Galvelin.Common.Entities;
using Galvelin.Common.Extensions;
using Galvelin.Common.Primitives;
using Galvelin.Connect.Transactions;
using log4net;
using log4net.Core;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Galvelin.Connect.Services.Repositories.Database
{
    /// <summary>
    /// Represents the base for a database repository to fill in the transactions.
    /// </summary>
    [Obsolete("DatabaseRepositoryBase is obsolete and not used anymore.")]
    public abstract class DatabaseRepositoryBase : IDatabaseRepository
    {
        /// <summary>
        /// Describes a constant for the error connection string not specified.
        /// </summary>
        protected const string ERROR_CONNECTION_STRING_NOT_SPECIFIED =
            "Connecting string to the database must be specified.";

        /// <summary>
        /// Gets or sets the transactions.
        /// </summary>
        protected IList<PostOfficeTransaction> Transactions;

        /// <summary>
        /// Parses the specified data reader into transactions.
        /// </summary>
        /// <param name="dataReader"> The data reader. </param>
        /// 
        /// <returns>
        /// Thr collection of <see cref="PostOfficeTransaction"/> objects.
        /// </returns>
        public abstract IList<PostOfficeTransaction> ParseDataReader(IDataReader dataReader);

        /// <summary>
        /// Saves the transaction to the database using the specified db connection details
        /// </summary>
        /// <param name="transaction">
        /// The transaction.
        /// </param>
        /// <param name="dbConnectionDetails">
        /// The db connection details.
        /// </param>
        public abstract void SaveTransaction(PostOfficeTransaction transaction, DbConnectionDetails dbConnectionDetails);

        /// <summary>
        /// Creates the transaction.
        /// </summary>
        /// <typeparam name="T"> The type of the transaction to check for the database record.</typeparam>
        /// <param name="dataReader"> The data reader. </param>
        /// 
        /// <returns>
        /// The <see cref="PostOfficeTransaction"/> object.
        /// </returns>
        protected PostOfficeTransaction CreateTransaction<T>(IDataReader dataReader) where T : DohPostOfficeTransaction, new()
        {
            // The list lives on the instance and is created on first use. Later calls can then
            // find headers that earlier rows already built.
            if (this.Transactions == null)
            {
                this.Transactions = new List<PostOfficeTransaction>();
            }

            // These three columns identify a header. ToString on a DBNull column gives an empty
            // string, so a missing id matches other rows that also lack it.
            var headerUniqueId = dataReader["headeruniqueid"].ToString();
            var senderId = dataReader["headersenderid"].ToString();
            var receiverId = dataReader["headerreceiverid"].ToString();

            // SingleOrDefault throws if more than one entry matches. That never happens here,
            // because a new header is added only when no match exists, so there is at most one
            // entry per id, sender and receiver.
            var transactionInstance = this.Transactions.SingleOrDefault(x => x.UniqueId == headerUniqueId && (string)x.SenderId == senderId && (string)x.ReceiverId == receiverId);
            if (transactionInstance != null)
            {
                // Further rows for the same header reuse this instance, so callers can attach
                // children to one shared transaction.
                return transactionInstance;
            }

            // The new() constraint lets each derived repository choose the concrete transaction
            // type.
            transactionInstance = new T();
            transactionInstance.UniqueId = headerUniqueId;
            // Each Sourceable keeps the raw column text as its source and the cleared text as its
            // value.
            transactionInstance.SenderId = new Sourceable<string, string>(senderId, senderId.Clear());
            transactionInstance.ReceiverId = new Sourceable<string, string>(receiverId, receiverId.Clear());

            var transactionDate = dataReader["headertransactiondate"].ToString();
            // The expected text is like "2015-03-04 10:20:30.123". Empty or unparseable text falls
            // back to the local time of this read, so such rows get different dates on each load.
            transactionInstance.TransactionDate = new Sourceable<string, DateTime?>(transactionDate, transactionDate.ToNullableDateTime("yyyy-MM-dd HH:mm:ss.fff") ?? DateTime.Now);

            var dispositionFlag = dataReader["headerdispositionflag"].ToString();
            // Text that ToDispositionFlag cannot map comes back as Undefined and is handled below.
            transactionInstance.DispositionFlag = new Sourceable<string, DispositionFlagEnum>(dispositionFlag, dispositionFlag.ToDispositionFlag());

            // NOTE: In case of incorrect database value, let's assume that the transaction to be valid.
            if (transactionInstance.DispositionFlag == DispositionFlagEnum.Undefined)
            {
                // The null source marks Production as a default rather than a value read from the
                // database.
                transactionInstance.DispositionFlag = new Sourceable<string, DispositionFlagEnum>(null, DispositionFlagEnum.Production);
            }

            transactionInstance.TransactionFileName = dataReader["headerxmlfilename"].ToString().Clear();
            // Only new headers are added, which keeps the lookup above unique.
            this.Transactions.Add(transactionInstance);

            return transactionInstance;
        }
    }
}
