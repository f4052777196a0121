/*
 * Pairs a value with the input it came from, where the value is either given directly or computed
 * once by an evaluator when the pair is built. The pair then acts like its value: equality,
 * hashing, text and ordering look only at Value, and an implicit conversion returns Value. Source
 * is carried along but takes no part in any comparison.
 */
using System;
using System.Collections.Generic;

namespace Galvelin.Common.Primitives
{
    /// <summary>
    /// Container class that holds a value together with the source it was generated from
    /// </summary>
    /// <typeparam name="TSource">The type of <see cref="Source"/> used to evaluate <see cref="Value"/></typeparam>
    /// <typeparam name="TValue">The type of the value that will be heald by the container class</typeparam>
    public struct Sourceable<TSource, TValue>
    {
        #region PROPERTIES

        /// <summary>
        /// The value
        /// </summary>
        public TValue Value { get; }

        /// <summary>
        /// The soruce from which the value was generated
        /// </summary>
        public TSource Source { get; }
        #endregion

        #region CONSTRUCTORS

        public Sourceable(TSource source, TValue value)
        {
            Source = source;
            Value = value;
        }
        /// <summary>
        /// The evaluator runs only here, once. Value is stored and is not recomputed if a source
        /// object is changed afterwards.
        /// </summary>
        public Sourceable(TSource source, Func<TSource, TValue> evaluator)
        {
            Source = source;
            Value = evaluator.Invoke(source);
        }
        #endregion

        #region METHODS
        public override string ToString()
        {
            // A null Value gives an empty string instead of throwing.
            return this.Value == null ? string.Empty : this.Value.ToString();
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            // The type check needs the boxed object to be this exact generic instantiation. A bare
            // TValue, or a Sourceable with a different TSource, is never equal even when the
            // values match.
            return obj.GetType() == GetType() && Equals((Sourceable<TSource, TValue>)obj);
        }
        public override int GetHashCode()
        {
            // Hashes only Value, which keeps it consistent with Equals, since Equals also ignores
            // Source.
            return EqualityComparer<TValue>.Default.GetHashCode(this.Value);
        }
        #endregion

        #region OVERLOADED OPERATORS
        /// <summary>
        /// The conversion drops Source.
        /// </summary>
        public static implicit operator TValue(Sourceable<TSource, TValue> value)
        {
            return value.Value;
        }
        /// <summary>
        /// Two instances built from different sources compare equal when their values are equal.
        /// For example, sources 3 and -3 that both map to the value 9 are equal.
        /// </summary>
        public static bool operator ==(Sourceable<TSource, TValue> firstOperand, Sourceable<TSource, TValue> secondOperand)
        {
            return firstOperand.Equals(secondOperand);
        }
        public static bool operator !=(Sourceable<TSource, TValue> firstOperand, Sourceable<TSource, TValue> secondOperand)
        {
            return !(firstOperand == secondOperand);
        }
        public static bool operator >(Sourceable<TSource, TValue> firstOperand, Sourceable<TSource, TValue> secondOperand)
        {
            // Returns false when either Value is null or the left Value does not implement
            // IComparable. Otherwise it asks the left Value to compare itself with the right one:
            // values 5 and 3 give a positive result, so the operator returns true.
            return CompareNullableSourceable(firstOperand, secondOperand) ? false : ((IComparable)firstOperand.Value).CompareTo(secondOperand.Value) > 0;
        }
        public static bool operator <(Sourceable<TSource, TValue> firstOperand, Sourceable<TSource, TValue> secondOperand)
        {
            // Here the helper gets the operands in reverse order, so its IComparable test looks at
            // the right Value, while the cast is still applied to the left Value.
            return CompareNullableSourceable(secondOperand, firstOperand) ? false : ((IComparable)firstOperand.Value).CompareTo(secondOperand.Value) < 0;
        }
        public static bool operator >=(Sourceable<TSource, TValue> firstOperand, Sourceable<TSource, TValue> secondOperand)
        {
            return CompareNullableSourceable(firstOperand, secondOperand) ? false : ((IComparable)firstOperand.Value).CompareTo(secondOperand.Value) >= 0;
        }
        public static bool operator <=(Sourceable<TSource, TValue> firstOperand, Sourceable<TSource, TValue> secondOperand)
        {
            return CompareNullableSourceable(secondOperand, firstOperand) ? false : ((IComparable)firstOperand.Value).CompareTo(secondOperand.Value) <= 0;
        }
        #endregion

        #region HELPER METHODS
        private bool Equals(Sourceable<TSource, TValue> other)
        {
            return EqualityComparer<TValue>.Default.Equals(this.Value, other.Value);
        }
        /// <summary>
        /// Returns true when ordering should be skipped: when at least one Value is null, or when
        /// the first argument's Value does not implement the non-generic IComparable. With both
        /// values null, every ordering operator therefore gives false, even though == gives true.
        /// </summary>
        private static bool CompareNullableSourceable(Sourceable<TSource, TValue> firstOperand, Sourceable<TSource, TValue> secondOperand)
        {
            if (firstOperand.Value == null && secondOperand.Value == null)
                return true;
            if (firstOperand.Value != null && secondOperand.Value == null)
                return true;
            if (firstOperand.Value == null && secondOperand.Value != null)
                return true;
            return firstOperand.Value is IComparable == false;
        }
        #endregion
    }
}
