/*
 * Holds one member register row as Sourceable values, each pairing a typed Value with the Source
 * text it came from, and defines record equality over those values. MemberRegisterRecord.Equals
 * walks its own public properties by reflection and compares each pair with object.Equals, which
 * for Sourceable properties reaches Sourceable.Equals and so compares Value alone. Two records
 * whose Source strings differ are therefore equal when every compared Value matches.
 */
using System;
using System.Linq;
using System.Reflection;
using Galvelin.Connect.Obtatia.Extensions;

namespace Galvelin.Connect.Obtatia.Entities
{
    public class MemberRegisterRecord : TransactionObjectBase
    {
        /// <summary>
        /// Equals skips this property and fkTransactionUniqueId, FileName and FileId by name, so
        /// records that differ only in these four still compare equal.
        /// </summary>
        public string SourceFileName { get; set; }
        public string fkTransactionUniqueId { get; set; }

        /// <summary>
        /// Each Sourceable property is null until assigned; Equals treats two null properties as
        /// equal and a null against an assigned one as unequal.
        /// </summary>
        public Sourceable<string> SenderId { get; set; }
        public Sourceable<string> MemberId { get; set; }

        public Sourceable<string> PersonFirstName { get; set; }
        public Sourceable<string> PersonSecondName { get; set; }
        public Sourceable<string> PersonFamilyName { get; set; }
        public Sourceable<string> PersonContactNumber { get; set; }
        public Sourceable<DateTime?> PersonBirthDate { get; set; }
        public Sourceable<PersonGenderEnum> PersonGender { get; set; }
        public Sourceable<string> PersonNationality { get; set; }
        public Sourceable<string> PersonPassportNumber { get; set; }
        public Sourceable<PersonMaritalStatusEnum> PersonMaritalStatus { get; set; }
        public Sourceable<string> PersonEmail { get; set; }
        public Sourceable<PersonEmirateEnum> PersonEmirate { get; set; }
        public Sourceable<int?> PersonResidentialLocation { get; set; }
        public Sourceable<int?> PersonWorkLocation { get; set; }
        public Sourceable<PersonSalaryBracketEnum> PersonSalary { get; set; }
        public Sourceable<PersonCommissionEnum> PersonCommission { get; set; }
        public Sourceable<string> PersonEmiratesIdNumber { get; set; }
        public Sourceable<string> PersonUidNumber { get; set; }

        public Sourceable<MemberRelationEnum> MemberRelation { get; set; }
        public Sourceable<string> MemberRelationTo { get; set; }

        public Sourceable<string> PersonPayerId { get; set; }
        public Sourceable<ContractProductOriginEnum> ContractProductOrigin { get; set; }
        public Sourceable<string> ContractProductCode { get; set; }
        public Sourceable<string> ContractProductId { get; set; }
        public Sourceable<string> ContractPolicyId { get; set; }
        public Sourceable<TopUpPolicyEnum> ContractTopUpPolicy { get; set; }
        public Sourceable<DateTime?> ContractEnrollmentDate { get; set; }
        public Sourceable<DateTime?> ContractDeletionDate { get; set; }
        public Sourceable<decimal?> ContractGrossPremium { get; set; }
        public Sourceable<decimal?> ContractActualPremium { get; set; }

        public Sourceable<EstablishmentEntityTypeEnum> EstablishmentEntityType { get; set; }
        public Sourceable<string> EstablishmentEntityId { get; set; }
        public Sourceable<string> EstablishmentContactNumber { get; set; }
        public Sourceable<string> EstablishmentEmail { get; set; }

        public string FileName { get; set; }
        public string FileId { get; set; }


        public override bool Equals(object obj)
        {
            // The runtime types must match exactly, so an instance of a derived type never equals
            // a plain MemberRegisterRecord.
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }
            // safe because of the initial check
            var memberRegister = obj as MemberRegisterRecord;
            if (memberRegister == null)
            {
                return false;
            }

            // Properties come from MemberRegisterRecord rather than GetType(), so properties a
            // derived type adds are never compared.
            var memberRegisterRecordType = typeof(MemberRegisterRecord);

            var transactionObjectBaseProps = typeof(TransactionObjectBase).GetProperties(BindingFlags.Public | BindingFlags.Instance);

            // Each remaining property is read from both records and compared with static
            // object.Equals, and only mismatches are yielded; for example, MemberId "A" with
            // Source "x" against MemberId "A" with Source "y" yields nothing.
            var inequalProps = from propertyInfo in memberRegisterRecordType.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(propertyInfo =>
                transactionObjectBaseProps.All(x => x.Name != propertyInfo.Name) &&
                propertyInfo.Name != "SourceFileName" &&
                propertyInfo.Name != "fkTransactionUniqueId" &&
                propertyInfo.Name != "FileId" &&
                propertyInfo.Name != "FileName")
                                select new { propertyInfo = propertyInfo, value = propertyInfo.GetValue(memberRegister, null) } into a
                                select new { a, targetValue = a.propertyInfo.GetValue(this, null) } into a
                                where !Equals(a.a.value, a.targetValue)
                                select a.a.value;

            // The query is deferred, so Any stops reading properties at the first mismatch.
            return !inequalProps.Any();
        }
    }

    public class Sourceable<T>
    {
        public T Value { get; set; }
        public string Source { get; set; }

        /// <summary>
        /// Unwraps Value; a null Sourceable throws NullReferenceException instead of giving
        /// default(T).
        /// </summary>
        public static explicit operator T(Sourceable<T> value)
        {
            return (T)value.Value;
        }

        public Sourceable()
        {
        }

        /// <summary>
        /// The ToNullSafeString result is boxed and cast to T, so this constructor throws
        /// InvalidCastException unless T accepts the type that call returns.
        /// </summary>
        public Sourceable(object sourceObject)
        {
            Value = (T)(object)sourceObject.ToNullSafeString();
            Source = sourceObject.ToNullSafeString();
        }

        /// <summary>
        /// A null Value prints as an empty string, so an unset Sourceable&lt;string&gt; and one
        /// holding "" print the same.
        /// </summary>
        public override string ToString()
        {
            if (Value != null)
            {
                return Value.ToString();
            }

            return string.Empty;
        }

        public Sourceable(object sourceObject, T value)
        {
            Value = value;
            Source = sourceObject.ToNullSafeString();
        }

        public override bool Equals(object obj)
        {
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }

            // safe because of the initial check
            var sourceableObj = obj as Sourceable<T>;

            if (sourceableObj == null)
            {
                return false;
            }

            // Source is ignored here. Only Value is compared, and a null Value matches only
            // another null Value.
            return Equals(Value, sourceableObj.Value);
        }

        /// <summary>
        /// Hashes Value only, matching Equals; a null Value takes the empty string's hash.
        /// </summary>
        public override int GetHashCode()
        {
            return Value == null ? string.Empty.GetHashCode() : Value.GetHashCode();
        }
    }
}
