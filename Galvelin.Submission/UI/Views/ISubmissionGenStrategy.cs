/*
 * A parameterless delegate returning a Task, so generation can be awaited.
 */
namespace Galvelin.Submission.UI.Views {
    using System.Threading.Tasks;

    public delegate Task GenerationHandler();
}
