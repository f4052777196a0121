/*
 * Gathers the search, web service, login and proxy settings with the debug flag and the parallel
 * thread count. Every member can be replaced except Version.
 */
using System;
using Galvelin.Connectivity.Common.Entities;

namespace Galvelin.Connectivity.Settings
{
    public interface IConnectivitySettings
    {
        ISearchSettings SearchSettings { get; set; }
        IWebServiceSettings WebServiceSettings { get; set; }
        IPostOfficeLoginsSettings LoginsSettings { get; set; }
        IProxySettings ProxySettings { get; set; }
        bool IsDebug { get; set; }
        int CountOfParallelThreads { get; set; }
        int Version { get; }
    }
}
