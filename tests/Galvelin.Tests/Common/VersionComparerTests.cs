/*
 * Checks that VersionComparer orders dotted versions part by part, and that it returns zero for
 * identical strings.
 */
using Galvelin.Common;
using Xunit;

namespace Galvelin.Tests.Common
{
    public class VersionComparerTests
    {
        [Fact]
        public void VersionsAreComparedPartByPart()
        {
            var comparer = new VersionComparer();

            Assert.True(comparer.Compare("1.10", "2.0") < 0);
            // Leading parts 2.0 match, so the extra parts are expected to make the longer version
            // greater.
            Assert.True(comparer.Compare("2.0.0.1", "2.0") > 0);
            Assert.Equal(0, comparer.Compare("3.20.2020.1001", "3.20.2020.1001"));
        }
    }
}
