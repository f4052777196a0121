/*
 * Pairs a root object with its measured size in characters.
 */
using Galvelin.Connect;

namespace Galvelin.Submission.Services.Transactions.Split
{
    public class SplitRootObjectInfo
    {
        public int Size { get; set; }
        public RootObject RootObject { get; set; }
    }
}
