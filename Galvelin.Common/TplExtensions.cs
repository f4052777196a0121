using System;
using System.Threading;
using System.Threading.Tasks;

namespace Galvelin.Common
{
    /// <summary>
    /// Provides extension methods for the System.Threading.Tasks namespace.
    /// </summary>
    public static class TplExtensions
    {
        /// <summary>Runs the specified task after a given amount of time has elapsed.</summary>
        /// <param name="millisecondsDelay">The amount of time in milliseconds to wait before returning the newly scheduled task.</param>
        /// <param name="func">The delegate to execute when the delay has elapsed.</param>
        /// <returns>The task that executes after the designated delay.</returns>
        public static Task<T> RunDelayed <T>(int millisecondsDelay, Func<T> func)
        {
            if (func == null)
                throw new ArgumentNullException("func");
            if (millisecondsDelay < 0)
                throw new ArgumentOutOfRangeException("millisecondsDelay");

            // Only the timer callback completes this source, so the returned task ends with func's
            // result or its exception.
            var taskCompletionSource = new TaskCompletionSource<T>();

            // The single-argument Timer constructor passes the timer itself as callback state,
            // which lets the callback dispose it.
            var timer = new Timer(self =>
            {
                ((Timer) self).Dispose();

                // Exceptions go into the task instead of escaping on the timer's pool thread.
                try
                {
                    T result = func();
                    taskCompletionSource.SetResult(result);
                }
                catch (Exception ex)
                {
                    taskCompletionSource.SetException(ex);
                }
            });

            // A timer made with the single-argument constructor stays idle until Change arms it.
            timer.Change(millisecondsDelay, Timeout.Infinite);

            return taskCompletionSource.Task;
        }

        /// <summary>Starts the task that will be running periodically.</summary>
        /// <param name="action">Action to be executed.</param>
        /// <param name="intervalInMilliseconds">Interval in milliseconds at which action should be executed.</param>
        /// <param name="delayInMilliseconds">Overall delay in milliseconds before first 'action' execution.</param>
        /// <param name="cancelToken">Periodical task's cancellation token.</param>
        /// <returns>The started task.</returns>
        public static Task StartPeriodicTask(
            Action action,
            int intervalInMilliseconds,
            int delayInMilliseconds,
            CancellationToken cancelToken)
        {
            if (action == null)
                throw new ArgumentNullException("action");
            if (intervalInMilliseconds < 0 || delayInMilliseconds < 0)
                throw new ArgumentOutOfRangeException("invalid milliseconds value");

            // Checked again when each run begins, because a run queued before cancellation may
            // start after it.
            Action wrapperAction = () =>
            {
                if (cancelToken.IsCancellationRequested)
                    return;

                action();
            };

            // Runs on its own task and blocks that task with Thread.Sleep, for the first delay and
            // for every interval.
            Action mainAction = () =>
            {
                if (cancelToken.IsCancellationRequested)
                    return;

                if (delayInMilliseconds > 0)
                    Thread.Sleep(delayInMilliseconds);

                while (true)
                {
                    if (cancelToken.IsCancellationRequested)
                        break;

                    // Each run is started without waiting for it, so a run longer than the
                    // interval overlaps the next one.
                    Task.Factory.StartNew(wrapperAction, cancelToken);

                    if (cancelToken.IsCancellationRequested)
                        break;

                    if (intervalInMilliseconds == -1)
                        break;

                    Thread.Sleep(intervalInMilliseconds);
                }
            };

            // With the token passed, the loop never starts if already cancelled. Later
            // cancellation is seen only at the checks, up to one interval late.
            return Task.Factory.StartNew(mainAction, cancelToken);
        }
    }
}
