using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks.Dataflow;
using System.Xml.Linq;
using Galvelin.Common.Services;
using Galvelin.Common.Extensions;

namespace Galvelin.Connect.Services.Connectivity
{
    /// <summary>
    /// Asynchronous file receiving and delivery engine.
    /// </summary>
    public abstract class DownloadService : FileTransmitter
    {
        #region Private readonly const fields

        /// <summary>
        /// Attribute names expected on each File element of the SearchFiles response.
        /// </summary>
        private const string XML_NODE_FILE = "File";
        private const string XML_NODE_FILE_ID = "FileID";
        private const string XML_NODE_FILE_NAME = "FileName";
        private const string XML_NODE_SENDER_ID = "SenderID";
        private const string XML_NODE_RECEIVER_ID = "ReceiverID";
        private const string XML_NODE_TRANSACTION_DATE = "TransactionDate";
        private const string XML_NODE_RECORD_COUNT = "RecordCount";
        private const string XML_NODE_IS_DOWNLOADED = "IsDownloaded";
        private const string XML_NODE_REFERENCE_NUMBER = "RefNo";

        #endregion

        #region Private, Instance Fields

        /// <summary>
        /// Defines flag for busy state of parsing files list. It prevents continious downloading files list 
        /// while previous list is not processed yet. It could happen in a situation, when queue is overloaded 
        /// or application is being shutdown while parsing is being executed. 
        /// </summary>
        private bool _busyParsingFilesList;

        /// <summary>
        /// Limits maximum new files count within one block. It also being a maximum asynchronous downloads count.
        /// </summary>
        private readonly int _maximumDownloadingFilesNumber;

        #endregion

        #region Constructors

        /// <summary>
        /// maximumDownloadingFilesNumber caps the pending input or output count before a new search
        /// is skipped.
        /// </summary>
        protected DownloadService(CancellationTokenSource downloadServiceCancellationTokenSource, int maximumDownloadingFilesNumber = 10000) : base(downloadServiceCancellationTokenSource)
        {
            _busyParsingFilesList = false;

            #region Initialization

            _maximumDownloadingFilesNumber = maximumDownloadingFilesNumber;
            #endregion
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Call this method to start downloading transactions from post office.
        /// </summary>
        public void DownloadTransactions()
        {
            // The flag is a plain, unsynchronized bool, so it only stops re-entry from sequential
            // callers such as a timer tick that finds a run still going.
            if (_busyParsingFilesList)
                return;
            
            try
            {
                _busyParsingFilesList = true;

                // A new search is skipped while either side of the transmitter block holds at
                // least the maximum, so the backlog is not allowed to grow.
                if (_fileTransmitterBlock.InputCount >= _maximumDownloadingFilesNumber
                    || _fileTransmitterBlock.OutputCount >= _maximumDownloadingFilesNumber)
                {
                    LoggingService.Log.InfoFormat("Pending files input count ({0}) and/or output count ({1}) has reached maximum {2}.", 
                        _fileTransmitterBlock.InputCount, 
                        _fileTransmitterBlock.OutputCount,
                        _maximumDownloadingFilesNumber);
                    return;
                }

                // 1) Search for one or more files
                var filesXml = SearchFiles();

                // A null, empty or whitespace response means there is nothing to do, and it is not
                // treated as an error.
                if (string.IsNullOrWhiteSpace(filesXml))
                {
                    LoggingService.Log.Info(@"Search function found no new files on Post Office.");
                    return;
                }
                // 2) Put files to list
                // 2.1) Create xml doc from result set
                var xmlDocument = XDocument.Parse(filesXml);
                if (xmlDocument.Root == null)
                    throw new Exception("Xml does not contain root note.");

                // Only File elements directly under the root are read; deeper or differently named
                // elements are ignored.
                var availableFileElements = xmlDocument.Root.Elements(XML_NODE_FILE);
                
                int parsedFilesCount = 0;
                foreach (var fileElement in availableFileElements)
                {
                    // Create new file with a corresponding id
                    var postOfficeFile = CreatePostOfficeFile(fileElement);
                    // CreatePostOfficeFile as shown always returns an object, but a malformed
                    // attribute value can still throw out of it and abort the whole list.
                    if (postOfficeFile == null)
                    {
                        LoggingService.Log.InfoFormat("Post Office file failed to be created from xml element {0}.", fileElement);
                        continue;
                    }
                    parsedFilesCount++;

                    // Download file to hard-drive
                    lock (_newFilesSyncContext)
                    {
                        // Duplicate Ids from repeated searches are skipped while still listed, so
                        // a file waiting on the post office is not downloaded twice.
                        if (_transmittedFileIds.All(x => x != postOfficeFile.Id))
                        {
                            _transmittedFileIds.Add(postOfficeFile.Id);
                            _fileTransmitterBlock.Post(postOfficeFile);
                        }
                    }
                }

                LoggingService.Log.InfoFormat("Post Office returned {0} files. Files being processed: {1}. Files in download block (IN/OUT): {2}/{3}. Files in the final block: {4}.",
                    parsedFilesCount, 
                    _transmittedFileIds.Count, 
                    _fileTransmitterBlock.InputCount, _fileTransmitterBlock.OutputCount,
                    _fileFinalProcessingBlock.InputCount);
            }
            catch (Exception exception)
            {
                LoggingService.Log.Error(exception.ToString());
                throw;
            }
            finally
            {
                // The flag is reset on every exit path, including the early returns and thrown
                // exceptions.
                _busyParsingFilesList = false;
            }
        }

        #endregion

        #region Non-Public Methods

        /// <summary>
        /// Missing attributes become null. The date must match "dd/MM/yyyy HH:mm" and every new
        /// file starts with DispositionFlag O.
        /// </summary>
        private PostOfficeFile CreatePostOfficeFile(XElement fileElement)
        {
            return new PostOfficeFile
                {
                    Id = GetAttributeValue(fileElement.Attribute(XML_NODE_FILE_ID)),
                    Name = GetAttributeValue(fileElement.Attribute(XML_NODE_FILE_NAME)),
                    SenderId = GetAttributeValue(fileElement.Attribute(XML_NODE_SENDER_ID)),
                    ReceiverId = GetAttributeValue(fileElement.Attribute(XML_NODE_RECEIVER_ID)),
                    TransactionDate = GetAttributeValue(fileElement.Attribute(XML_NODE_TRANSACTION_DATE)).ToNullableDateTime("dd/MM/yyyy HH:mm"),
                    RecordCount = GetAttributeValue(fileElement.Attribute(XML_NODE_RECORD_COUNT)).ToNullableInteger(),
                    DispositionFlag = DispositionFlagEnum.O,
                    IsDownloaded = GetAttributeValue(fileElement.Attribute(XML_NODE_IS_DOWNLOADED)).ToNullableBoolean(),
                    ReferenceNumber = GetAttributeValue(fileElement.Attribute(XML_NODE_REFERENCE_NUMBER))
                };
        }

        private string GetAttributeValue(XAttribute attribute)
        {
            return attribute != null ? attribute.Value.Clear() : null;
        }

        /// <summary>
        ///     Search for available files. Response must contain a root element with a list of File elements
        ///     which must at least contain the following attributes:
        ///     FileID, FileName, SenderID, ReceiverID, TransactionDate, RecordCount, IsDownloaded, RefNo.
        /// </summary>
        /// <returns>Xml with the list of available files.</returns>
        protected abstract string SearchFiles();

        #endregion
    }
}
