/*
 * The DOH form of RootObject, the node a transaction holds for each claim, authorization or
 * person. It adds VAT, authorization type, identity and residence fields. It redeclares
 * Transaction, Activities, Diagnoses, Encounters and Member with DOH types, each a cast or a
 * CastList over the inherited member. The Add methods set the child's Parent before appending and
 * return the new count, so every child added through them points back here. It also keeps one
 * electronic medical invoice record, built from the claim Id and the caller's contact details.
 */
using System.Collections.Generic;
using Galvelin.Common.Extensions;
using Galvelin.Common.Primitives;
using Galvelin.Connect.Entities;
using Galvelin.Connect.Transactions;

namespace Galvelin.Connect
{
    /// <summary>
    /// A DOH claim, authorization or person. The typed lists are views over the base lists, so
    /// items added through either show in both.
    /// </summary>
    public class DohRootObject : RootObject
    {
        /// <summary>
        /// Set only by AddElectronicMedicalInvoice and read by GetElectronicMedicalInvoice; it is
        /// null until the first call.
        /// </summary>
        private ElectronicMedicalInvoice _electronicMedicalInvoice;

        public new DohPostOfficeTransaction Transaction
        {
            // The cast throws if the base Transaction holds another PostOfficeTransaction type;
            // null passes through as null.
            get { return (DohPostOfficeTransaction)base.Transaction; }
            set { base.Transaction = value; }
        }
        public Sourceable<string, decimal?> Vat { get; set; }
        public Sourceable<string, DohAuthorizationTypeEnum> Type { get; set; }
        public Sourceable<string, string> UnifiedNumber { get; set; }
        public Sourceable<string, string> FirstNameEn { get; set; }
        public Sourceable<string, string> MiddleNameEn { get; set; }
        public Sourceable<string, string> LastNameEn { get; set; }
        public Sourceable<string, string> FirstNameAr { get; set; }
        public Sourceable<string, string> MiddleNameAr { get; set; }
        public Sourceable<string, string> LastNameAr { get; set; }
        public Sourceable<string, string> CountryOfResidence { get; set; }
        public Sourceable<string, int?> NationalityCode { get; set; }
        public Sourceable<string, int?> CityCode { get; set; }
        public Sourceable<string, EmirateEnum> EmirateOfResidence { get; set; }
        public new IList<DohActivity> Activities
        {
            get { return base.Activities.CastList<Activity, DohActivity>(); }
            set { base.Activities = value.CastList<DohActivity, Activity>(); }
        }
        public new IList<DohDiagnosis> Diagnoses
        {
            get { return base.Diagnoses.CastList<Diagnosis, DohDiagnosis>(); }
            set { base.Diagnoses = value.CastList<DohDiagnosis, Diagnosis>(); }
        }
        public new IList<DohEncounter> Encounters
        {
            get { return base.Encounters.CastList<Encounter, DohEncounter>(); }
            set { base.Encounters = value.CastList<DohEncounter, Encounter>(); }
        }
        /// <summary>
        /// Never returns null: a cleared member is recreated, parented to this object.
        /// </summary>
        public new DohMember Member
        {
            get
            {
                if (base.Member == null)
                {
                    // Assigning through this.Member stores the new DohMember in base.Member, so
                    // the cast below never sees null.
                    this.Member = new DohMember() { Parent = this };
                }

                return (DohMember)base.Member;
            }
            set { base.Member = value; }
        }

        public DohRootObject()
            : base()
        {
            // The typed setters replace the base lists with empty DOH-typed lists, so the getters
            // and Add methods start from empty lists.
            this.Activities = new List<DohActivity>();
            this.Diagnoses = new List<DohDiagnosis>();
            this.Encounters = new List<DohEncounter>();
            // A fresh root object already has a member, parented here, before anything is parsed
            // into it.
            this.Member = new DohMember() { Parent = this };
        }

        /// <summary>
        /// Creates the root object for the given transaction (which may be null); it is not added
        /// to the transaction's root objects.
        /// </summary>
        public DohRootObject(DohPostOfficeTransaction transaction)
            : this()
        {
            // Runs after the parameterless constructor, so the lists and member exist before the
            // transaction is set.
            this.Transaction = transaction;
        }

        public int AddActivity(DohActivity activity)
        {
            activity.ThrowIfNull("activity", "Activity must be specified.");

            // Recreates the list if a caller set Activities to null, so adding never meets a null
            // list.
            if (this.Activities == null)
            {
                this.Activities = new List<DohActivity>();
            }

            // Parent is set before the add; the DohActivity setter stores it in the base Parent,
            // which the typed getter reads back by cast.
            activity.Parent = this;
            this.Activities.Add(activity);

            return this.Activities.Count;
        }

        public int AddDiagnosis(DohDiagnosis diagnosis)
        {
            diagnosis.ThrowIfNull("diagnosis", "Diagnosis must be specified.");

            if (this.Diagnoses == null)
            {
                this.Diagnoses = new List<DohDiagnosis>();
            }

            diagnosis.Parent = this;
            this.Diagnoses.Add(diagnosis);

            return this.Diagnoses.Count;
        }

        public int AddEncounter(DohEncounter encounter)
        {
            encounter.ThrowIfNull("encounter", "Encounter must be specified.");

            if (this.Encounters == null)
            {
                this.Encounters = new List<DohEncounter>();
            }

            encounter.Parent = this;
            this.Encounters.Add(encounter);

            return this.Encounters.Count;
        }

        /// <summary>
        /// Keeps where the claim's electronic medical invoice goes; a later call replaces it.
        /// </summary>
        public void AddElectronicMedicalInvoice(string patientName, string email, string mobile, string vatTrn)
        {
            // Id.Value is read at this call, so Id should be set first; a later change to Id does
            // not alter the stored ClaimId.
            _electronicMedicalInvoice = new ElectronicMedicalInvoice
            {
                ClaimId = this.Id.Value,
                PatientName = patientName,
                Email = email,
                Mobile = mobile,
                VatTrn = vatTrn
            };
        }

        /// <summary>
        /// Null when none was added.
        /// </summary>
        public ElectronicMedicalInvoice GetElectronicMedicalInvoice()
        {
            return _electronicMedicalInvoice;
        }
    }
}
