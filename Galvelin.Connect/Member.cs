/*
 * The insured member of a root object, with its fields held as Sourceable values and a list of
 * contracts. The constructor creates the contracts list empty.
 */
using System;
using System.Collections.Generic;
using Galvelin.Common.Primitives;

namespace Galvelin.Connect
{
    public class Member : TransactionObjectBase
    {
        /// <summary>
        /// RootObject's constructor sets this to the root object that creates the member.
        /// </summary>
        public RootObject Parent { get; set; }
        public Sourceable<string, string> Id { get; set; }
        public Sourceable<string, string> EmiratesIdNumber { get; set; }
        public Sourceable<string, string> RelationTo { get; set; }
        public Sourceable<string, string> Email { get; set; }
        public Sourceable<string, DateTime?> BirthDate { get; set; }
        public Sourceable<string, MemberRelationEnum> Relation { get; set; }
        public Sourceable<string, PersonGenderEnum> Gender { get; set; }
        public Sourceable<string, int?> Weight { get; set; }
        public IList<Contract> Contracts { get; set; }

        public Member()
        {
            this.Contracts = new List<Contract>();
        }

        public bool HasContract()
        {
            // Returns false when Contracts is null, because a null compared with 0 gives false.
            return this.Contracts?.Count > 0;
        }
    }
}
