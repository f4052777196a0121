/*
 * Post office transactions parsed from one Excel file, with their groups and count, plus a step
 * that generates file name indices.
 */
namespace Galvelin.Submission.Repositories.Interfaces {
    using System.Collections.Generic;
    using Connect.Transactions;
    using Services.Interfaces;
    
    public interface ITransactionsRepository {
        List<PostOfficeTransaction> Transactions { get; }
        List<TransactionsRepositoryGroup> Groups { get; } 

        int TransactionsCount { get; }

        void GenerateFileNameIndices();
    }
}
