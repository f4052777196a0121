using System;
using System.Threading;
using System.Threading.Tasks;
using Falcon.Services.Contracts;
using Galvelin.Common.Services;

namespace Falcon.Services
{
    /// <summary>
    /// Represents the service for code updates. Not thread-safe.
    /// </summary>
    public class CodesUpdater : ICodesUpdater
    {
        #region Public properties
        /// <summary>
        /// Specifies whether codes updater is updating now or not. Returns <code>true</code> - if codes updater is updating, <code>false</code> - otherwise. 
        /// </summary>
        public bool IsUpdating => _updateTask?.IsCompleted == false;

        /// <summary>
        /// Occurs when codes updater has been successfully finished its work.
        /// </summary>
        public event UpdateSuccessfulEventHandler UpdateSuccessful;

        /// <summary>
        /// Occurs when codes updater has been finished with the failure.
        /// </summary>
        public event UpdateFailedEventHandler UpdateFailed;

        /// <summary>
        /// Occurs when codes updater has been cancelled.
        /// </summary>
        public event UpdateCancelledEventHandler UpdateCancelled;
        #endregion
        
        /// <summary>
        /// Initializes an instance of the <seealso cref="CodesUpdater" /> class.
        /// </summary>
        /// <param name="codesUpdateSettings">Codes update settings.</param>
        public CodesUpdater(CodesUpdateSettings codesUpdateSettings)
        {
            _codeUpdatesManager = new CodesUpdateManager(new CodesUpdateStrategyFactory(), new FalconWebServiceFactory(),
                codesUpdateSettings);
        }

        #region Methods
        /// <summary>
        /// Codes refreshing. 
        /// </summary>
        public void UpdateStart()
        {
            // A second start while a task is running is ignored, and no new token or task is
            // created.
            if (IsUpdating)
            {
                return;
            }

            // A new token source is created for each run and is disposed when that run's
            // continuation finishes.
            _cancellationTokenSource = new CancellationTokenSource();
            var cancellationTokenSource = _cancellationTokenSource;
            _updateTask = _codeUpdatesManager.UpdateStart( _cancellationTokenSource.Token);

            // The continuation runs on a pool thread, so the events are raised off the caller's
            // thread.
            _updateTask.ContinueWith(task =>
                                     {
                                         // A cancelled task raises only UpdateCancelled, not
                                         // UpdateFailed.
                                         if (task.IsCanceled)
                                         {
                                             UpdateCancelled?.Invoke();

                                             DisposeCancellationToken(cancellationTokenSource);

                                             return;
                                         }

                                         if (!task.IsFaulted)
                                         {
                                             UpdateSuccessful?.Invoke();
                                         }
                                         else
                                         {
                                             // Nested AggregateExceptions from the parallel work
                                             // are flattened into one list.
                                             UpdateFailed?.Invoke(task.Exception?.Flatten());
                                         }

                                         DisposeCancellationToken(cancellationTokenSource);
                                     });
        }

        /// <summary>
        /// Stops updater task forcibly.  
        /// </summary>
        public void UpdateForceStop()
        {
            // Does nothing when no run is active, because the source is null then.
            _cancellationTokenSource?.Cancel();
        }

        private void DisposeCancellationToken(CancellationTokenSource cancellationTokenSource)
        {
            Interlocked.CompareExchange(ref _cancellationTokenSource, null, cancellationTokenSource);
            cancellationTokenSource.Dispose();
        }
        #endregion

        #region Fields
        private CancellationTokenSource _cancellationTokenSource;

        private Task _updateTask;

        private readonly CodesUpdateManager _codeUpdatesManager;
        #endregion
    }
}
