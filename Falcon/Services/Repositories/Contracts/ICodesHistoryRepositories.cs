using System;
using System.Collections.Generic;

namespace Falcon.Services.Repositories.Contracts
{
    // Repositories of the codes-history database.

    public interface IRepository<TEntity>
    {
        /// <summary>
        /// Returns the id of the added entity as a long.
        /// </summary>
        long Add(TEntity entity);

        TEntity Get(long id);
    }

    public interface IActualCodesRepository<TEntity> where TEntity : BaseCode
    {
        long Add(ActualCode<TEntity> actualCode);

        void AddAll(IList<ActualCode<TEntity>> actualCodes);

        IList<ActualCode<TEntity>> GetAll(int codingFileId);

        ActualCode<TEntity> Get(int codingFileId, string code);

        /// <summary>
        /// Removes every actual code stored for the coding file.
        /// </summary>
        void DeleteCodesRelatedToCodeFile(int codingFileId);
    }

    internal interface ICodeUpdateRepository<TEntity> where TEntity : BaseCode
    {
        long Add(CodeUpdate<TEntity> codeUpdate);

        void AddAll(IList<CodeUpdate<TEntity>> codeUpdates);

        /// <summary>
        /// Lists the code updates recorded under one update-history row.
        /// </summary>
        IList<CodeUpdate<TEntity>> GetCodeUpdates(long updateHistoryId);
    }

    internal interface ICodingFileRepository
    {
        void Add(CodingFile codingFile);

        bool IsCodingFileExists(int codingFileId);
    }

    public interface ISubscribersRepository
    {
        IList<string> GetSubscribersEmails();

        IList<string> GetExpiredSubscribers();
    }

    internal interface ICodingFileUpdateHistoryRepository
    {
        long Add(CodingFileUpdateHistory codingFileUpdateHistory);

        IList<CodingFileUpdateHistory> GetNotNotifiedDefaultUpdateHistory();

        IList<CodingFileUpdateHistory> GetNotNotifiedPremiumUpdateHistory();
    }

    internal interface IUpdateSessionRepository
    {
        long Add(UpdateSession updateSession);

        /// <summary>
        /// Gets the update session that has not ended yet.
        /// </summary>
        UpdateSession GetUpdateSession();

        void ModifyUpdateEnd(long id, DateTime updateEnd);

        void SetDefaultNotificationsSent(long id, DateTime sentDate);

        void SetPremiumNotificationsSent(long id, DateTime sentDate);
    }
}
