using System;
using System.Collections.Generic;
using System.Linq;

namespace Galvelin.Common
{
    public class VersionComparer : IComparer<string>
    {
        /// <summary>
        /// The versions are compared part by part, the digits of each dot-separated part read as
        /// one number, so "1.10" comes before "2.0"; a missing part counts as 0. A part without
        /// digits makes int.Parse throw.
        /// </summary>
        public int Compare(string firstVersion, string secondVersion)
        {
            var firstVersionNumbers = firstVersion.Split('.').Select(part => int.Parse(new string(part.Where(char.IsDigit).ToArray()))).ToArray();
            var secondVersionNumbers = secondVersion.Split('.').Select(part => int.Parse(new string(part.Where(char.IsDigit).ToArray()))).ToArray();
            for (var i = 0; i < Math.Max(firstVersionNumbers.Length, secondVersionNumbers.Length); i++)
            {
                var result = (i < firstVersionNumbers.Length ? firstVersionNumbers[i] : 0).CompareTo(i < secondVersionNumbers.Length ? secondVersionNumbers[i] : 0);
                if (result != 0)
                    return result;
            }
            return 0;
        }
    }
}
