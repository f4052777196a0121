/*
 * Contract, marked Obsolete so that any use draws a warning, for reading transactions from a data
 * reader and saving one transaction with the given connection details.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Galvelin.Common.Entities;
using Galvelin.Connect.Transactions;

namespace Galvelin.Connect.Services.Repositories.Database
{
    /// <summary>
    /// Depcriated. NOT USED ANYMORE.
    /// </summary>
    [Obsolete("IDatabaseRepository is obsolete and not used anymore.")]
    public interface IDatabaseRepository
    {
        IList<PostOfficeTransaction> ParseDataReader(IDataReader dataReader);

        void SaveTransaction(PostOfficeTransaction transaction, DbConnectionDetails dbConnectionDetails);
    }
}
