using System.Collections.Generic;

namespace Galvelin.Connect
{
    public static class Constants
    {
        /// <summary>
        /// The placeholder Emirates ID numbers used for people without a card: national,
        /// expatriate resident, non-resident visitor, newborn.
        /// </summary>
        public static readonly IReadOnlyList<string> DefaultEmirateIdNumbersRepository = new[]
        {
            "000-0000-0000000-0",
            "111-1111-1111111-1",
            "222-2222-2222222-2",
            "333-3333-3333333-3"
        };
    }
}
