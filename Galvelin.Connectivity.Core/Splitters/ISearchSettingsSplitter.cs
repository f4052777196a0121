using System;
using System.Collections.Generic;
using Galvelin.Connectivity.Core.Entities;

namespace Galvelin.Connectivity.Core.Splitters
{
    /// <summary>
    /// Splits a search into smaller searches.
    /// </summary>
    public interface ISearchSettingsSplitter
    {
        /// <summary>
        /// Splits the search; Item1 is false (and Item2 null) when it cannot be split.
        /// </summary>
        Tuple<bool, IList<SearchingSettings>> Split(SearchingSettings requestSettings);
    }
}
