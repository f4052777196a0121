/*
 * Retry settings for web service calls: the number of attempts and the delay between them in
 * milliseconds.
 */
namespace Galvelin.Connectivity.Settings
{
    public interface IWebServiceSettings
    {
        int NumberOfAttempts { get; set; }
        int MillisecondsToWaitBetweenAttempts { get; set; }
    }
}
