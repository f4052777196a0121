/*
 * Represents one OBTATIA record within a transaction: person, authorization and prescription
 * fields, plus typed lists of activities, diagnoses and encounters and a single member. The Add
 * methods set each child's Parent before storing it, and
 * ObtatiaPostOfficeTransaction.AddRootObject sets Transaction. EffectiveDate derives a date once
 * from the children and related dates, then caches it for the life of the instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galvelin.Common.Entities;
using Galvelin.Common.Extensions;
using Galvelin.Common.Primitives;
using Galvelin.Connect.Obtatia.Transactions;

namespace Galvelin.Connect.Obtatia
{
    public class ObtatiaRootObject : RootObject
    {
        /// <summary>
        /// Lock object guarding the first computation of _effectiveDate.
        /// </summary>
        private readonly object _effectiveDateSyncObject = new object();

        /// <summary>
        /// Cache for EffectiveDate; it stays null until the getter first runs and is then never
        /// reset.
        /// </summary>
        private DateTime? _effectiveDate;

        /// <summary>
        /// Casts base.Transaction; a null passes through, and any other transaction type throws
        /// InvalidCastException.
        /// </summary>
        public new ObtatiaPostOfficeTransaction Transaction
        {
            get
            { 
                return (ObtatiaPostOfficeTransaction)base.Transaction; 
            }
            set
            { 
                base.Transaction = value;
            }
        }
        public Sourceable<string, ObtatiaMemberTypeEnum> MemberType { get; set; }
        public Sourceable<string, string> FullName { get; set; }
        public Sourceable<string, string> GdrfaFileNumber { get; set; }
        public Sourceable<string, string> BirthCertificateId { get; set; }
        public Sourceable<string, ObtatiaAuthorizationTypeEnum> AuthorizationType { get; set; }
        public Sourceable<string, PrescriptionTypeEnum> PrescriptionType { get; set; }
        public Sourceable<string, string> Clinician { get; set; }
        public Sourceable<string, string> ReferenceNumber { get; set; }
        public Sourceable<string, int?> Weight { get; set; }
        public Sourceable<string, string> SecondName { get; set; }
        public Sourceable<string, string> FamilyName { get; set; }
        public Sourceable<string, PersonMaritalStatusEnum> MaritalStatus { get; set; }
        public Sourceable<string, string> Email { get; set; }
        public Sourceable<string, PersonEmirateEnum> Emirate { get; set; }
        public Sourceable<string, int?> ResidentialLocation { get; set; }
        public Sourceable<string, int?> WorkLocation { get; set; }
        public Sourceable<string, PersonSalaryBracketEnum> Salary { get; set; }
        public Sourceable<string, PersonCommissionEnum> Commission { get; set; }
        public Sourceable<string, string> UidNumber { get; set; }
        /// <summary>
        /// Activities, Diagnoses and Encounters are stored in base lists and converted through
        /// CastList in both directions.
        /// </summary>
        public new IList<ObtatiaActivity> Activities
        {
            get { return base.Activities.CastList<Activity, ObtatiaActivity>(); }
            set { base.Activities = value.CastList<ObtatiaActivity, Activity>(); }
        }
        public new IList<ObtatiaDiagnosis> Diagnoses
        {
            get { return base.Diagnoses.CastList<Diagnosis, ObtatiaDiagnosis>(); }
            set { base.Diagnoses = value.CastList<ObtatiaDiagnosis, Diagnosis>(); }
        }
        public new IList<ObtatiaEncounter> Encounters
        {
            get { return base.Encounters.CastList<Encounter, ObtatiaEncounter>(); }
            set { base.Encounters = value.CastList<ObtatiaEncounter, Encounter>(); }
        }
        public new ObtatiaMember Member
        {
            get 
            {
                // If the member was set to null, the getter creates a new one linked to this
                // object, so the property never reads as null.
                if (base.Member == null)
                {
                    this.Member = new ObtatiaMember() { Parent = this };
                }

                return (ObtatiaMember)base.Member; 
            }
            set { base.Member = value; }
        }
        public DateTime EffectiveDate
        {
            get
            {
                // Fast path: once cached, the value is returned without taking the lock.
                if (_effectiveDate.HasValue)
                {
                    return _effectiveDate.Value;
                }

                lock (_effectiveDateSyncObject)
                {
                    // Checked again inside the lock because another thread may have filled the
                    // cache while this one waited.
                    if (_effectiveDate.HasValue)
                    {
                        return _effectiveDate.Value;
                    }

                    // Order of sources: earliest activity start, then earliest encounter start,
                    // then DateOrdered, then the transaction date, then DateTime.Now.
                    if (this.HasActivity())
                    {
                        // OrderBy on a nullable start puts null starts first, and FirstOrDefault
                        // skips them; starts of null, 09:00 and 08:00 give 08:00.
                        ObtatiaActivity activity = this.Activities
                            .OrderBy(a => a.Start.Value)
                            .FirstOrDefault(a => a.Start.Value.HasValue);
                        if (activity != null)
                        {
                            _effectiveDate = activity.Start.Value;
                            return _effectiveDate.Value;
                        }
                    }

                    if (this.HasEncounter())
                    {
                        ObtatiaEncounter encounter = this.Encounters
                            .OrderBy(e => e.Start.Value)
                            .FirstOrDefault(e => e.Start.Value.HasValue);
                        if (encounter != null)
                        {
                            _effectiveDate = encounter.Start.Value;
                            return _effectiveDate.Value;
                        }
                    }

                    if (this.DateOrdered.Value.HasValue)
                    {
                        _effectiveDate = this.DateOrdered.Value;
                        return _effectiveDate.Value;
                    }

                    // The null-conditional chain makes a missing transaction compare as not true,
                    // so control falls through to the next source.
                    if (this.Transaction?.TransactionDate.Value.HasValue == true)
                    {
                        _effectiveDate = this.Transaction.TransactionDate.Value;
                        return _effectiveDate.Value;
                    }

                    // Local current time is the last resort, and it is cached, so later calls
                    // return this same moment even after children are added.
                    _effectiveDate = DateTime.Now;

                    return _effectiveDate.Value;
                }
            }
        }

        /// <summary>
        /// Starts with empty lists and a member already linked to this object.
        /// </summary>
        public ObtatiaRootObject()
            : base()
        {
            this.Activities = new List<ObtatiaActivity>();
            this.Diagnoses = new List<ObtatiaDiagnosis>();
            this.Encounters = new List<ObtatiaEncounter>();
            this.Member = new ObtatiaMember() { Parent = this };
        }

        /// <summary>
        /// Returns the count after the add; the list is created if it was set to null.
        /// </summary>
        public int AddActivity(ObtatiaActivity activity)
        {
            activity.ThrowIfNull("activity", "Activity must be specified.");

            if (this.Activities == null)
            {
                this.Activities = new List<ObtatiaActivity>();
            }

            activity.Parent = this;
            this.Activities.Add(activity);

            return this.Activities.Count;
        }

        /// <summary>
        /// Matches by Id through ContainsActivityWithId, so a different instance with the same Id
        /// counts as contained; null returns false.
        /// </summary>
        public bool ContainsActivity(ObtatiaActivity activity)
        {
            return activity != null && this.ContainsActivityWithId(activity.Id);
        }

        /// <summary>
        /// Returns null when there are no activities or the id is null or whitespace; with
        /// duplicate ids the first match wins.
        /// </summary>
        public ObtatiaActivity GetActivity(string activityId)
        {
            if (this.HasActivity() && !string.IsNullOrWhiteSpace(activityId))
            {
                return this.Activities.FirstOrDefault(x => x.Id == activityId);
            }

            return null;
        }

        /// <summary>
        /// Follows the same pattern as AddActivity: link Parent, add, return the new count.
        /// </summary>
        public int AddDiagnosis(ObtatiaDiagnosis diagnosis)
        {
            diagnosis.ThrowIfNull("diagnosis", "Diagnosis must be specified.");

            if (this.Diagnoses == null)
            {
                this.Diagnoses = new List<ObtatiaDiagnosis>();
            }

            diagnosis.Parent = this;
            this.Diagnoses.Add(diagnosis);

            return this.Diagnoses.Count;
        }

        public int AddEncounter(ObtatiaEncounter encounter)
        {
            encounter.ThrowIfNull("encounter", "Encounter must be specified.");

            if (this.Encounters == null)
            {
                this.Encounters = new List<ObtatiaEncounter>();
            }

            encounter.Parent = this;
            this.Encounters.Add(encounter);

            return this.Encounters.Count;
        }
    }
}
