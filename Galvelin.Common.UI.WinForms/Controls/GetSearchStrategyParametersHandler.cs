/*
 * Supplies a string array on demand, the same type as the optional parameters of
 * ISearchEntityStrategy.SearchEntity.
 */
namespace Galvelin.Common.UI.WinForms.Controls
{
    public delegate string[] GetSearchStrategyParametersHandler();
}
