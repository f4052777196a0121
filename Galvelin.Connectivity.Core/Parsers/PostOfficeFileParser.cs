/*
 * Parses a post office search response, a Files root holding File elements, into file metadata
 * records. Empty input gives an empty list without parsing. Any failure while parsing the XML or
 * converting an attribute is wrapped in InvalidPoResponseException. Transaction dates are read
 * with a fixed day-first pattern under the given culture, or en-GB when none is given.
 */
using Galvelin.Connectivity.Common.Entities;
using Galvelin.Connectivity.Common.Extensions;
using Galvelin.Connectivity.Core.Parsers.Exceptions;
using Galvelin.Common.Templates;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Xml.Linq;

namespace Galvelin.Connectivity.Core.Parsers
{
    internal static class PostOfficeFileParser
    {
        public static IList<SearchFileMetaData> Parse(string xmlData, CultureInfo cultureInfo = null)
        {
            if (xmlData.IsNullOrEmpty())
            {
                return new List<SearchFileMetaData>();
            }

            try
            {
                if (cultureInfo == null)
                {
                    cultureInfo = new CultureInfo(DEFAULT_CULTURE);
                }
                // Elements on the document only matches the root, so a root not named Files yields
                // an empty list. File names are passed through EncodeFileNameInSearchResponse
                // before parsing and are HTML-decoded when read.
                var xFiles = XDocument.Parse(xmlData.EncodeFileNameInSearchResponse()).Elements(XML_FILES).ToList();
                if (xFiles.IsNullOrEmpty())
                {
                    return new List<SearchFileMetaData>();
                }
                // Each child of Files becomes one record. A missing attribute, a non-numeric
                // RecordCount or a malformed date throws inside the projection. ToList forces the
                // evaluation here, so the exception is caught below.
                return xFiles.Elements().Select(x => new SearchFileMetaData
                {
                    Id = x.Attribute(XML_FILE_ID).Value,
                    Name = HttpUtility.HtmlDecode(x.Attribute(XML_FILE_NAME).Value),
                    SenderId = x.Attribute(XML_SENDER_ID).Value,
                    ReceiverId = x.Attribute(XML_RECEIVER_ID).Value,
                    RecordCount = int.Parse(x.Attribute(XML_RECORD_COUNT).Value),
                    IsDownloaded = bool.Parse(x.Attribute(XML_IS_DOWNLOADED).Value),
                    TransactionDate = DateTime.ParseExact(
                        s: x.Attribute(XML_TRANSACTION_DATE).Value,
                        format: "dd/MM/yyyy HH:mm",
                        provider: cultureInfo)
                }).ToList();
            }
            catch (Exception ex)
            {
                // The original failure is kept as the inner exception for diagnosis.
                throw new InvalidPoResponseException(ex);
            }
        }

        //<Files>
        //  <File FileID="fdffdb57218741b882b95b75e22231df" 
        //        FileName="DX557_7080256_CTEDX557_7080256_CTE_20071101085319.xml" 
        //        SenderID="2363" 
        //        ReceiverID="5601" 
        //        RecordCount="5" 
        //        IsDownloaded="false" 
        //        TransactionDate="16/09/2014 12:28" 
        //        FileType="Transaction File" />
        //</Files>
        private static readonly string XML_FILES = "Files";
        /// <summary>
        /// Attribute names read from each File element.
        /// </summary>
        private static readonly string XML_FILE_ID = "FileID";
        private static readonly string XML_FILE_NAME = "FileName";
        private static readonly string XML_SENDER_ID = "SenderID";
        private static readonly string XML_RECEIVER_ID = "ReceiverID";
        private static readonly string XML_RECORD_COUNT = "RecordCount";
        private static readonly string XML_IS_DOWNLOADED = "IsDownloaded";
        private static readonly string XML_TRANSACTION_DATE = "TransactionDate";
        /// <summary>
        /// Culture used when the caller passes none. It goes only into the date parse.
        /// </summary>
        private static readonly string DEFAULT_CULTURE = "en-GB";
    }
}
