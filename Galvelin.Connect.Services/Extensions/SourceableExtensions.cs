/*
 * Wraps raw text, or an already typed value, into a Sourceable pair of source string and converted
 * value, so a failed conversion can be found later. The string overloads keep the input as the
 * source and run a parser on it. The typed overloads take the source as an optional argument that
 * defaults to null. The field-value converters turn null input into the enum's fallback member
 * with a null source, which IsValid accepts. As a result, only text that was present but did not
 * convert is reported as invalid.
 */
using Galvelin.Common.Extensions;
using Galvelin.Common.Primitives;
using Galvelin.Connect.Dto;
using System;
using System.Linq;

namespace Galvelin.Connect.Services.Extensions
{
    public static class SourceableExtensions
    {
        #region Basic types

        /// <summary>
        /// The raw string is kept unchanged next to the parsed enum, so IsValid can compare the two
        /// later; how a null or unknown string parses is up to ToEnum.
        /// </summary>
        public static Sourceable<string, T> ToSourceableEnum<T>(this string s) where T : struct, System.IConvertible
        {
            return new Sourceable<string, T>(s, s.ToEnum<T>());
        }

        /// <summary>
        /// With the default null source, IsValid reports this wrapper as valid whatever the enum
        /// value is.
        /// </summary>
        public static Sourceable<string, T> ToSourceableEnum<T>(this T s, string source = null) where T : struct, System.IConvertible
        {
            return new Sourceable<string, T>(source, s);
        }

        /// <summary>
        /// The original text stays as the source while the value is whatever Clear returns for it.
        /// </summary>
        public static Sourceable<string, string> ToSourceableString(this string s)
        {
            return new Sourceable<string, string>(s, s.Clear());
        }

        /// <summary>
        /// Both the source and the parsed value come from the same string, so an input that fails
        /// to convert shows up as a non-null source with a null value.
        /// </summary>
        public static Sourceable<string, int?> ToSourceableNullableInt(this string s)
        {
            return new Sourceable<string, int?>(s, Galvelin.Common.Extensions.StringExtensions.ToNullableInteger(s));
        }

        public static Sourceable<string, decimal?> ToSourceableNullableDecimal(this string s)
        {
            return new Sourceable<string, decimal?>(s, s.ToNullableDecimal());
        }

        /// <summary>
        /// The format string is passed on to ToNullableDateTime; the source keeps the text exactly
        /// as given.
        /// </summary>
        public static Sourceable<string, DateTime?> ToSourceableNullableDateTime(this string s, string datetimeFormat)
        {
            return new Sourceable<string, DateTime?>(s, s.ToNullableDateTime(datetimeFormat));
        }

        /// <summary>
        /// This overload and the typed int and decimal overloads below wrap a value that is already
        /// converted. Their default source is null, which IsValid always treats as valid.
        /// </summary>
        public static Sourceable<string, DateTime?> ToSourceableNullableDateTime(this DateTime? dateTime, string source = null)
        {
            return new Sourceable<string, DateTime?>(source, dateTime);
        }

        public static Sourceable<string, DateTime?> ToSourceableNullableDateTime(this DateTime dateTime, string source = null)
        {
            return new Sourceable<string, DateTime?>(source, dateTime);
        }

        public static Sourceable<string, int?> ToSourceableNullableInt(this int? integer, string source = null)
        {
            return new Sourceable<string, int?>(source, integer);
        }

        public static Sourceable<string, int?> ToSourceableNullableInt(this int integer, string source = null)
        {
            return new Sourceable<string, int?>(source, integer);
        }

        public static Sourceable<string, decimal?> ToSourceableNullableDecimal(this decimal? dec, string source = null)
        {
            return new Sourceable<string, decimal?>(source, dec);
        }

        public static Sourceable<string, decimal?> ToSourceableNullableDecimal(this decimal dec, string source = null)
        {
            return new Sourceable<string, decimal?>(source, dec);
        }

        #endregion

        #region FieldValue types

        /// <summary>
        /// Matching ignores surrounding spaces and case, so " test " gives Test, while the source
        /// still holds " test " untrimmed.
        /// </summary>
        public static Sourceable<string, DispositionFlagEnum> ToSourceableDispositionFlag(this string s)
        {
            // A null input produces a null source, which IsValid accepts; this keeps a missing
            // value apart from a value that could not be recognised.
            if (s == null) { return new Sourceable<string, DispositionFlagEnum>(null, DispositionFlagEnum.Undefined); }
            switch (s.Trim().ToUpper())
            {
                case "PRODUCTION": return new Sourceable<string, DispositionFlagEnum>(s, DispositionFlagEnum.Production);
                case "TEST": return new Sourceable<string, DispositionFlagEnum>(s, DispositionFlagEnum.Test);
                case "PTE_SUBMIT": return new Sourceable<string, DispositionFlagEnum>(s, DispositionFlagEnum.PTE_Submit);
                case "PTE_VALIDATE_ONLY": return new Sourceable<string, DispositionFlagEnum>(s, DispositionFlagEnum.PTE_Validate_Only);
                case "PTE_RESPONSE": return new Sourceable<string, DispositionFlagEnum>(s, DispositionFlagEnum.PTE_Response);
                // Unrecognised text keeps its source, so IsValid can tell it apart from a missing
                // value.
                default: return new Sourceable<string, DispositionFlagEnum>(s, DispositionFlagEnum.Undefined);
            }
        }

        /// <summary>
        /// This and each converter below follow the same pattern: a null string gives a null source
        /// with the enum's fallback member, and any other string is kept as the source with its
        /// converted value.
        /// </summary>
        public static Sourceable<string, DohDiagnosisTypeEnum> ToSourceableDohDiagnosisType(this string s)
        {
            if (s == null) { return new Sourceable<string, DohDiagnosisTypeEnum>(null, DohDiagnosisTypeEnum.Undefined); }
            return new Sourceable<string, DohDiagnosisTypeEnum>(s, s.ToDohDiagnosisType());
        }

        public static Sourceable<string, DohDxInfoTypeEnum> ToSourceableDohDxInfoType(this string s)
        {
            if (s == null) { return new Sourceable<string, DohDxInfoTypeEnum>(null, DohDxInfoTypeEnum.Undefined); }
            return new Sourceable<string, DohDxInfoTypeEnum>(s, s.ToDxInfoType());
        }

        public static Sourceable<string, ActivityTypeEnum> ToSourceableActivityType(this string s)
        {
            if (s == null) { return new Sourceable<string, ActivityTypeEnum>(null, ActivityTypeEnum.Undefined); }
            return new Sourceable<string, ActivityTypeEnum>(s, s.ToActivityType());
        }

        /// <summary>
        /// Still depends on the obsolete ToBreastfeedingStatus, which maps null, unparseable and
        /// undefined text to Unknown.
        /// </summary>
        [Obsolete("BreastfeedingStatusEnumExtensions is obsolete and not used anymore.")]
        public static Sourceable<string, BreastfeedingStatusEnum> ToSourceableBreastfeedingStatus(this string s)
        {
            if (s == null)
            {
                return new Sourceable<string, BreastfeedingStatusEnum>(null, BreastfeedingStatusEnum.Unknown);
            }

            return new Sourceable<string, BreastfeedingStatusEnum>(s, s.ToBreastfeedingStatus());
        }

        public static Sourceable<string, PersonGenderEnum> ToSourceablePersonGender(this string s)
        {
            if (s == null)
            {
                return new Sourceable<string, PersonGenderEnum>(null, PersonGenderEnum.Unknown);
            }

            return new Sourceable<string, PersonGenderEnum>(s, s.ToPersonGender());
        }

        public static Sourceable<string, EmirateEnum> ToSourceableEmirate(this string s)
        {
            if (s == null)
            {
                return new Sourceable<string, EmirateEnum>(null, EmirateEnum.Undefined);
            }

            return new Sourceable<string, EmirateEnum>(s, s.ToEmirate());
        }

        public static Sourceable<string, EncounterTypeEnum> ToSourceableEncounterType(this string s)
        {
            if (s == null)
            {
                return new Sourceable<string, EncounterTypeEnum>(null, EncounterTypeEnum.Undefined);
            }

            return new Sourceable<string, EncounterTypeEnum>(s, s.ToEncounterType());
        }

        public static Sourceable<string, DohEncounterStartTypeEnum> ToSourceableDohEncounterStartType(this string s)
        {
            if (s == null)
            {
                return new Sourceable<string, DohEncounterStartTypeEnum>(null, DohEncounterStartTypeEnum.Undefined);
            }

            return new Sourceable<string, DohEncounterStartTypeEnum>(s, s.ToDohEncounterStartType());
        }

        public static Sourceable<string, EncounterEndTypeEnum> ToSourceableEncounterEndType(this string s)
        {
            if (s == null)
            {
                return new Sourceable<string, EncounterEndTypeEnum>(null, EncounterEndTypeEnum.Undefined);
            }

            return new Sourceable<string, EncounterEndTypeEnum>(s, s.ToEncounterEndType());
        }

        public static Sourceable<string, DohObservationTypeEnum> ToSourceableDohObservationType(this string s)
        {
            if (s == null)
            {
                return new Sourceable<string, DohObservationTypeEnum>(null, DohObservationTypeEnum.Undefined);
            }

            return new Sourceable<string, DohObservationTypeEnum>(s, s.ToDohObservationType());
        }

        public static Sourceable<string, ResubmissionTypeEnum> ToSourceableResubmissionType(this string s)
        {
            if (s == null)
            {
                return new Sourceable<string, ResubmissionTypeEnum>(null, ResubmissionTypeEnum.Undefined);
            }

            return new Sourceable<string, ResubmissionTypeEnum>(s, s.ToResubmissionType());
        }

        public static Sourceable<string, DohAuthorizationTypeEnum> ToSourceableAuthorizationType(this string s)
        {
            if (s == null)
            {
                return new Sourceable<string, DohAuthorizationTypeEnum>(null, DohAuthorizationTypeEnum.Undefined);
            }

            return new Sourceable<string, DohAuthorizationTypeEnum>(s, s.ToAuthorizationType());
        }

        public static Sourceable<string, MemberRelationEnum> ToSourceableMemberRelation(this string s)
        {
            if (s == null)
            {
                return new Sourceable<string, MemberRelationEnum>(null, MemberRelationEnum.Undefined);
            }

            return new Sourceable<string, MemberRelationEnum>(s, s.ToMemberRelation());
        }

        public static Sourceable<string, ContractPolicyHolderEnum> ToSourceableContractPolicyHolder(this string s)
        {
            if (s == null)
            {
                return new Sourceable<string, ContractPolicyHolderEnum>(null, ContractPolicyHolderEnum.Undefined);
            }

            return new Sourceable<string, ContractPolicyHolderEnum>(s, s.ToContractPolicyHolder());
        }

        #endregion

        /// <summary>
        /// A wrapper is valid when its source is null or when its value shows a successful
        /// conversion. That means a non-minimum enum value, or a non-null value for any other type.
        /// </summary>
        public static bool IsValid<T>(this Sourceable<string, T> sourceable)
        {
            if (typeof(T).IsEnum)
            {
                // Enum members are cast to int, so this only works for enums with an int
                // underlying type and at least one member. For example, with Undefined = 0, A = 1
                // and B = 2 the minimum is 0.
                var minValue = Enum.GetValues(typeof(T)).Cast<int>().Min();
                // In that example, source "xyz" with value Undefined (0) is invalid, source "A"
                // with value A (1) is valid, and a null source is valid even with value Undefined.
                return sourceable.Source == null || (int)(object)sourceable.Value != minValue;
            }
            else
            {
                // A null Nullable boxes to null, so a non-null source with a null int? is invalid.
                // For a non-nullable value type the boxed value is never null, so the result is
                // always true.
                return sourceable.Source == null || (object)sourceable.Value != null;
            }
        }
    }
}
