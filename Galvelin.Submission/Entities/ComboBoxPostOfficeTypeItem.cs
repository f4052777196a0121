/*
 * Holds a settable display name paired with an OrganizationType value.
 */
using Galvelin.Submission.Enums;

namespace Galvelin.Submission.Entities
{
    public class ComboBoxPostOfficeTypeItem
    {
        public string Name { get; set; }

        public OrganizationType Type { get; set; }
    }
}
