/*
 * Runs one background pass that brings every selected code type's local coding file up to date
 * from the web service. The code types come from the included list, or from all enum values, minus
 * the excluded list. One web service instance, set up with an optional proxy, is shared by a
 * parallel loop over the types. For each type, the loop checks the data file and its stored
 * version and picks a full or incremental download. It pages through updates with timed retries,
 * applies them through a per-type strategy, and then stores the new last-update date and version.
 * Failures from each type are gathered and rethrown together after the loop, logged once.
 */
using System;
using System.Threading.Tasks;
using Falcon.Services.Contracts;
using System.Threading;
using System.Collections.Generic;
using System.Net;
using System.Linq;
using System.Collections.Concurrent;
using Falcon.FalconWebService;
using Falcon.Exceptions;
using Galvelin.Common.Services;
using Galvelin.Common.Templates;

namespace Falcon.Services
{
    /// <summary>
    /// Codes update manager. Not thread-safe.
    /// </summary>
    internal class CodesUpdateManager : ICodesUpdateManager
    {
        /// <summary>
        /// Version of coding file which can be successfully updated.
        /// </summary>
        public const int CODING_FILE_VERSION = 4;

        /// <summary>
        /// Represents codes update settings. 
        /// </summary>
        public CodesUpdateSettings CodesUpdateSettings { get; }

        /// <summary>
        /// Codes updater manager.
        /// </summary>
        /// <param name="codesupdateStrategyFactory">Codes update strategy factory.</param>
        /// <param name="falconWebServiceFactory">Falcon web service factory.</param>
        /// <param name="codesUpdateSettings">Codes update settings.</param>
        public CodesUpdateManager(ICodesUpdateStrategyFactory codesupdateStrategyFactory, 
            IFalconWebServiceFactory falconWebServiceFactory, CodesUpdateSettings codesUpdateSettings)
        {
            _codesUpdateStrategyFactory = codesupdateStrategyFactory;
            _falconWebServiceFactory = falconWebServiceFactory;
            CodesUpdateSettings = codesUpdateSettings;
        }
        
        #region Methods
        /// <summary>
        /// Starts codes update operation.
        /// </summary>
        public Task UpdateStart(CancellationToken cancellationToken)
        {
            // The token is passed to StartNew and to the parallel loop; the work itself runs on a
            // pool thread.
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    // An empty or null include list means every CodeTypeEnum value is a candidate.
                    var codeTypes = !CodesUpdateSettings.IncludedCodeTypes.IsNullOrEmpty()
                        ? CodesUpdateSettings.IncludedCodeTypes
                        : ((CodeTypeEnum[]) Enum.GetValues(typeof(CodeTypeEnum))).ToList();

                    if (!CodesUpdateSettings.ExcludedCodeTypes.IsNullOrEmpty())
                    {
                        // Except also drops duplicates from the list.
                        codeTypes = codeTypes.Except(CodesUpdateSettings.ExcludedCodeTypes).ToList();
                    }                   

                    // A concurrent queue lets parallel iterations record failures without stopping
                    // the other code types.
                    var exceptions = new ConcurrentQueue<Exception>();

                    using (var webService = _falconWebServiceFactory.CreateFalconWebService())
                    {
                        // Initialization happens once, before the loop, so every iteration calls
                        // GetUpdates on the same initialized instance.
                        webService.Initialize(new Uri(CodesUpdateSettings.WebServiceUrl), GetProxy());

                        var parallelOptions = new ParallelOptions { CancellationToken = cancellationToken };

                        // Types with no entry in the collection-name map have no data file name
                        // and are skipped.
                        Parallel.ForEach(codeTypes.Where(x => CommonConstants.COLLECTION_TYPE_PER_COLLECTION_NAME_MAPPER.ContainsKey(x)).Distinct(), parallelOptions,
                            codeType =>
                            {
                                try
                                {
                                    // The file is <collection name>.dat under the data folder, and
                                    // its presence decides both the strategy kind and the download
                                    // mode.
                                    var isCodingFileExisted =
                                        System.IO.File.Exists(System.IO.Path.Combine(CommonConstants.PATH_TO_DATA_FILES,
                                            $"{CommonConstants.COLLECTION_TYPE_PER_COLLECTION_NAME_MAPPER[(CodeTypeEnum) codeType]}.dat"));

                                    var codesUpdateStrategy =
                                        _codesUpdateStrategyFactory.CreateCodeUpdateStrategy((CodeTypeEnum) codeType,
                                            isCodingFileExisted);

                                    var isOutdatedCodingFileVersion = false;

                                    if (isCodingFileExisted)
                                    {
                                        var version = codesUpdateStrategy.GetVersion();
                                        if (version != null)
                                        {
                                            // A file whose version is newer than this code
                                            // supports is left untouched and gets no updates.
                                            if (version > CODING_FILE_VERSION)
                                            {
                                                return;
                                            }

                                            if (version < CODING_FILE_VERSION)
                                            {
                                                isOutdatedCodingFileVersion = true;
                                            }
                                        }
                                        else
                                        {
                                            // A file with no stored version is treated like an
                                            // older version and gets a full reload.
                                            isOutdatedCodingFileVersion = true;
                                        }
                                    }

                                    DateTime dateFrom;
                                    if (!isCodingFileExisted || isOutdatedCodingFileVersion)
                                    {
                                        // Take all updates by setting date from 1753-Jan-1 (minimum supported by 
                                        // SQL Server datetime)
                                        dateFrom = System.Data.SqlTypes.SqlDateTime.MinValue.Value;
                                    }
                                    else
                                    {
                                        // An incremental run starts from the stored last-update
                                        // date, or from the SQL minimum if none is stored.
                                        dateFrom = codesUpdateStrategy.GetLastUpdateDate() ??
                                                   System.Data.SqlTypes.SqlDateTime.MinValue.Value;
                                    }

                                    // The value is captured before downloading, at local time
                                    // minus one day; after a full reload starting at 10:00 on day
                                    // D, D−1 10:00 is stored.
                                    var lastUpdateDateOffset = DateTimeHelper.LocalDateTime.AddDays(-1);

                                    // The last argument is true only for an incremental run, that
                                    // is, when an existing file is at the current version.
                                    var codesUpdates = DownloadCodesUpdates(webService, dateFrom,
                                        (CodeTypeEnum) codeType, isCodingFileExisted && !isOutdatedCodingFileVersion,
                                        cancellationToken);

                                    // When there are no updates, the date and version stay as they
                                    // were.
                                    if (codesUpdates.IsNullOrEmpty())
                                    {
                                        return;
                                    }

                                    codesUpdateStrategy.Update(codesUpdates);

                                    var maxDateTime = codesUpdates.Max(x => x.UpdateEnd);

                                    // After a full reload the offset time is stored; after an
                                    // incremental run, the newest UpdateEnd received is stored, so
                                    // the next run resumes from it.
                                    codesUpdateStrategy.UpdateLastUpdateDate((!isCodingFileExisted || isOutdatedCodingFileVersion)
                                        ? lastUpdateDateOffset
                                        : maxDateTime);

                                    // The version is written only after a successful full reload,
                                    // so an up-to-date file keeps its stored version.
                                    if (isOutdatedCodingFileVersion || !isCodingFileExisted)
                                    {
                                        codesUpdateStrategy.UpdateVersion(CODING_FILE_VERSION);
                                    }
                                }
                                catch (Exception exception)
                                {
                                    // Any failure for this type, including a cancellation thrown
                                    // inside the iteration, is queued so the remaining types still
                                    // run.
                                    exceptions.Enqueue(exception);
                                }
                            });
                    }

                    // All per-type failures surface as one AggregateException once the loop has
                    // finished.
                    if (exceptions.Count > 0)
                    {
                        throw new AggregateException(exceptions);
                    }
                }
                catch (Exception e)
                {
                    // Every failure leaving the task is logged here before being rethrown to fault
                    // the task.
                    LoggingService.Log.Error(e.ToString());
                    throw;
                }
            },
            cancellationToken);
        }

        private IList<CodeUpdate> DownloadCodesUpdates(IFalconWebService webService, DateTime dateFrom, 
            CodeTypeEnum codeType, bool isCodingFileExisted, CancellationToken cancellationToken)
        {
            // Pages gathered before a failure are kept in this list across retry attempts.
            var result = new List<CodeUpdate>();

            // The page number also survives retries. A failed call never increments it, so a retry
            // resumes at the page that failed rather than at page 1.
            var nextPageNumber = 1;
            // The loop allows one attempt per delay entry plus a final attempt: four in total with
            // three delays.
            for (var attempt = 0; attempt < _failsAttemptsDictionary.Count + 1; attempt++)
            {
                try
                {
                    IList<CodeUpdate> currentCodesUpdates;

                    do
                    {
                        cancellationToken.ThrowIfCancellationRequested();

                        // Paging stops at the first page shorter than PageSize; with PageSize 1000
                        // and 2500 updates, the calls return 1000, 1000 and 500. An exact multiple
                        // costs one extra call that returns an empty page.
                        currentCodesUpdates = webService.GetUpdates((int)codeType, dateFrom, nextPageNumber,
                            CodesUpdateSettings.PageSize, isCodingFileExisted);

                        result.AddRange(currentCodesUpdates);
                        nextPageNumber++;
                    } while (currentCodesUpdates.Count == CodesUpdateSettings.PageSize);                    
                }
                catch (OperationCanceledException operationCanceledException)
                {
                    // Cancellation is logged and rethrown, never retried.
                    LoggingService.Log.Error(operationCanceledException.ToString());
                    throw;
                }
                catch (Exception exception)
                {
                    // Once the last attempt fails, the error is wrapped and no further delay is
                    // taken.
                    if (attempt == _failsAttemptsDictionary.Count)
                    {
                        throw new FailedOperationException("Falcon Web Service GetUpdates call failed after 4 retries.", exception);
                    }

                    // The wait uses the delay for this attempt index (20 s, then 3 min, then 15
                    // min) and ends early when the token is cancelled. In that case WaitOne
                    // returns true and cancellation is thrown.
                    if (cancellationToken.WaitHandle.WaitOne(_failsAttemptsDictionary[attempt]))
                    {
                        cancellationToken.ThrowIfCancellationRequested();
                    }

                    continue;             
                }

                // This is reached only when paging completed without an exception.
                break;
            }

            return result;
        }

        private IWebProxy GetProxy()
        {
            // A null proxy is passed to Initialize when proxy use is off.
            if (!CodesUpdateSettings.UseProxy)
            {
                LoggingService.Log.Info("Proxy is not used to connect to the web service.");
                return null;
            }

            var builder = new UriBuilder(CodesUpdateSettings.ProxyAddress);
            // A port of -1 keeps whatever port the proxy address itself gives.
            if (CodesUpdateSettings.ProxyPort != -1)
            {
                builder.Port = CodesUpdateSettings.ProxyPort;
            }

            LoggingService.Log.Info($"Proxy {builder.Uri} will be used to connect to the web service.");

            IWebProxy result;

            // A login or a password alone is enough to use explicit credentials; otherwise the
            // default credentials are used.
            if (!string.IsNullOrWhiteSpace(CodesUpdateSettings.ProxyLogin) || !string.IsNullOrWhiteSpace(CodesUpdateSettings.ProxyPassword))
            {
                // The login is logged as given, but the password is logged only as Specified or
                // Unspecified.
                LoggingService.Log.InfoFormat("Proxy will be created with login {0} and password {1}.",
                    string.IsNullOrEmpty(CodesUpdateSettings.ProxyLogin) ? "Unspecified" : CodesUpdateSettings.ProxyLogin,
                    string.IsNullOrEmpty(CodesUpdateSettings.ProxyPassword) ? "Unspecified" : "Specified");

                ICredentials credentials = new NetworkCredential(CodesUpdateSettings.ProxyLogin, CodesUpdateSettings.ProxyPassword);
                // BypassLocal is passed through to the proxy, so it decides whether local
                // addresses skip the proxy.
                result = new WebProxy(builder.Uri, CodesUpdateSettings.BypassLocal, null, credentials);
            }
            else
            {
                LoggingService.Log.Info("Proxy will be created with default credentials.");
                result = new WebProxy(builder.Uri, CodesUpdateSettings.BypassLocal) { UseDefaultCredentials = true };
            }

            LoggingService.Log.Info("Proxy has been successfully created.");

            return result;
        }   
        #endregion

        #region Fields
        private readonly ICodesUpdateStrategyFactory _codesUpdateStrategyFactory;

        private readonly IFalconWebServiceFactory _falconWebServiceFactory;

        /// <summary>
        /// Maps a zero-based attempt index to the wait before the next attempt; its Count also sets
        /// the number of attempts.
        /// </summary>
        private readonly IDictionary<int, TimeSpan> _failsAttemptsDictionary = new Dictionary<int, TimeSpan>
        {
            [0] = TimeSpan.FromSeconds(20),
            [1] = TimeSpan.FromMinutes(3),
            [2] = TimeSpan.FromMinutes(15)
        };

        #endregion
    }
}
