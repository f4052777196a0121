/*
 * Splits a transaction into its root objects and uploads each one alone as a test transaction. It
 * then regroups the root objects into a valid transaction and a failed transaction, depending on
 * whether each upload succeeded. SplitTransaction drives the flow: UploadTransactions runs the
 * uploads in parallel into concurrent collections, and PrepareTransaction folds each group into
 * one transaction named with a _Valid or _Failed postfix and the original disposition flag.
 * SetTransactionContent then regenerates each group's XML, zipping it when the original file had a
 * zip extension. Transactions are built per post office family, and unsupported types throw.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Galvelin.Common.Extensions;
using Galvelin.Common.Primitives;
using Galvelin.Common.Services.ZipArchivingService;
using Galvelin.Common.Templates;
using Galvelin.Connect;
using Galvelin.Connect.Obtatia;
using Galvelin.Connect.Obtatia.Transactions;
using Galvelin.Connect.Entities;
using Galvelin.Connect.Services.Extensions;
using Galvelin.Connectivity.Common.Entities;
using Galvelin.Connectivity.Core.Connectors;
using Galvelin.Connectivity.Core.Entities;
using Galvelin.Connectivity.Core.Services.Interfaces;
using Galvelin.Connect.Aladdin.Services.Xml.Generators;
using Galvelin.Connect.Aladdin.Transactions;
using Galvelin.Connect.Services.Obtatia;
using Galvelin.Connect.Services.Obtatia.Repositories.Xml.Generators;
using Galvelin.Connect.Services.Repositories.Xml;
using Galvelin.Connect.Services.Repositories.Xml.Generators;
using Galvelin.Connect.Transactions;

namespace Galvelin.Connectivity.Core.Splitters
{
    public class TransactionSplitter : ITransactionSplitter
    {
        /// <summary>
        /// Passing this postfix to GetTransactionName replaces the name entirely with a GUID and a
        /// .zip extension.
        /// </summary>
        private static readonly string TEST_POSTFIX = "Test";
        private static readonly string VALID_POSTFIX = "Valid";
        private static readonly string FAILED_POSTFIX = "Failed";

        /// <summary>
        /// Used for the per-root-object test uploads. The XML factory builds the content generator
        /// for each login.
        /// </summary>
        private readonly IPostOfficeConnector _connector;
        private readonly IXmlEnvironmentFactory _xmlFactory;


        public TransactionSplitter(IPostOfficeConnector connector, IXmlEnvironmentFactory factory)
        {
            connector.ThrowIfNull();
            factory.ThrowIfNull();

            _connector = connector;
            _xmlFactory = factory;
        }

        public SplitTransactionResponse SplitTransaction(PostOfficeLogin login, PostOfficeTransaction transaction, bool isFailedResponseSaved = false)
        {
            transaction.ThrowIfNull();
            login.ThrowIfNull();

            // The original flag goes to the regrouped transactions, while the individual test
            // uploads get a test flag instead.
            var dispositionFlag = transaction.DispositionFlag;
            var isNeedToZipContent = false;

            // A .zip file name means the regrouped valid and failed transactions are zipped as
            // well.
            if (Path.GetExtension(transaction.TransactionFileName).GetFileExtensionType() == FileExtensionType.Zip)
            {
                isNeedToZipContent = true;
            }

            var resultTuille = UploadTransactions(login, transaction, isFailedResponseSaved);
            // Item1 holds the root objects that uploaded successfully and Item2 those that failed.
            // An empty group makes PrepareTransaction return null, which SetTransactionContent
            // then skips.
            var validPostOfficeTransaction = PrepareTransaction(login, resultTuille.Item1, GetTransactionName(transaction, VALID_POSTFIX), dispositionFlag);
            var failedPostOfficeTransaction = PrepareTransaction(login, resultTuille.Item2, GetTransactionName(transaction, FAILED_POSTFIX), dispositionFlag);

            // we need to re-set content again and content for transaction has to be 
            // assigned after upload of each transaction
            SetTransactionContent(login, validPostOfficeTransaction, isNeedToZipContent);
            SetTransactionContent(login, failedPostOfficeTransaction, isNeedToZipContent);

            var response = new SplitTransactionResponse();

            response.OriginalTransaction = transaction;
            // With no postfix, only the file name and extension are rebuilt, so "in/claims.xml"
            // becomes "claims.xml". This assignment changes the caller's transaction object, which
            // OriginalTransaction refers to.
            response.OriginalTransaction.TransactionFileName = GetTransactionName(transaction, null);
            response.ValidTransaction = validPostOfficeTransaction;
            response.FailedTransaction = failedPostOfficeTransaction;
            // Empty unless isFailedResponseSaved was true.
            response.FailedResponses = resultTuille.Item3;

            return response;
        }

        protected string GetTransactionName(PostOfficeTransaction transaction, string postfix)
        {
            // A missing name gives null for every postfix, including the test postfix.
            if (string.IsNullOrWhiteSpace(transaction.TransactionFileName))
            {
                return null;
            }

            // For example, "claims.xml" with "Valid" becomes "claims_Valid.xml".
            var newPostfix = string.IsNullOrWhiteSpace(postfix) ? "" : "_" + postfix;
            var result = Path.GetFileNameWithoutExtension(transaction.TransactionFileName);
            var extension = Path.GetExtension(transaction.TransactionFileName);

            result += newPostfix;

            // For the test postfix the computed name is discarded. Each call returns a fresh GUID
            // with ".zip", so every parallel upload gets its own file name.
            if(postfix == TEST_POSTFIX)
            {
                result = Guid.NewGuid().ToString();
                extension = ".zip";
            }
            
            return result + extension;
        }

        protected Sourceable<string, DispositionFlagEnum> GetTestDispositionFlag(PostOfficeLogin login)
        {
            // The three staging environment types get VerificationTest, and every other type gets
            // CoreTest.
            if (login.PostOfficeType != PostOfficeEnvironmentTypeEnum.HaadStaging2 &&
                login.PostOfficeType != PostOfficeEnvironmentTypeEnum.ObtatiaStaging &&
                login.PostOfficeType != PostOfficeEnvironmentTypeEnum.KsaStaging)
            {
                return DispositionFlagEnum.CoreTest.ToSourceableEnum();
            }
            else
            {
                return DispositionFlagEnum.VerificationTest.ToSourceableEnum();
            }
        }

        private Tuple<IList<PostOfficeTransaction>, IList<PostOfficeTransaction>, IDictionary<string, UploadResponse>> UploadTransactions(PostOfficeLogin login, PostOfficeTransaction transaction, bool isFailedResponseSaved)
        {
            var rootObjects = transaction.RootObjects;

            // With no root objects, nothing is uploaded and all three results are empty.
            if(rootObjects.IsNullOrEmpty())
            {
                return new Tuple<IList<PostOfficeTransaction>, IList<PostOfficeTransaction>, IDictionary<string, UploadResponse>>(new List<PostOfficeTransaction>(), new List<PostOfficeTransaction>(), new Dictionary<string, UploadResponse>());
            }

            var validTransactions = new ConcurrentBag<PostOfficeTransaction>();
            var failedTransactions = new ConcurrentBag<PostOfficeTransaction>();
            var failedResponses = new ConcurrentDictionary<string, UploadResponse>();
            
            // The loop bodies run concurrently, so results go into concurrent collections. Their
            // order need not match the order of RootObjects.
            Parallel.ForEach(transaction.RootObjects, (rootObject) =>
            {
                // Each root object is wrapped in its own single-object transaction.
                var newPostOfficeTransaction = CreateNewTransaction(login, transaction, rootObject, GetTransactionName(transaction, TEST_POSTFIX));

                newPostOfficeTransaction.DispositionFlag = GetTestDispositionFlag(login);
                newPostOfficeTransaction.TransactionDate = transaction.TransactionDate;
                // Test uploads are always zipped, which matches the .zip name given by the test
                // postfix.
                var response = UploadSingleTransaction(login, newPostOfficeTransaction, validTransactions, failedTransactions, true);

                if(isFailedResponseSaved && !response.IsSuccess)
                {
                    // Keyed by root object id, so if ids repeat, only the first failing response
                    // recorded for that id is kept.
                    failedResponses.TryAdd(rootObject.Id.Value, response);
                }
            });

            return new Tuple<IList<PostOfficeTransaction>, IList<PostOfficeTransaction>, IDictionary<string, UploadResponse>>(validTransactions.ToList(), failedTransactions.ToList(), failedResponses);
        }

        private PostOfficeTransaction CreateNewTransaction(PostOfficeLogin login, PostOfficeTransaction transaction, RootObject rootObject, string transactionName)
        {
            if (login.PostOfficeType.IsHaadEnvironment())
            {
                // The root object is cast with "as" to the family's own type before the
                // transaction is built.
                return DohPostOfficeTransaction.CreateTransaction(transaction.TransactionType, transaction.SenderId, transaction.ReceiverId, transaction.DispositionFlag, rootObject as DohRootObject, transactionName);
            }
            else if(login.PostOfficeType.IsObtatiaEnvironment())
            {
                return ObtatiaPostOfficeTransaction.CreateTransaction(transaction.TransactionType, transaction.SenderId, transaction.ReceiverId, transaction.DispositionFlag, rootObject as ObtatiaRootObject, transactionName);
            }
            else if(login.PostOfficeType.IsKsaEnvironment())
            {
                return KsaPostOfficeTransaction.CreateTransaction(transaction.TransactionType, transaction.SenderId, transaction.ReceiverId, transaction.DispositionFlag, rootObject as Galvelin.Connect.Aladdin.KsaRootObject, transactionName);
            }
            else
            {
                // Inside the Parallel.ForEach in UploadTransactions, this exception reaches the
                // caller wrapped in an AggregateException.
                throw new ArgumentException($"The PostOfficeType '{login.PostOfficeType.ToPostOfficeEnvironmentTypeAsString()}' is not supported for splitting logic.");
            }
        }

        private UploadResponse UploadSingleTransaction(PostOfficeLogin login, PostOfficeTransaction transaction, ConcurrentBag<PostOfficeTransaction> validTransactions, ConcurrentBag<PostOfficeTransaction> failedTransactions, bool isArchived = false)
        {
            // The file name and content must be set before the upload, because the upload settings
            // are read from them.
            SetTransactionContent(login, transaction, isArchived);

            var response = _connector.UploadTransaction(login, new UploadingSettings(transaction.TransactionFileName, transaction.TransactionFileContent));

            // A null response is treated as a failure.
            if (response != null && response.IsSuccess)
            {
                validTransactions.Add(transaction);
            }
            else
            {
                failedTransactions.Add(transaction);
            }

            return response;
        }

        private void SetTransactionContent(PostOfficeLogin login, PostOfficeTransaction transaction, bool isArchived = false)
        {
            if(transaction == null)
            {
                return;
            }
            
            // Content is generated from the transaction's current root objects. That is why
            // SplitTransaction calls this only after PrepareTransaction has finished grouping.
            var transactionFile = _xmlFactory.CreateXmlGeneratorFactory(login).GetPostOfficeFile(transaction, "Connectivity Framework", null);

            // When zipped, the archive entry takes the file name with an .xml extension, so
            // "claims_Valid.zip" holds "claims_Valid.xml".
            transaction.TransactionFileContent = isArchived ? ZipArchivingManager.ZipContent(transactionFile.Content, Path.ChangeExtension(transaction.TransactionFileName, ".xml")) : transactionFile.Content;
        }

        private PostOfficeTransaction PrepareTransaction(PostOfficeLogin login, IList<PostOfficeTransaction> listOfTransactions, string transactionName, Sourceable<string, DispositionFlagEnum> dispositionFlag)
        {
            PostOfficeTransaction result = null;

            foreach (var transaction in listOfTransactions)
            {
                // Each transaction here was built from one root object in UploadTransactions, so
                // First returns that object.
                var rootObject = transaction.RootObjects.First();
                
                if (result == null)
                {
                    // CreateNewTransaction copies the flag from the source transaction, so setting
                    // it first gives the combined transaction the original flag instead of the
                    // test one.
                    transaction.DispositionFlag = dispositionFlag;
                    result = CreateNewTransaction(login, transaction, rootObject, transactionName);
                    // Every per-object transaction copied the original's date, so taking it from
                    // the first one is enough.
                    result.TransactionDate = transaction.TransactionDate;
                }
                else
                {
                    // Later root objects are appended to the first one's transaction. An empty
                    // list leaves the result null.
                    result.AddRootObject(rootObject);
                }
            }

            return result;
        }
    }
}
