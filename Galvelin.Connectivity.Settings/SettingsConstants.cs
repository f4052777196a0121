/*
 * Holds the highest settings version the code supports, which is 2.
 */
namespace Galvelin.Connectivity.Settings
{
    public static class SettingsConstants
    {
        public const int MAX_SUPPORTED_VERSION = 2;
    }
}
