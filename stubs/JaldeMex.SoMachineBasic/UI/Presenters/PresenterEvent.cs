// Stand-in for the rest of the application: an event of the presenters' publish/subscribe: keeps its subscribers and calls them on Publish.
using System;
using System.Collections.Generic;

namespace JaldeMex.Automation.SoMachineBasic.UI.Presenters
{
    public class PresenterEvent<TArgs>
    {
        private readonly List<Action<TArgs>> _handlers = new List<Action<TArgs>>();

        public void Subscribe(Action<TArgs> handler)
        {
            lock (_handlers)
            {
                _handlers.Add(handler);
            }
        }

        public void Publish(TArgs args)
        {
            Action<TArgs>[] handlers;
            lock (_handlers)
            {
                handlers = _handlers.ToArray();
            }

            foreach (var handler in handlers)
            {
                handler(args);
            }
        }
    }
}
