/*
 * Names six icon states, used as the license entry view's StatusPicture value.
 */
namespace Galvelin.Common.Licensing.UI.Entities
{
    public enum ValidationStatusIconsEnum
    {
        Broken,
        Error,
        Information,
        Ok,
        Refresh,
        Warning
    }
}
