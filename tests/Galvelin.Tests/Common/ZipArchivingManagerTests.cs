/*
 * Zips bytes under an entry name and unzips them, checking that both the bytes and the name, which
 * comes back through the out parameter, are unchanged.
 */
using System.Text;
using Galvelin.Common.Services.ZipArchivingService;
using Xunit;

namespace Galvelin.Tests.Common
{
    public class ZipArchivingManagerTests
    {
        [Fact]
        public void ZippedContentUnzipsToSameBytesAndEntryName()
        {
            var content = Encoding.UTF8.GetBytes("<Claim.Submission>payload</Claim.Submission>");

            var zipped = ZipArchivingManager.ZipContent(content, "claims.xml");
            var unzipped = ZipArchivingManager.UnzipContent(zipped, out var name);

            Assert.Equal(content, unzipped);
            Assert.Equal("claims.xml", name);
        }
    }
}
