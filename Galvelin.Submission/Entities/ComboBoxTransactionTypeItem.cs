/*
 * Immutable pairing of a sub-transaction type with a display name and an optional organization
 * type, where the name is either passed in or derived from the type.
 */
using Galvelin.Submission.Enums;
using Galvelin.Submission.Extensions;

namespace Galvelin.Submission.Entities
{
    public class ComboBoxTransactionTypeItem
    {
        public string Name { get; }

        public SubTransactionTypeEnum Type { get; }

        public OrganizationType OrganizationType { get; }

        /// <summary>
        /// Takes the name from the type's ToTransactionTypeAsString extension; the organization
        /// type defaults to None.
        /// </summary>
        public ComboBoxTransactionTypeItem(SubTransactionTypeEnum type, OrganizationType organizationType = OrganizationType.None)
        {
            Name = type.ToTransactionTypeAsString();
            Type = type;
            OrganizationType = organizationType;
        }

        /// <summary>
        /// Uses the caller's name as given, so it can differ from the type's string form.
        /// </summary>
        public ComboBoxTransactionTypeItem(string name, SubTransactionTypeEnum type, OrganizationType organizationType = OrganizationType.None)
        {
            Name = name;
            Type = type;
            OrganizationType = organizationType;
        }
    }
}
