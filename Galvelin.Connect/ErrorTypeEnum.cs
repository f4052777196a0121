/*
 * Severity of a validation finding; ValidationErrorsCollection tests Error and Warning.
 */
namespace Galvelin.Connect
{
    public enum ErrorTypeEnum
    {
        Unknown = 0,
        Error = 1,
        Warning = 2,
        System = 3
    }
}
