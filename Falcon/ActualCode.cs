/*
 * Holds a code string with its typed entry, which must be a BaseCode subtype, and an integer
 * coding-file id.
 */
namespace Falcon
{
    public class ActualCode<TEntity> where TEntity : BaseCode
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

        public int CodingFileId
        {
            get;
            set;
        }
    }
}
