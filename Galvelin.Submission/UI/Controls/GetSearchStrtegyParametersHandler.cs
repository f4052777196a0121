/*
 * Returns the string parameters of a search strategy and takes no inputs.
 */
namespace Galvelin.Submission.UI.Controls {
    public delegate string[] GetSearchStrategyParametersHandler();
}
