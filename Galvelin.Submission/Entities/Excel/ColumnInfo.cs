/*
 * Column descriptor that recomputes its Index from every name assigned, on top of the name
 * handling inherited from NameInfo.
 */
using Galvelin.Submission.Extensions;

namespace Galvelin.Submission.Entities.Excel
{
    public class ColumnInfo : NameInfo
    {
        public override string Name
        {
            get { return base.Name; }
            // The base setter runs first, so all name forms are stored before Index is recomputed.
            set { base.Name = value; Index = value.ToNumberOnly(); }
        }
        public int Index { get; set; }
        public bool IsIndexed { get; set; }
        public bool IsPreVerification { get; set; }
    }
}
