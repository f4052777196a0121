/*
 * Breaks oversize claim submission transactions into several smaller ones. Split rebuilds each
 * group's transaction list: every file is read, unzipped when named .zip, and decoded as UTF-8,
 * then compared with a limit chosen by the post office type given earlier through
 * SetPostOfficeType. A file at or over the limit is cut at the claim markers, and each claim's
 * text length is paired with the root object at the same index. SplitNewTransactions then packs
 * those pairs into new transactions that take the original's place in its group.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Galvelin.Common.Services.ZipArchivingService;
using Galvelin.Common.Templates;
using Galvelin.Connect.Services.Extensions;
using Galvelin.Connect.Transactions;
using Galvelin.Submission.Enums;
using Galvelin.Submission.Repositories;
using Galvelin.Submission.Repositories.Interfaces;
using Galvelin.Submission.Services.Interfaces;

namespace Galvelin.Submission.Services.Transactions.Split
{
    public class TransactionSplitter : ITransactionSplitter
    {
        /// <summary>
        /// Claim boundaries are matched as exact text, with a two-space indent and CRLF, so a file
        /// formatted another way yields no claims and stays whole.
        /// </summary>
        private const string _claimStart = "  <Claim>\r\n";
        private const string _claimEnd = "  </Claim>\r\n";
        /// <summary>
        /// The limits are 6 and 4 MiB, but they are compared with character counts of the decoded
        /// text, not byte counts.
        /// </summary>
        private const int _dohMaxXmlFileSize = 6291456;
        private const int _obtatiaMaxXmlFileSize = 4194304;

        /// <summary>
        /// Holds the enum's default value until SetPostOfficeType is called; it must be set before
        /// Split for a Doh or Obtatia limit to apply.
        /// </summary>
        private OrganizationType _postOfficeType;

        public void SetPostOfficeType(OrganizationType postOfficeType)
        {
            _postOfficeType = postOfficeType;
        }

        /// <summary>
        /// Only the three claim submission types are handled; any other type, or a null repository,
        /// returns with nothing changed.
        /// </summary>
        public void Split(ITransactionsRepository transactionsRepository, SubTransactionTypeEnum transactionType, IValidationErrorsRepository errors)
        {
            if (transactionType != SubTransactionTypeEnum.DohClaimSubmission && transactionType != SubTransactionTypeEnum.DohClaimSubmissionPrirotia && transactionType != SubTransactionTypeEnum.ObtatiaClaimSubmission)
            {
                return;
            }

            if (transactionsRepository == null)
            {
                return;
            }

            foreach (TransactionsRepositoryGroup transactionGroup in transactionsRepository.Groups)
            {
                List<PostOfficeTransaction> transactions = transactionGroup.Transactions;
                // The group's list is replaced by an empty one before the saved list is walked, so
                // each transaction is re-added in order, either whole or as its split pieces.
                transactionGroup.Transactions = new List<PostOfficeTransaction>();

                foreach (PostOfficeTransaction transaction in transactions)
                {
                    string xmlContent = GetXmlFile(transaction);
                    // A transaction with no readable file is not re-added, so it drops out of the
                    // group.
                    if (xmlContent.IsNullOrEmpty())
                    {
                        continue;
                    }

                    SplitTransactionInfo splitInfo = GetTransactionSplitInfo(xmlContent, transaction);
                    // Null means the text is under the limit or holds no claims, so the original
                    // transaction is kept unchanged.
                    if (splitInfo == null)
                    {
                        transactionGroup.Transactions.Add(transaction);
                        continue;
                    }

                    foreach (PostOfficeTransaction newTransaction in SplitTransaction(transaction, splitInfo, transactionType))
                    {
                        transactionGroup.Transactions.Add(newTransaction);
                    }
                }
            }
        }

        /// <summary>
        /// Doh maps to 6291456 and Obtatia to 4194304; any other type returns 0.
        /// </summary>
        public int GetMaxXmlFileSize()
        {
            switch (_postOfficeType)
            {
                case OrganizationType.Doh:
                {
                    return _dohMaxXmlFileSize;
                }
                case OrganizationType.Obtatia:
                {
                    return _obtatiaMaxXmlFileSize;
                }
            }

            return 0;
        }

        private static string GetXmlFile(PostOfficeTransaction transaction)
        {
            // Returns null when the file name is empty or there is no content, which Split treats
            // as nothing to read.
            if (transaction.TransactionFileName.IsNullOrEmpty() || transaction.TransactionFileContent == null)
            {
                return null;
            }

            byte[] bytes = transaction.TransactionFileContent;
            // Path.GetExtension takes the last dotted suffix and ToUpper makes the test
            // case-insensitive, so only names ending in .zip in any case are unzipped.
            if (Path.GetExtension(transaction.TransactionFileName)?.ToUpper() == ".ZIP")
            {
                bytes = ZipArchivingManager.UnzipContent(bytes);
            }

            return Encoding.UTF8.GetString(bytes, 0, bytes.Length);
        }

        private SplitTransactionInfo GetTransactionSplitInfo(string text, PostOfficeTransaction transaction)
        {
            // Length is counted in characters, so text exactly at the limit goes on to be split.
            if (text.Length < GetMaxXmlFileSize())
            {
                return null;
            }

            var splitInfo = new SplitTransactionInfo();

            // A header, three claims and a footer split into five pieces; the inner three become
            // claims, and the first and last give the header size.
            List<string> splittedXml = XmlSplit(text);
            List<string> claims = XmlGetClaims(splittedXml);
            if (claims.Count == 0)
            {
                return null;
            }

            splitInfo.HeaderSize = splittedXml.First().Length + splittedXml.Last().Length;
            // Claim i is paired with RootObjects[i], which relies on the claims in the text
            // appearing in the same order and number as RootObjects.
            for (int i = 0; i < claims.Count; i++)
            {
                var rootObjectInfo = new SplitRootObjectInfo
                {
                    Size = claims[i].Length,
                    RootObject = transaction?.RootObjects[i]
                };
                splitInfo.RootObjectsInfo.Add(rootObjectInfo);
            }

            return splitInfo;
        }

        /// <summary>
        /// The marker text is removed by the split, and the empty pieces left between a claim end
        /// and the next claim start are dropped.
        /// </summary>
        private static List<string> XmlSplit(string text)
        {
            return text.Split(new[] { _claimStart, _claimEnd }, System.StringSplitOptions.RemoveEmptyEntries).ToList();
        }

        private static List<string> XmlGetClaims(IList<string> elements)
        {
            var claims = new List<string>();
            // The first and last pieces are taken as the text before the first claim and after the
            // last; each inner piece is rewrapped in the markers, so its length includes them, and
            // is written back into the list as well.
            for (int i = 1; i < elements.Count - 1; i++)
            {
                string element = elements[i];
                element = element.Insert(0, _claimStart) + _claimEnd;
                elements[i] = element;
                claims.Add(element);
            }

            return claims;
        }

        private IEnumerable<PostOfficeTransaction> SplitTransaction(PostOfficeTransaction transaction, SplitTransactionInfo transactionInfo, SubTransactionTypeEnum transactionType)
        {
            var transactions = new SplitNewTransactions();
            foreach (SplitRootObjectInfo rootObjectInfo in transactionInfo.RootObjectsInfo)
            {
                // Every claim is packed under the source transaction's sender and receiver ids,
                // using the limit of the current post office type.
                transactions.AddRootObjectInfo(rootObjectInfo, transactionType, transaction.SenderId.Value, transaction.ReceiverId.Value, GetMaxXmlFileSize());
            }

            return transactions.GetTransactions();
        }
    }
}
