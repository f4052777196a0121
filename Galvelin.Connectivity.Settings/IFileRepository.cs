/*
 * A settings repository over file storage that also handles version patching, restoring from
 * backup and detecting a new version.
 */
using Galvelin.Connectivity.Common.Entities;
using Galvelin.Connectivity.Settings.Storage;

namespace Galvelin.Connectivity.Settings
{
    public interface IFileRepository : IStorageRepository<IFileStorage>, ISettingsRepository
    {
        void PatchStorageVersion();
        void CopySettingsFromBackupToLocalFolder();
        bool IsNewVersion();
    }
}
