// Stand-in for MassTransit 2.x: the routing table the MSMQ log appender sets up (message type to
// destination address).
using System;
using System.Collections.Generic;

namespace MassTransit.Services.Routing.Configuration
{
    public class RoutingConfigurator
    {
        internal IDictionary<Type, Uri> Routes { get; } = new Dictionary<Type, Uri>();

        public RouteTo Route<TMessage>() where TMessage : class
        {
            return new RouteTo(this, typeof(TMessage));
        }

        public class RouteTo
        {
            private readonly RoutingConfigurator _configurator;
            private readonly Type _messageType;

            internal RouteTo(RoutingConfigurator configurator, Type messageType)
            {
                _configurator = configurator;
                _messageType = messageType;
            }

            public void To(string uriString)
            {
                // The route is only recorded, and since this bus has no transport, no message ever
                // reaches the address, unlike MassTransit's delivery.
                _configurator.Routes[_messageType] = new Uri(uriString);
            }
        }
    }
}
