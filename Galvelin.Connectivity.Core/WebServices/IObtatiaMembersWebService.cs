using Galvelin.Connectivity.Common.Entities;
using Galvelin.Connectivity.Core.Entities;

namespace Galvelin.Connectivity.Core.WebServices
{
    /// <summary>
    /// Represents the OBTATIA member registration web service.
    /// </summary>
    public interface IObtatiaMembersWebService : IAuthWebService<PostOfficeLogin>
    {
        /// <summary>
        /// Uploads a member registration file.
        /// </summary>
        ObtatiaMembersUploadResponse UploadTransaction(byte[] fileContent);
    }
}
