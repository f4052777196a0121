/*
 * Plain organization record whose subscription has a required start and an optional end that may
 * be null.
 */
using System;

namespace Falcon
{
    internal class Organization
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public DateTime SubscriptionStart { get; set; }
        public DateTime? SubscriptionEnd { get; set; }
    }
}
