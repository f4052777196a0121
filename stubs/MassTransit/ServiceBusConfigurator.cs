// Stand-in for MassTransit 2.x: the configuration calls the MSMQ log appender makes.
using System;
using System.Collections.Generic;

namespace MassTransit
{
    public enum BusServiceLayer
    {
        Session
    }

    public class ServiceBusConfigurator
    {
        internal string Transport { get; private set; }
        internal string Serializer { get; private set; }
        internal Uri ReceiveAddress { get; private set; }
        internal IList<object> Services { get; } = new List<object>();

        public void UseMsmq(Action<MsmqConfigurator> configure)
        {
            // The MsmqConfigurator is dropped after the callback and only the name "msmq" is kept,
            // where MassTransit would set up an MSMQ transport.
            var msmq = new MsmqConfigurator();
            configure?.Invoke(msmq);
            Transport = "msmq";
        }

        public void UseJsonSerializer()
        {
            Serializer = "json";
        }

        public void ReceiveFrom(string uriString)
        {
            ReceiveAddress = new Uri(uriString);
        }

        public void ConfigureService<TService>(BusServiceLayer layer, Action<TService> configure) where TService : new()
        {
            var service = new TService();
            configure(service);
            Services.Add(service);
        }
    }

    public class MsmqConfigurator
    {
        internal bool MulticastSubscriptionClient { get; private set; }

        public void UseMulticastSubscriptionClient()
        {
            MulticastSubscriptionClient = true;
        }
    }
}
