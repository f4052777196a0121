// Stand-in for MassTransit 2.x (only 7.x and later are served, and its MSMQ transport is gone):
// the bus members the MSMQ log appender calls. A message bus is a host; this one keeps the
// configuration it is given and has no transport, so publishing fails.
using System;

namespace MassTransit
{
    public static class ServiceBusFactory
    {
        public static IServiceBus New(Action<ServiceBusConfigurator> configure)
        {
            var configurator = new ServiceBusConfigurator();
            configure(configurator);
            return new ServiceBus(configurator);
        }
    }
}
