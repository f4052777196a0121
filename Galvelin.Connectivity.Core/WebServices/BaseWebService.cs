/*
 * Runs a web request delegate with retries driven by the settings. Communication and timeout
 * failures are logged as warnings and retried after a pause, while any other exception is logged
 * as an error and rethrown at once. When every attempt fails, a failure reply of type T is built
 * instead of throwing, so callers get a response object rather than an exception.
 */
using System;
using System.ServiceModel;
using System.Threading;
using Galvelin.Common.Extensions;
using Galvelin.Connectivity.Common.Entities;
using Galvelin.Connectivity.Common.Extensions;
using Galvelin.Connectivity.Settings;
using Galvelin.Connectivity.Core.Exceptions;
using log4net.Core;

namespace Galvelin.Connectivity.Core.WebServices
{
    internal class BaseWebService : IWebService
    {
        public IWebServiceSettings Settings { get; protected set; }
        public TimeSpan Timeout { get; set; }

        /// <summary>
        /// T needs a public constructor taking a ShafafiyaReplyCodeEnum and a string, or the
        /// fallback Activator call fails at run time.
        /// </summary>
        protected T InvokeWebRequest<T>(Func<T> requestMethod)
        {
            requestMethod.ThrowIfNull("requestMethod", "Unexpected error : Request method was not provided.");
            int attemptsCount = 1;

            // Kept as the reported cause when NumberOfAttempts is zero or less and the loop never
            // runs.
            Exception exceptionIfFailure = new WebServiceException("No attempts were used to connect to a web server");
            // With NumberOfAttempts 3 and three failures the delegate runs three times, the
            // counter ends at 4, and the reply reads 3/3 attempts.
            while (attemptsCount <= Settings.NumberOfAttempts)
            {
                try
                {
                    return requestMethod.Invoke();
                }
                catch (CommunicationException communicationException)
                {
                    string message = $"Communication exception with server. Attempt number is {attemptsCount}";
                    message.ToLog(Level.Warn);
                    string stream = $"Error message: {communicationException.Message}";
                    stream.ToLog(Level.Warn);
                    string stringbuilder = $"Full error stack: {communicationException.ToString()}";
                    stringbuilder.ToLog(Level.Warn);
                    // Only the latest retryable exception is kept, so its message is the one that
                    // goes into the final reply.
                    exceptionIfFailure = communicationException;
                }
                catch (TimeoutException timeoutException)
                {
                    string message = $"Timeout exception when trying to connect to the server. Attempt number is {attemptsCount}";
                    message.ToLog(Level.Warn);
                    string stream = $"Error message: {timeoutException.Message}";
                    stream.ToLog(Level.Warn);
                    string stringbuilder = $"Full error stack: {timeoutException.ToString()}";
                    stringbuilder.ToLog(Level.Warn);
                    exceptionIfFailure = timeoutException;
                }
                catch (Exception exception)
                {
                    string message = $"Unexpected error when trying to connect to the server. Attempt number is {attemptsCount}";
                    message.ToLog(Level.Error);
                    string stream = $"Error message: {exception.Message}";
                    stream.ToLog(Level.Error);
                    string stringbuilder = $"Full error stack: {exception.ToString()}";
                    stringbuilder.ToLog(Level.Error);

                    // A bare throw keeps the original stack trace; errors of unknown kind are
                    // never retried.
                    throw;
                }
                ++attemptsCount;
                // Blocks the calling thread for the configured pause before the next attempt.
                Thread.Sleep(Settings.MillisecondsToWaitBetweenAttempts);
            }
            return (T)Activator.CreateInstance(typeof(T), ShafafiyaReplyCodeEnum.UnexpectedFailure,
                $"Web service is not available: {exceptionIfFailure.Message}. There was {attemptsCount - 1}/{Settings.NumberOfAttempts} attempts to connect.");
        }
    }
}
