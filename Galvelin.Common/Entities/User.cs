/*
 * Holds a user's Guid id, name and password as settable properties.
 */
using System;

namespace Galvelin.Common.Entities
{
    public class User
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Password { get; set; }
    }
}
