/*
 * Name holder that, on each assignment, keeps a trimmed original, a transformed name and a further
 * optimized form that CheckName matches against.
 */
using System;
using System.Collections.Generic;
using Galvelin.Submission.Extensions;

namespace Galvelin.Submission.Entities.Excel
{
    public class NameInfo
    {
        private string _name;
        /// <summary>
        /// Names are mandatory unless a caller switches this off.
        /// </summary>
        public bool IsMandatory { get; set; } = true;
        public virtual string Name
        {
            get { return _name; }
            set
            {
                // Assigning null throws here, because Trim is called on the value.
                OriginalName = value.Trim();
                _name = value.ToTextOnly();
                OptimizedName = _name.ToOptimizedName();
            }
        }

        public string OriginalName { get; private set; }
        public string OptimizedName { get; set; }
        public List<string> AlternativeNames { get; set; }
        public List<string> OptimizedAlternativeNames { get; set; }

        public bool CheckName(string text)
        {
            // Exact ordinal, case-sensitive match on the optimized form only; alternative names
            // are not consulted and an unset name never matches.
            return OptimizedName != null && String.Compare(OptimizedName, text, StringComparison.Ordinal) == 0;
        }
    }
}
