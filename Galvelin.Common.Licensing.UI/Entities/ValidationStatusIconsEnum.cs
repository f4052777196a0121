/*
 * Status icons the license entry view shows for a validation result.
 */
namespace Galvelin.Common.Licensing.UI.Entities {
    public enum ValidationStatusIconsEnum {
        Ok = 0,
        Error = 1,
        Warning = 2,
        Broken = 3,
    }
}
