/*
 * Describes one change to a code entry: its code, current and previous typed values, a coding-file
 * id, a modification flag, and a long id of the same type as CodingFileUpdateHistory.Id.
 */
using Galvelin.Common;

namespace Falcon
{
    internal class CodeUpdate<TEntity> where TEntity : BaseCode
    {
        public string Code
        {
            get;
            set;
        }

        public TEntity Value
        {
            get;
            set;
        }

        public TEntity PreviousValue
        {
            get;
            set;
        }

        public int CodingFileId
        {
            get;
            set;
        }

        public ModificationFlagEnum ModificationFlag
        {
            get;
            set;
        }

        public long CodingFileUpdateHistoryId
        {
            get;
            set;
        }
    }
}
