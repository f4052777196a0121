/*
 * Reports whether administrative rights are held and tries to start an executable with them.
 */
namespace Galvelin.Common.Services.Security
{
    public interface IUACManager
    {
        bool HasAdministrativeRight { get; }
        bool TryRunProcessWithAdministrativeRight(string targetExecutedFilePath);
    }
}
