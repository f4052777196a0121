/*
 * Queues transactions for upload through the FileTransmitter pipeline. Each transaction becomes a
 * PostOfficeFile, and its Id is checked against the shared _transmittedFileIds list and recorded
 * under _newFilesSyncContext before the file is posted to the transmitter block. A file whose Id
 * is already listed is skipped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks.Dataflow;
using Galvelin.Common.Services;
using Galvelin.Connect.Services.Repositories.Xml.Generators;
using Galvelin.Connect.Transactions;

namespace Galvelin.Connect.Services.Connectivity
{
    public abstract class UploadService : FileTransmitter
    {
        #region Constructors and Destructors

        /// <inheritdoc />
        protected UploadService(CancellationTokenSource uploadServiceCancellationTokenSource)
            : base (uploadServiceCancellationTokenSource)
        {
        }

        #endregion

        #region Public Methods and Operators

        public void UploadTransaction(PostOfficeTransaction transaction, string callerProductName)
        {
            try
            {
                // Generate xml file content from transaction.
                var xmlGeneratorFactory = new XmlGeneratorFactory();
                // A new factory is built on every call.
                PostOfficeFile postOfficeFile = xmlGeneratorFactory.GetPostOfficeFile(transaction, callerProductName);
                // Download file to hard-drive. Can't use Parallel.For because it will not prevent two indentical parallel file creation.
                lock (_newFilesSyncContext)
                {
                    // Checking, adding and posting inside one lock means two calls with the same
                    // Id cannot both post. All scans the whole list each time.
                    if (_transmittedFileIds.All(x => x != postOfficeFile.Id))
                    {
                        _transmittedFileIds.Add(postOfficeFile.Id);
                        _fileTransmitterBlock.Post(postOfficeFile);
                    }
                }

                LoggingService.Log.InfoFormat("Files being processed: {0}. Files in download block (IN/OUT): {1}/{2}. Files in the final block: {3}.",
                    _transmittedFileIds.Count,
                    _fileTransmitterBlock.InputCount, _fileTransmitterBlock.OutputCount,
                    _fileFinalProcessingBlock.InputCount);
            }
            catch (Exception exception)
            {
                LoggingService.Log.Error(exception.ToString());
                throw;
            }
        }

        /// <summary>
        /// Uploads in list order, and a null or empty list does nothing. Because UploadTransaction
        /// rethrows, the first failure stops the loop while earlier files stay queued.
        /// </summary>
        public void UploadTransactions(IList<PostOfficeTransaction> transactions, string callerProductName)
        {
            if (transactions == null || transactions.Count <= 0)
                return;

            foreach (var transaction in transactions)
            {
                UploadTransaction(transaction, callerProductName);
            }
        }

        #endregion
    }
}
