namespace IxneDor.Monads
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Null-safe chaining: each step runs only when the value before it is there, e.g.
    /// <c>session.With(e =&gt; e.ServerSettings).Return(e =&gt; e.ShowOptionFilters, false)</c>.
    /// </summary>
    public static class MaybeObjects
    {
        /// <summary>
        /// The result of the step, or null when the value is null.
        /// </summary>
        public static TResult With<TInput, TResult>(this TInput value, Func<TInput, TResult> evaluator)
            where TInput : class
            where TResult : class
        {
            return value == null ? null : evaluator(value);
        }

        /// <summary>
        /// The result of the step, or <paramref name="failureValue"/> when the value is null.
        /// </summary>
        public static TResult Return<TInput, TResult>(this TInput value, Func<TInput, TResult> evaluator, TResult failureValue)
            where TInput : class
        {
            return value == null ? failureValue : evaluator(value);
        }

        /// <summary>
        /// The result of the step, or the default of its type when the value has none.
        /// </summary>
        public static TResult Return<TInput, TResult>(this TInput? value, Func<TInput?, TResult> evaluator)
            where TInput : struct
        {
            return value.HasValue ? evaluator(value) : default(TResult);
        }

        /// <summary>
        /// Runs the action on the value when it is not null; returns the value for further chaining.
        /// </summary>
        public static TInput Do<TInput>(this TInput value, Action<TInput> action)
            where TInput : class
        {
            if (value != null)
                action(value);

            return value;
        }

        /// <summary>
        /// The sequence, or an empty one when it is null.
        /// </summary>
        public static IEnumerable<T> OrEmptyIfNull<T>(this IEnumerable<T> source)
        {
            return source ?? Enumerable.Empty<T>();
        }

        /// <summary>
        /// The smallest value the selector gives for the items, or 0 when there are none.
        /// </summary>
        public static decimal SafeMin<T>(this IEnumerable<T> source, Func<T, decimal> selector)
        {
            var values = source.OrEmptyIfNull().Select(selector).ToArray();
            return values.Length == 0 ? 0m : values.Min();
        }

        /// <summary>
        /// Raises the event when it has handlers.
        /// </summary>
        public static void Execute<TEventArgs>(this EventHandler<TEventArgs> handler, object sender, TEventArgs args)
        {
            handler?.Invoke(sender, args);
        }
    }
}
