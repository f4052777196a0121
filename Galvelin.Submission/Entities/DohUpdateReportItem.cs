/*
 * Builds a side-by-side record of one member's data before and after a change. The constructor
 * reads the same fields from two DohRootObject instances, fills one DohUpdateReportElement for
 * each, and keys the pair by the original's member id, so Original.Items and Doh.Items line up
 * index by index.
 */
using Galvelin.Connect;

// ReSharper disable InconsistentNaming

namespace Galvelin.Submission.Entities
{
    public class DohUpdateReportItem
    {
        public string MemberId;
        public DohUpdateReportElement Original;
        public DohUpdateReportElement Doh;

        /// <summary>
        /// Member is the only part of either argument read through a null-conditional; every other
        /// field has its Value read directly.
        /// </summary>
        public DohUpdateReportItem(DohRootObject original, DohRootObject modified)
        {
            // A missing Member on the original leaves MemberId null; the modified object's member
            // id is not used.
            MemberId = original.Member?.Id.Value;
            Original = new DohUpdateReportElement
            {
                EmiratesIdNumber = original.Member?.EmiratesIdNumber.Value,
                UnifiedNumber = original.UnifiedNumber.Value,
                PassportNumber = original.PassportNumber.Value,
                FirstNameEn = original.FirstNameEn.Value,
                MiddleNameEn = original.MiddleNameEn.Value,
                LastNameEn = original.LastNameEn.Value,
                FirstNameAr = original.FirstNameAr.Value,
                MiddleNameAr = original.MiddleNameAr.Value,
                LastNameAr = original.LastNameAr.Value
            };
            // Birth date, nationality and city code are assigned only when the source value is
            // non-null, leaving their slots null otherwise; when Member is null the ?. test yields
            // null, the branch is skipped, and Member.BirthDate is never reached.
            if (original.Member?.BirthDate.Value != null)
            {
                Original.BirthDate = original.Member.BirthDate.Value;
            }

            if (original.NationalityCode.Value != null)
            {
                Original.NationalityCode = original.NationalityCode.Value;
            }

            if (original.CityCode.Value != null)
            {
                Original.CityCode = original.CityCode.Value;
            }

            // The modified side goes through the same steps in the same order, so each slot of Doh
            // holds the counterpart of the same slot in Original.
            Doh = new DohUpdateReportElement
            {
                EmiratesIdNumber = modified.Member?.EmiratesIdNumber.Value,
                UnifiedNumber = modified.UnifiedNumber.Value,
                PassportNumber = modified.PassportNumber.Value,
                FirstNameEn = modified.FirstNameEn.Value,
                MiddleNameEn = modified.MiddleNameEn.Value,
                LastNameEn = modified.LastNameEn.Value,
                FirstNameAr = modified.FirstNameAr.Value,
                MiddleNameAr = modified.MiddleNameAr.Value,
                LastNameAr = modified.LastNameAr.Value
            };
            if (modified.Member?.BirthDate.Value != null)
            {
                Doh.BirthDate = modified.Member.BirthDate.Value;
            }

            if (modified.NationalityCode.Value != null)
            {
                Doh.NationalityCode = modified.NationalityCode.Value;
            }

            if (modified.CityCode.Value != null)
            {
                Doh.CityCode = modified.CityCode.Value;
            }
        }
    }
}
