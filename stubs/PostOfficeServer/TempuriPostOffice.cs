// Stand-in for the KSA and the DHPO (OBTATIA) post offices (which can't be had here): the operations
// of the DoH post office stand-in (login and pwd first, the int result first) over a store of files
// per account of their own, under the XML namespace their clients use (http://tempuri.org/). Each
// serves only the operations its clients call; the DHPO answers an upload's error report as plain CSV.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace PostOfficeServer
{
    public class TempuriPostOffice : ISoapEndpoint
    {
        public const string KsaPath = "ksa/webservices.asmx";
        public const string DhpoPath = "dhpo/ValidateTransactions.asmx";
        public static readonly XNamespace Ns = "http://tempuri.org/";

        private readonly DohPostOffice _postOffice;
        private readonly HashSet<string> _operations;

        private TempuriPostOffice(PostOfficeStore store, bool zipReport, params string[] operations)
        {
            _postOffice = new DohPostOffice(store, zipReport);
            _operations = new HashSet<string>(operations);
        }

        public static TempuriPostOffice Ksa(PostOfficeStore store)
        {
            return new TempuriPostOffice(store, true, "UploadTransaction", "SearchTransactions", "DownloadTransactionFile");
        }

        public static TempuriPostOffice Dhpo(PostOfficeStore store)
        {
            return new TempuriPostOffice(store, false, "UploadTransaction", "SearchTransactions", "DownloadTransactionFile", "SetTransactionDownloaded");
        }

        public XElement Invoke(XElement operation)
        {
            if (operation.Name.Namespace != Ns || !_operations.Contains(operation.Name.LocalName))
            {
                throw new InvalidOperationException($"Operation '{operation.Name}' is not served.");
            }

            return Rename(_postOffice.Invoke(Rename(operation, Ns, DohPostOffice.Ns)), DohPostOffice.Ns, Ns);
        }

        /// <summary>
        /// A copy of the element with the names of one namespace moved to another.
        /// </summary>
        private static XElement Rename(XElement element, XNamespace from, XNamespace to)
        {
            var copy = new XElement(element);
            copy.DescendantsAndSelf().Attributes().Where(a => a.IsNamespaceDeclaration).Remove();
            foreach (var item in copy.DescendantsAndSelf().Where(e => e.Name.Namespace == from).ToList())
            {
                item.Name = to + item.Name.LocalName;
            }

            return copy;
        }
    }
}
