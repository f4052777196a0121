/*
 * Member record linked to an organization by a long id of the same type as Organization.Id; unlike
 * Organization, both of its subscription dates are optional.
 */
using System;

namespace Falcon
{
    internal class OrganizationMember
    {
        public long Id { get; set; }
        public string Email { get; set; }
        public DateTime? SubscriptionStart { get; set; }
        public DateTime? SubscriptionEnd { get; set; }
        public long OrganizationId { get; set; }
    }
}
