using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Threading.Tasks.Dataflow;
using Galvelin.Common.Services;
using Galvelin.Common.Extensions;

namespace Galvelin.Connect.Services.Connectivity
{
    /// <summary>
    /// Custom threadded producer/consumer pipeline for fast file transmission.
    /// </summary>
    public abstract class FileTransmitter
    {
        #region Constructors

        /// <summary
        /// Initializes a new instance of the <see cref="FileTransmitter"/> class.
        /// </summary>
        protected FileTransmitter(CancellationTokenSource fileTransmissionCancellationTokenSource)
        {
            // The limit is process-wide, so it is only ever raised here, never lowered below a
            // value set elsewhere.
            var recommendedConnectionLimit = GetRecommendedConnectionLimit();
            if(ServicePointManager.DefaultConnectionLimit < recommendedConnectionLimit)
                ServicePointManager.DefaultConnectionLimit = recommendedConnectionLimit;
            LoggingService.Log.InfoFormat("Default connection limit is {0}.", ServicePointManager.DefaultConnectionLimit);
            _transmittedFileIds = new List<string>();
            
            // The first stage transmits each file; its result flows to the final stage. Both
            // stages share one token, so cancelling stops the whole pipeline.
            _fileTransmitterBlock = new TransformBlock<PostOfficeFile, PostOfficeFile>(
                file => TransmitFileHandler(file),
                new ExecutionDataflowBlockOptions
                {
                    MaxDegreeOfParallelism = MAX_DEGREE_OF_PARALLELISM,
                    BoundedCapacity = MAX_BOUNDED_CAPACITY,
                    MaxMessagesPerTask = MAX_MESSAGES_PER_TASK,
                    CancellationToken = fileTransmissionCancellationTokenSource.Token
                });
            
            _fileFinalProcessingBlock = new ActionBlock<PostOfficeFile>(
                file => FinalFileProcessingHandler(file),
                new ExecutionDataflowBlockOptions
                {
                    MaxDegreeOfParallelism = MAX_DEGREE_OF_PARALLELISM,
                    BoundedCapacity = MAX_BOUNDED_CAPACITY,
                    MaxMessagesPerTask = MAX_MESSAGES_PER_TASK,
                    CancellationToken = fileTransmissionCancellationTokenSource.Token
                });

            // Completion is not propagated by this link, so it is forwarded by hand with the
            // continuation below.
            _fileTransmitterBlock.LinkTo(_fileFinalProcessingBlock);
            
            // The continuation runs on any outcome, including fault and cancel, so the final block
            // is always told to finish.
            _fileTransmitterBlock.Completion.ContinueWith(task => _fileFinalProcessingBlock.Complete());
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Call this method to complete pipeline before shutting down.
        /// </summary>
        public Task Complete()
        {
            // The transmitter block is completed first and its continuation completes the final
            // block, so queued files still flow through. The returned task ends when the final block drains.
            _fileTransmitterBlock.Complete();
            return _fileFinalProcessingBlock.Completion;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Computes recommended WCF client connection limit based on current host hardware. Since this function can fail if WMI
        /// will not be installed or query will fail because of the insufficient permissions it will return 10 as a fallback value (as WCF default value).
        /// But if execution of the code below will be succesful then the value of 12 connections per CPU core will be returned.
        /// </summary>
        /// <returns>Recommended number of WCF connections.</returns>
        private int GetRecommendedConnectionLimit()
        {
            // With 3 points per core times 4, this returns 12 connections per core; for example 8
            // cores give 96.
            try
            {
                // Get CPU number of cores.
                var coreCount = (from item in new ManagementObjectSearcher("Select * from Win32_Processor").Get().Cast<ManagementBaseObject>()
                                 select int.Parse(item["NumberOfCores"].ToString())).Sum();

                // Get performance point for one core.
                const Int32 performancePointPerCore = 3;

                // Return recommended connection number.
                return performancePointPerCore * 4 * coreCount;
            }
            catch (Exception exception)
            {
                // Any failure, such as missing WMI, a lack of permission or an unparsable core
                // count, falls back to 10.
                LoggingService.WriteMessageToLog(string.Format("ERROR: Class - {0} ; Method - {1};. Message : {2}.", this, MethodBase.GetCurrentMethod().Name, exception.Message));
                // This is default WCF limit
                return 10;
            }
        }
        #endregion

        #region Fields

        /// <summary>
        /// Maximum degree of parallelism for the <see cref="_fileTransmitterBlock"/> and <see cref="_fileFinalProcessingBlock"/>
        /// configuration options.
        /// </summary>
        protected const int MAX_DEGREE_OF_PARALLELISM = 1000;
        /// <summary>
        /// Maximum bounded capacity for the <see cref="_fileTransmitterBlock"/> and <see cref="_fileFinalProcessingBlock"/>
        /// configuration options.
        /// </summary>
        protected const int MAX_BOUNDED_CAPACITY = 100000;
        /// <summary>
        /// MaxMessagesPerTask configuration option for the <see cref="_fileTransmitterBlock"/> and <see cref="_fileFinalProcessingBlock"/>.
        /// </summary>
        protected const int MAX_MESSAGES_PER_TASK = 50;

        /// <summary>
        /// Specifies the asynchronous file downloading block.
        /// </summary>
        protected TransformBlock<PostOfficeFile, PostOfficeFile> _fileTransmitterBlock;
        /// <summary>
        /// Specifies the asynchronous final file processing block.
        /// </summary>
        protected ActionBlock<PostOfficeFile> _fileFinalProcessingBlock;

        /// <summary>
        /// Specifies the list of files being transmitted. Must be cleaned up after completion to prevent infinite growing.
        /// </summary>
        protected IList<string> _transmittedFileIds;

        /// <summary>
        /// Guards _transmittedFileIds so that the duplicate check and the Post happen as one step.
        /// </summary>
        protected readonly object _newFilesSyncContext = new object();

        /// <summary>
        /// Runs on up to MAX_DEGREE_OF_PARALLELISM threads at once, so implementations must be
        /// thread-safe.
        /// </summary>
        protected abstract PostOfficeFile TransmitFileHandler(PostOfficeFile file);

        protected abstract void FinalFileProcessingHandler(PostOfficeFile file);

        #endregion

    }
}
