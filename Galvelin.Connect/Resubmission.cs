/*
 * The resubmission part of a root object: its type, its comment and an optional attachment.
 */
using Galvelin.Common.Primitives;

namespace Galvelin.Connect
{
    public class Resubmission : TransactionObjectBase
    {
        public Sourceable<string, ResubmissionTypeEnum> Type { get; set; }
        public Sourceable<string, string> Comment { get; set; }
        public Sourceable<string, Attachment> Attachment { get; set; }

        public bool HasAttachment()
        {
            // Attachment must be set, because its Value is read without a check.
            return this.Attachment.Value != null;
        }
    }
}
