/*
 * Store of pending errors keyed by error id, with a way to flag them as reported.
 */
using System.Collections.Generic;

namespace Galvelin.Common.SqlServer.Services.ErrorsNotificationService.Repositories
{
    public interface IDbRepository
    {
        IDictionary<string, string> GetLastErrors();

        void MarkAsReported(IDictionary<string, string> reportedErrors);
    }
}
