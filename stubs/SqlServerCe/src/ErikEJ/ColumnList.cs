// Stand-in for ErikEJ.SqlCeScripting's ColumnList (not served): a list of column names, as Galvelin.Submission uses it.
using System.Collections.Generic;

namespace ErikEJ.SqlCeScripting
{
    public class ColumnList : List<string>
    {
    }
}
