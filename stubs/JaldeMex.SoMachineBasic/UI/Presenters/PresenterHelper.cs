// Stand-in for the rest of the application: PresenterHelper, the presenters' publish/subscribe by event type and the shared main presenter.
using System;
using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Main;

namespace JaldeMex.Automation.SoMachineBasic.UI.Presenters
{
    public static class PresenterHelper
    {
        private static readonly Dictionary<Type, object> Events = new Dictionary<Type, object>();

        public static MainPresenter Presenter { get; set; }

        public static TEvent GetEvent<TEvent>() where TEvent : new()
        {
            lock (Events)
            {
                object found;
                if (!Events.TryGetValue(typeof(TEvent), out found))
                {
                    found = new TEvent();
                    Events.Add(typeof(TEvent), found);
                }

                return (TEvent)found;
            }
        }

        public static void Publish<TEvent, TArgs>(TArgs args) where TEvent : PresenterEvent<TArgs>, new()
        {
            GetEvent<TEvent>().Publish(args);
        }

        public static void Publish<TEvent, TArgs>(TEvent presenterEvent, TArgs args) where TEvent : PresenterEvent<TArgs>, new()
        {
            Publish<TEvent, TArgs>(args);
        }
    }
}
