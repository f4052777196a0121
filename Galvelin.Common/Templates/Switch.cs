/*
 * Matches a value against a chain of Case calls with a Default fallback and returns the chosen
 * value through Result.
 */
namespace Galvelin.Common.Templates
{
    /// <summary>
    ///     Implementation of standard switch statement behaviour but in lambda-expression-based mode. It assumes that only 1
    ///     case statement's expression will be checked.
    /// </summary>
    public static class Switch
    {
        public static Switch<TSwitch, TResult> On<TSwitch, TResult>(TSwitch value)
        {
            return new Switch<TSwitch, TResult>(value);
        }
    }

    public class Switch<TSwitch, TResult>
    {
        public TResult Result { get; private set; }
        private bool _hasBeenHandled;
        private readonly TSwitch _value;

        public Switch(TSwitch value)
        {
            _value = value;
        }

        /// <summary>
        /// Every Case is evaluated, so when several match, the last one wins. A Case placed after
        /// Default can still replace the default value.
        /// </summary>
        public Switch<TSwitch, TResult> Case(TSwitch comparisonValue, TResult resultValue)
        {
            if (AreEqual(_value, comparisonValue))
            {
                _hasBeenHandled = true;
                Result = resultValue;
            }

            return this;
        }

        public Switch<TSwitch, TResult> Default(TResult resultValue)
        {
            // With no match and no Default call, Result stays default(TResult).
            if (!_hasBeenHandled)
                Result = resultValue;

            return this;
        }

        private bool AreEqual(TSwitch actualValue, TSwitch comparisonValue)
        {
            // The static object.Equals treats two nulls as equal and calls no method on a null
            // value.
            return Equals(actualValue, comparisonValue);
        }
    }
}
