/*
 * Holds two settable integer limits on record counts for searches.
 */
namespace Galvelin.Connectivity.Settings
{
    public interface ISearchSettings
    {
        int WebServiceLimitOfRecords { get; set; }
        int MaxCountOfRecords { get; set; }
    }
}
