/*
 * Starts a named task that runs an executable under given credentials, or stops it.
 */
namespace Galvelin.Common.Services.TaskService
{
    public interface ITaskManager
    {
        void StartTask(string startTime, string taskName, string exeFilePath, string userName, string password);
        void StopTask(string taskName);
    }
}
