/*
 * DefaultCode entry with a non-nullable decimal Weight that is zero unless set.
 */
namespace Falcon
{
    using Galvelin.Common;

    public class DohDrgCodeV2012Q2 : DefaultCode
    {
        public decimal Weight { get; set; }
    }
}
