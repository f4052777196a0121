using Galvelin.Common.Extensions;
using Galvelin.Connectivity.Common.Extensions;
using log4net.Core;
using System;

namespace Galvelin.Connectivity.Core.Entities
{
    /// <summary>
    /// This class holds the needed information to add a DRG to e-claim.
    /// </summary>
    public class AddDrgRequest
    {
        /// <summary>
        /// The original file name responsible for this claim be in e-claim.
        /// </summary>
        public string OriginalFileName { get; private set; }

        /// <summary>
        /// The original file content to be send to e-claim . for DRG this has to be pdf file and for FQ it is TIFF image 
        /// </summary>
        public byte[] OriginalFileContent { get; private set; }


        /// <summary>
        /// This is used only when adding DRG to e-claim. If the base rate is Zero or negative value this will be ignored in favor of the d default base rate value.
        /// </summary>
        public decimal BaseRate { get; private set; }

        /// <summary>
        /// Initializes a new <see cref="AddDrgRequest"/>
        /// </summary>
        /// <param name="originalFileName">The original file name tested as e-claim and got a DRG </param>
        /// <param name="originalFileContent">the original file content e-claim DRG result</param>
        /// <param name="baseRate">OPTIONAL: the base rate to use if any rule has been applied, if Zero or a negative value is specified then this will be ignored in favor of the default base rate</param>
        public AddDrgRequest(string originalFileName, byte[] originalFileContent, decimal baseRate)
        {
            // Whitespace-only names are rejected as well as null ones; the error is logged before
            // throwing.
            if (string.IsNullOrWhiteSpace(originalFileName))
            {
                FILE_NAME_IS_EMPTY.ToLog(Level.Error);
                throw new ArgumentNullException(FILE_NAME_IS_EMPTY);
            }

            originalFileContent.ThrowIfNull();

            // Empty content is accepted and only logged as a warning; null content throws.
            if (originalFileContent.Length == 0)
            {
                FILE_CONTENT_IS_EMPTY.ToLog(Level.Warn);
            }

            // A zero or negative base rate falls back to 8500, so BaseRate is always positive.
            if (baseRate <= 0)
            {
                baseRate = DEFAULT_BASE_RATE;
            }

            OriginalFileName = originalFileName;
            OriginalFileContent = originalFileContent;
            BaseRate = baseRate;
        }

        #region Error Messages
        private static readonly string FILE_NAME_IS_EMPTY = $"File name is empty.File name should be provided when adding DRF to e-claim";
        private static readonly string FILE_CONTENT_IS_EMPTY = "File content is empty!";
        private static readonly decimal DEFAULT_BASE_RATE = 8500;
        #endregion
    }
}
