/*
 * Projects post-office transactions into rows for a files grid, one row per transaction, with
 * sender and receiver cast to string, plus record count and file name.
 */
#region

using System.Collections.Generic;
using System.IO;
using System.Linq;
using Galvelin.Common.Templates;
using Galvelin.Connect.Transactions;
using Galvelin.Submission.Entities;

#endregion

namespace Galvelin.Submission.Helper
{
    /// <summary>
    /// Table Helper
    /// </summary>
    public class TableHelper
    {
        #region Public methods

        public static object GenerateFilesTable(IList<PostOfficeTransaction> transactions)
        {
            // A list that IsNullOrEmpty reports as null or empty gives null instead of an empty
            // list. Otherwise ToList materializes the rows, and Path.GetFileName drops the
            // directory, so a transaction file C:\Out\a.xml shows as a.xml.
            return transactions.IsNullOrEmpty()
                ? null
                : transactions.Select(transaction => new TableItemTransactionFile
                {
                    From = (string)transaction.SenderId,
                    To = (string)transaction.ReceiverId,
                    RecordCount = transaction.RecordCount,
                    FileName = Path.GetFileName(transaction.TransactionFileName)
                }).ToList();
        }

        #endregion
    }
}
