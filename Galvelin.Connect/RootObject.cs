/*
 * The constructor builds empty activity, diagnosis and encounter lists, a member whose Parent
 * points back here, and a resubmission with no type. AddActivity and AddDiagnosis link each child
 * to this object through its Parent, append it, and return the list's new count. The Has methods
 * return false for a null or empty list. ContainsActivityWithId calls HasActivity before it
 * searches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galvelin.Common.Extensions;
using Galvelin.Common.Primitives;
using Galvelin.Connect.Transactions;

namespace Galvelin.Connect
{
    /// <summary>
    /// One claim, authorization or person of a transaction, with its activities, diagnoses,
    /// encounters, member and resubmission. The constructor creates the lists, the member and
    /// an empty resubmission.
    /// </summary>
    public class RootObject : TransactionObjectBase
    {
        /// <summary>
        /// A transaction's AddRootObject sets this back-reference when the object is added; it
        /// stays null until then.
        /// </summary>
        public PostOfficeTransaction Transaction { get; set; }
        public Sourceable<string, string> Id { get; set; }
        public Sourceable<string, string> IdPayer { get; set; }
        public Sourceable<string, string> PayerId { get; set; }
        public Sourceable<string, string> ProviderId { get; set; }
        public Sourceable<string, string> DenialCode { get; set; }
        public Sourceable<string, string> PaymentReference { get; set; }
        public Sourceable<string, string> Comments { get; set; }
        public Sourceable<string, string> PackageName { get; set; }
        public Sourceable<string, string> FirstName { get; set; }
        public Sourceable<string, string> Nationality { get; set; }
        public Sourceable<string, string> ContactNumber { get; set; }
        public Sourceable<string, string> PassportNumber { get; set; }
        public Sourceable<string, string> City { get; set; }
        public Sourceable<string, decimal?> Gross { get; set; }
        public Sourceable<string, decimal?> PatientShare { get; set; }
        public Sourceable<string, decimal?> Net { get; set; }
        public Sourceable<string, DateTime?> DateSettlement { get; set; }
        public Sourceable<string, DateTime?> DateOrdered { get; set; }
        public Sourceable<string, DateTime?> Start { get; set; }
        public Sourceable<string, DateTime?> End { get; set; }
        public IList<Activity> Activities { get; set; }
        public IList<Diagnosis> Diagnoses { get; set; }
        public IList<Encounter> Encounters { get; set; }
        public Member Member { get; set; }
        public Resubmission Resubmission { get; set; }

        public RootObject()
        {
            this.Activities = new List<Activity>();
            this.Diagnoses = new List<Diagnosis>();
            this.Encounters = new List<Encounter>();
            // The member's Parent is set only here. A Member assigned later through the setter
            // keeps whatever Parent it already had.
            this.Member = new Member() { Parent = this };
            this.Resubmission = new Resubmission();
        }

        /// <summary>
        /// Returns the count after the add, so adding to an empty list gives 1. The null check runs
        /// before the list or the activity's Parent is touched.
        /// </summary>
        public int AddActivity(Activity activity)
        {
            activity.ThrowIfNull("activity", "Activity must be specified.");

            // Restores a list that a caller set to null through the setter, so the add still
            // works.
            if (this.Activities == null)
            {
                this.Activities = new List<Activity>();
            }

            activity.Parent = this;
            this.Activities.Add(activity);

            return this.Activities.Count;
        }

        /// <summary>
        /// Takes the same steps as AddActivity: link the parent, append, and return the new count.
        /// </summary>
        public int AddDiagnosis(Diagnosis diagnosis)
        {
            diagnosis.ThrowIfNull("diagnosis", "Diagnosis must be specified.");

            if (this.Diagnoses == null)
            {
                this.Diagnoses = new List<Diagnosis>();
            }

            diagnosis.Parent = this;
            this.Diagnoses.Add(diagnosis);

            return this.Diagnoses.Count;
        }

        public bool HasActivity()
        {
            return this.Activities?.Count > 0;
        }

        public bool HasDiagnosis()
        {
            return this.Diagnoses?.Count > 0;
        }

        public bool HasEncounter()
        {
            return this.Encounters?.Count > 0;
        }

        /// <summary>
        /// The constructor creates an empty resubmission; it counts once it has a type.
        /// </summary>
        public bool HasResubmission()
        {
            // Resubmission.Type must be non-null here, because its Value is read without a check.
            return this.Resubmission != null && this.Resubmission.Type.Value != ResubmissionTypeEnum.Unspecified;
        }

        public bool ContainsActivityWithId(string activityId)
        {
            // String == compares by ordinal value, so a null activityId matches an activity whose
            // Id value is null. Each activity's Id must be set.
            return this.HasActivity() && this.Activities.Any(x => x.Id.Value == activityId);
        }
    }
}
