/*
 * Entry shape used by most code types: on top of BaseCode it adds an optional price, four optional
 * dates, expiry text and a suggested replacement code.
 */
using System;

namespace Falcon
{
    public class DefaultCode: BaseCode
    {
        public decimal? Price { get; set; }

        public DateTime? ReleaseDate { get; set; }

        public DateTime? EffectiveDate { get; set; }

        public DateTime? GraceDate { get; set; }
        
        public DateTime? ExpiryDate { get; set; }

        public string ExpiryDescription { get; set; }

        public string SuggestedReplacementCode { get; set; }
    }
}
