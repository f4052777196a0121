using System;
using System.Collections.Generic;
using System.Linq;

namespace Galvelin.Common
{
    public class VersionComparer : IComparer<string>
    {
        /// <summary>
        /// All digits are joined and compared as one number, so "1.2.3" becomes 123. A string
        /// without digits makes int.Parse throw.
        /// </summary>
        public int Compare(string firstVersion, string secondVersion)
        {
            var firstVersionNumber = int.Parse(new string(firstVersion.Where(char.IsDigit).ToArray()));
            var secondVersionNumber = int.Parse(new string(secondVersion.Where(char.IsDigit).ToArray()));
            return firstVersionNumber.CompareTo(secondVersionNumber);
        }
    }
}
