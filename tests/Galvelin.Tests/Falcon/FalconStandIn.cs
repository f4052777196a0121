using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using Falcon;
using Falcon.Services;
using FalconServer;
using Xunit;

namespace Galvelin.Tests.Falcon
{
    /// <summary>
    /// The Falcon stand-in on a free 127.0.0.1 port, serving the shipped code sets copied into a folder of
    /// its own, and the codes update as MainPresenter drives it (UpdateStart, then the updater's events).
    /// The code set files the update writes live in the program's data folder.
    /// </summary>
    internal sealed class FalconStandIn : IDisposable
    {
        private FalconSoapServer _server;

        public FalconStandIn()
        {
            Directory.CreateDirectory(DataFolder);
            Directory.CreateDirectory(CommonConstants.PATH_TO_DATA_FILES);
        }

        public string DataFolder { get; } = Path.Combine(Path.GetTempPath(), "falcon-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// Fills the program's local code sets of the given shipped files through a codes update.
        /// </summary>
        public static void FillCodeSets(CodeTypeEnum[] codeTypes, params string[] shippedCodeSets)
        {
            using (var falcon = new FalconStandIn())
            {
                Assert.Equal("successful", RunUpdate(falcon.Start(shippedCodeSets), codeTypes, e => { }));
            }
        }

        public string Start(params string[] shippedCodeSets)
        {
            foreach (var name in shippedCodeSets)
            {
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "codesets", name), Path.Combine(DataFolder, name));
            }

            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            _server = new FalconSoapServer(port, new CodeSetStore(DataFolder));
            _server.Start();
            return _server.Url;
        }

        public static string RunUpdate(string url, CodeTypeEnum[] codeTypes, Action<AggregateException> onFailed)
        {
            var updater = new CodesUpdater(new CodesUpdateSettings
            {
                IncludedCodeTypes = codeTypes.ToList(),
                WebServiceUrl = url,
                PageSize = 2
            });
            NoRetryWaits(updater);

            string outcome = null;
            using (var done = new ManualResetEventSlim())
            {
                updater.UpdateSuccessful += () => { outcome = "successful"; done.Set(); };
                updater.UpdateCancelled += () => { outcome = "cancelled"; done.Set(); };
                updater.UpdateFailed += e => { onFailed(e); outcome = "failed: " + e; done.Set(); };

                updater.UpdateStart();

                Assert.True(done.Wait(TimeSpan.FromMinutes(2)), "the update did not end");
            }

            return outcome;
        }

        /// <summary>
        /// The updater waits 20 s, 3 min and 15 min between its four calls of a failing service; the
        /// test keeps the four calls and drops the waits.
        /// </summary>
        private static void NoRetryWaits(CodesUpdater updater)
        {
            var manager = typeof(CodesUpdater).GetField("_codeUpdatesManager", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(updater);
            var waits = (IDictionary<int, TimeSpan>)manager.GetType().GetField("_failsAttemptsDictionary", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(manager);
            foreach (var attempt in waits.Keys.ToList())
            {
                waits[attempt] = TimeSpan.Zero;
            }
        }

        public void Dispose()
        {
            _server?.Dispose();
            Directory.Delete(DataFolder, true);
        }
    }
}
