// Stand-in for the composite event base.
using System;
using System.Collections.Generic;

namespace Intel.Composite.Interface
{
    /// <summary>
    /// Hands each published payload to every subscriber.
    /// </summary>
    public class CompositeEvent<TPayload>
    {
        private readonly List<Action<TPayload>> subscribers = new();

        public void Subscribe(Action<TPayload> action) => subscribers.Add(action);

        public void Publish(TPayload payload) => subscribers.ForEach(subscriber => subscriber(payload));
    }
}
