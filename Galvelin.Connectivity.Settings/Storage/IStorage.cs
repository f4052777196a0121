using Galvelin.Connectivity.Common.Entities;

namespace Galvelin.Connectivity.Settings.Storage
{
    /// <summary>
    /// Represents a connectivity's data storage
    /// </summary>
    public interface IStorage
    {
        /// <summary>
        /// Reads storage's dat from a storage (file, DB,...)
        /// </summary>
        void ReadFromStorage();

        /// <summary>
        /// Writes data to the storage (file, DB, ...)
        /// </summary>
        void SaveToStorage();
    }
}
