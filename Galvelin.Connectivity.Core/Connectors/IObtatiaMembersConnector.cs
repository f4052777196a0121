using Galvelin.Connectivity.Common.Entities;
using Galvelin.Connectivity.Core.Entities;
using System.Threading.Tasks;

namespace Galvelin.Connectivity.Core.Connectors
{
    /// <summary>
    /// Represents a connector to interact with OBTATIA Members web service.
    /// </summary>
    public interface IObtatiaMembersConnector : IConnector
    {
        /// <summary>
        /// Uploads a OBTATIA member file.
        /// </summary>
        /// <param name="login">A <see cref="PostOfficeLogin" /> object containing information to login to the PostOffice.</param>
        /// <param name="fileContent">A byte array of file content.</param>
        /// <returns>Instance of <see cref="ObtatiaMembersUploadResponse" />.</returns>
        ObtatiaMembersUploadResponse UploadTransaction(PostOfficeLogin login, byte[] fileContent);

        /// <summary>
        /// Asynchronously uploads a OBTATIA member file.
        /// </summary>
        /// <param name="login">A <see cref="PostOfficeLogin" /> object containing information to login to the PostOffice.</param>
        /// <param name="fileContent">A byte array of file content.</param>
        /// <returns>Instance of <see cref="ObtatiaMembersUploadResponse" />.</returns>
        Task<ObtatiaMembersUploadResponse> UploadTransactionAsync(PostOfficeLogin login, byte[] fileContent);
    }
}
