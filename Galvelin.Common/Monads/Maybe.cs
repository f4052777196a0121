using System;

namespace Galvelin.Common.Monads
{
    /// <summary>
    /// Provides extension methods which implement handling monadic dependency in methods chaining.
    /// </summary>
    public static class Maybe
    {
        /// <summary>
        /// Implements monadic dependency.
        /// </summary>
        /// <param name="evaluator">Evaluator performed.</param>
        /// <returns>Result of the evaluator, or null when the source object is null.</returns>
        public static TResult With<TSource, TResult>(this TSource obj,
                                                     Func<TSource, TResult> evaluator)
            where TSource : class
            where TResult : class
        {
            return obj != null ? evaluator(obj) : null;
        }

        public static TSource If<TSource>(this TSource obj, Predicate<TSource> evaluator) where TSource : class
        {
            if (obj == null)
                return null;

            // Returns null when the predicate fails, so later calls in the chain are skipped.
            return !evaluator(obj) ? null : obj;
        }

        public static TSource Do<TSource>(this TSource obj, Action<TSource> action) where TSource : class
        {
            if (obj == null)
                return null;

            // Runs the action for its side effects and returns the same object so the chain can go
            // on.
            action(obj);

            return obj;
        }
    }
}
