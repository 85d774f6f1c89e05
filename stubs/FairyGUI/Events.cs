// Stand-in for FairyGUI: event listeners (onClick, onTouchBegin, onTouchEnd, onClickItem) and their context.
using System;
using System.Collections.Generic;

namespace FairyGUI
{
    public delegate void EventCallback0();
    public delegate void EventCallback1(EventContext context);

    public class EventContext
    {
        public object sender;
        public object data;
    }

    /// <summary>
    /// Callbacks run in the order they were added; adding one that is already there keeps just one.
    /// </summary>
    public class EventListener
    {
        readonly object _owner;
        readonly List<Delegate> _callbacks = new List<Delegate>();

        internal EventListener(object owner)
        {
            _owner = owner;
        }

        public void Add(EventCallback0 callback) { _callbacks.Remove(callback); _callbacks.Add(callback); }

        public void Add(EventCallback1 callback) { _callbacks.Remove(callback); _callbacks.Add(callback); }

        internal void Remove(EventCallback1 callback) { _callbacks.Remove(callback); }

        public void Set(EventCallback0 callback)
        {
            _callbacks.Clear();
            _callbacks.Add(callback);
        }

        /// <summary>
        /// Runs every callback with sender = the owner of this listener.
        /// </summary>
        public void Call(object data = null)
        {
            EventContext context = new EventContext { sender = _owner, data = data };
            foreach (Delegate callback in _callbacks.ToArray())
            {
                if (callback is EventCallback1 withContext)
                    withContext(context);
                else
                    ((EventCallback0)callback)();
            }
        }
    }
}
