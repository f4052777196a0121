// Stand-in for MassTransit 2.x: a bus built from its configuration. There is no MSMQ transport
// here, so a message routed to an address cannot be delivered and Publish throws.
using System;
using System.Linq;
using MassTransit.Services.Routing.Configuration;

namespace MassTransit
{
    internal class ServiceBus : IServiceBus
    {
        private readonly ServiceBusConfigurator _configuration;

        public ServiceBus(ServiceBusConfigurator configuration)
        {
            _configuration = configuration;
        }

        public void Probe()
        {
            if (_configuration.ReceiveAddress == null)
                throw new InvalidOperationException("The bus has no receive address.");
            if (_configuration.Transport == null)
                throw new InvalidOperationException("The bus has no transport.");
        }

        public void Publish<T>(T message) where T : class
        {
            if (message == null)
                throw new ArgumentNullException(nameof(message));

            var destination = _configuration.Services.OfType<RoutingConfigurator>()
                .Select(r => r.Routes.TryGetValue(typeof(T), out var address) ? address : null)
                .FirstOrDefault(a => a != null) ?? _configuration.ReceiveAddress;
            throw new NotSupportedException(string.Format("Cannot publish {0} to {1}: no {2} transport is available here.",
                typeof(T).Name, destination, _configuration.Transport));
        }

        public void Dispose()
        {
        }
    }
}
