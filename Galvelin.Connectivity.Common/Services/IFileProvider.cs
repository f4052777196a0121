/*
 * The contract for file copying and existence checks, implemented by FileProvider.
 */
namespace Galvelin.Connectivity.Common.Services
{
    public interface IFileProvider
    {
        void Copy(string originFileName, string destinationFileName);
        
        bool Exists(string fileName);
    }
}
