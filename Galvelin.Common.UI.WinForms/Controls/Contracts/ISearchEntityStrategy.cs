/*
 * Search strategy contract with three SearchEntity overloads that differ by no input, a criteria
 * string or an entity. Each overload takes an MDI host, a callback receiving an object, and
 * optional string parameters.
 */
using System;

namespace Galvelin.Common.UI.WinForms.Controls.Contracts
{
    public interface ISearchEntityStrategy
    {
        void SearchEntity(IMdiForm mdiParent, Action<object> callback, string[] parameters = null);

        void SearchEntity(IMdiForm mdiParent, Action<object> callback, string searchCriteria, string[] parameters = null);

        void SearchEntity(IMdiForm mdiParent, Action<object> callback, object entity, string[] parameters = null);
    }
}
