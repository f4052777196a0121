/*
 * Normalises XML bytes. It decodes them with the detected encoding and makes any encoding
 * declaration name that encoding. It then cuts text outside the first '<' and last '>' and
 * re-encodes the result with that encoding's preamble. The response reports Ok, Fixed or
 * CouldNotFix.
 */
using Galvelin.Common.Templates;
using Galvelin.Connect.Services.Common.Contracts;
using System;
using System.Text;
using System.Text.RegularExpressions;

namespace Galvelin.Connect.Services.Common
{
    public class XmlRepairer : IXmlRepairer
    {
        private readonly IEncodingHelper _encodingHelper;

        public XmlRepairer(IEncodingHelper encodingHelper)
        {
            _encodingHelper = encodingHelper;
        }

        public XmlRepairResponse TryRepair(Byte[] content)
        {
            try
            {
                if (content.IsNullOrEmpty())
                    return new XmlRepairResponse(RepairStatus.CouldNotFix, content, "Empty content.");

                var encoding = _encodingHelper.DetectEncoding(content);
                if (encoding == null)
                    return new XmlRepairResponse(RepairStatus.CouldNotFix, content, "Unknown encoding.");

                var contentString = encoding.GetString(content, 0, content.Length);
                // Matches quoted values of two or more characters without spaces. BodyName, such
                // as utf-8 for UTF8, keeps the declaration in step with the bytes written below.
                var contentStringClean = Regex.Replace(contentString, @"encoding=""(.[^ ""]+)""",
                    match => "encoding=\"" + encoding.BodyName + "\"");

                var xmlIndex = contentStringClean.IndexOf('<');
                var xmlLastIndex = contentStringClean.LastIndexOf('>');

                contentStringClean = contentStringClean.Substring(xmlIndex, xmlLastIndex - xmlIndex + 1);
                // Only lengths are compared, so an untrimmed string whose rewritten declaration
                // kept its length returns the original bytes.
                if (contentStringClean.Length == contentString.Length) 
                    return new XmlRepairResponse(RepairStatus.Ok, content);

                var repairedPreamble = encoding.GetPreamble();
                var repairedBytes = encoding.GetBytes(contentStringClean);
                var repairedContent = new Byte[repairedPreamble.Length + repairedBytes.Length];

                Array.Copy(repairedPreamble, repairedContent, repairedPreamble.Length);
                Array.Copy(repairedBytes, 0, repairedContent, repairedPreamble.Length, repairedBytes.Length);

                return new XmlRepairResponse(RepairStatus.Fixed, repairedContent);
            }
            catch (Exception ex)
            {
                // Any failure ends here, including Substring throwing when there is no '<'.
                return new XmlRepairResponse(RepairStatus.CouldNotFix, content, ex.ToString());
            }
        }
    }

    /// <summary>
    /// Content holds the rebuilt bytes for Fixed and the input bytes otherwise. ErrorMessage is set
    /// only for CouldNotFix.
    /// </summary>
    public class XmlRepairResponse
    {
        public RepairStatus Status { get; }

        public Byte[] Content { get; }

        public String ErrorMessage { get; }

        public XmlRepairResponse(RepairStatus status, Byte[] content, String errorMessage = null)
        {
            Status = status;
            Content = content;
            ErrorMessage = errorMessage;
        }
    }

    public enum RepairStatus
    {
        Ok,
        Fixed,
        CouldNotFix
    }
}
