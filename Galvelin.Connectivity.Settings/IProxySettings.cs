/*
 * Exposes the proxy mode as three read-only flags plus ManualSettings. Through this interface, the
 * mode changes only by calling one of the three Set methods, each returning IProxySettings.
 */
using Galvelin.Connectivity.Common.Entities.Proxy;

namespace Galvelin.Connectivity.Settings
{
    public interface IProxySettings
    {
        bool IsProxyDisabled { get; }
        bool IsSystemProxyConfiguration { get; }
        bool IsManualProxySettings { get; }

        ManualProxySettings ManualSettings { get; }

        IProxySettings SetNoProxy();
        IProxySettings SetUsingSystemProxyConfig();
        IProxySettings SetUsingManualProxyConfig();
    }
}
