// Stand-in for MassTransit 2.x: the bus interface the MSMQ log appender uses.
using System;

namespace MassTransit
{
    public interface IServiceBus : IDisposable
    {
        void Probe();
        void Publish<T>(T message) where T : class;
    }
}
