/*
 * View contract for choosing the active login: the caller pushes the login list in, reads back the
 * selected login and post office type, and hears OnManageLogins.
 */
using System;
using System.Collections.Generic;
using Galvelin.Connect;
using Galvelin.Connectivity.Common.Entities;

namespace Galvelin.Connectivity.UI.ViewServiceLayer.Views
{
    public interface IActiveLoginView
    {
        event Action OnManageLogins;

        void UpdateViewData(IList<PostOfficeLogin> logins);

        PostOfficeLogin SelectedLogin { get; }

        PostOfficeEnvironmentTypeEnum SelectedPostOfficeType { get; }

        IList<PostOfficeEnvironmentTypeEnum> SupportedPostOfficeTypes { get; }
    }
}
