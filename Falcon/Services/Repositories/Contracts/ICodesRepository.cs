using System;
using System.Collections.Generic;

namespace Falcon.Services.Repositories.Contracts
{
    /// <summary>
    /// Look-ups of one code set by code or description.
    /// </summary>
    public interface ICodesConsumer<TEntity> where TEntity : BaseCode
    {
        TEntity GetCode(string code);

        bool IsCodeValid(string code);

        IList<TEntity> FindCode(string searchString);

        TEntity GetCodeByDescription(string description);

        bool IsCodeValidByDescription(string description);

        IList<TEntity> FindCodeByDescription(string searchString);
    }

    /// <summary>
    /// The trade drug look-ups beside those by code and description.
    /// </summary>
    public interface ITradeDrugCodesConsumer : ICodesConsumer<TradeDrugCode>
    {
        TradeDrugCode GetCodeByGalvelinCode(string code);

        TradeDrugCode GetCodeByGenericCode(string code);

        bool IsCodeValidByGalvelinCode(string code);

        IList<TradeDrugCode> FindTradeDrugCodes(string searchString);

        IList<TradeDrugCode> FindTradeDrugCodeByExactGenericCode(string genericCode);

        IList<TradeDrugCode> FindCodeByGenericCode(string genericCode);

        IList<TradeDrugCode> FindCodeByGenericName(string genericName);
    }

    /// <summary>
    /// One local code set file: its Codes table and its Info row (last update date, version).
    /// </summary>
    public interface ICodesRepository<TEntity> : ICodesConsumer<TEntity> where TEntity : BaseCode
    {
        void CreateTables();

        void CreateInfoTableIfNotExists();

        void CreateVersionColumnIfNotExists();

        void AddCode(TEntity entity);

        void AddAllCodes(IList<TEntity> codes);

        void UpdateCode(TEntity entity);

        IList<string> GetCodes();

        IDictionary<string, TEntity> GetCollection();

        void RemoveCode(string code);

        void RemoveAllCodes(IList<string> codes);

        DateTime? GetLastUpdateDate();

        void UpdateLastUpdateDate(DateTime lastUpdateDate);

        int? GetVersion();

        void UpdateVersion(int version);
    }
}
