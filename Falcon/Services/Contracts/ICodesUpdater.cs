using System;

namespace Falcon.Services.Contracts
{
    public delegate void UpdateSuccessfulEventHandler();

    public delegate void UpdateFailedEventHandler(AggregateException exception);

    public delegate void UpdateCancelledEventHandler();

    /// <summary>
    /// Refreshes the local code sets from the Falcon web service in the background.
    /// </summary>
    public interface ICodesUpdater
    {
        bool IsUpdating { get; }

        event UpdateSuccessfulEventHandler UpdateSuccessful;

        event UpdateFailedEventHandler UpdateFailed;

        event UpdateCancelledEventHandler UpdateCancelled;

        void UpdateStart();

        void UpdateForceStop();
    }
}
