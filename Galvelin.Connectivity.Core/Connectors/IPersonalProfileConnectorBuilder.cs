using System;

namespace Galvelin.Connectivity.Core.Connectors
{
    /// <summary>
    /// Represents a builder for Personal Profile connector instance.
    /// </summary>
    public interface IPersonalProfileConnectorBuilder : ISoapConnectorBuilder<IPersonalProfileConnector>
    {
        /// <summary>
        /// Corrects requested age of member based on value of today date.
        /// </summary>
        /// <param name="todayDate">Date of today. If not set up - DateTime.Today.</param>
        /// <returns>Instance of <see cref="IPersonalProfileConnectorBuilder" />.</returns>
        /// <remarks>This is important to know actual age based on DOH Transaction.Date.</remarks>
        IPersonalProfileConnectorBuilder SetTodayDate(DateTime? todayDate);
    }
}
