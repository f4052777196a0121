/*
 * Hides the Falcon web service behind a disposable interface; a factory creates each instance,
 * which is given the service address and an optional proxy before being asked for pages of
 * updates.
 */
using System;
using System.Collections.Generic;
using System.Net;
using Falcon.FalconWebService;

namespace Falcon.Services.Contracts
{
    /// <summary>
    /// The Falcon web service; Initialize comes before GetUpdates.
    /// </summary>
    internal interface IFalconWebService : IDisposable
    {
        void Initialize(Uri uri, IWebProxy proxy = null);

        IList<CodeUpdate> GetUpdates(int codingFileId, DateTime fromDate, int pageNumber, int pageSize, bool isCodeFileExisted);
    }

    internal interface IFalconWebServiceFactory
    {
        IFalconWebService CreateFalconWebService();
    }
}
