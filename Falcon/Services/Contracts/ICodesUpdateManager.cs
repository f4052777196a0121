using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Falcon.FalconWebService;

namespace Falcon.Services.Contracts
{
    internal interface ICodesUpdateManager
    {
        Task UpdateStart(CancellationToken cancellationToken);
    }

    /// <summary>
    /// Applies the received changes to one local code set and keeps its last update date and version.
    /// </summary>
    internal interface ICodesUpdateStrategy
    {
        void Update(IList<CodeUpdate> updates);

        DateTime? GetLastUpdateDate();

        int? GetVersion();

        void UpdateLastUpdateDate(DateTime lastUpdateDate);

        void UpdateVersion(int version);
    }

    internal interface ICodesUpdateStrategyFactory
    {
        ICodesUpdateStrategy CreateCodeUpdateStrategy(CodeTypeEnum codeType, bool isCodeFileExisted);
    }
}
