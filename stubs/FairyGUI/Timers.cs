// Stand-in for FairyGUI: Timers, ticked each frame by the stage (see GRoot), on unscaled time.
using System.Collections.Generic;
using UnityEngine;

namespace FairyGUI
{
    public delegate void TimerCallback(object param);

    public class Timers
    {
        class Item
        {
            public TimerCallback callback;
            public float interval;
            public int repeat;
            public float start;
            public bool removed;
        }

        static Timers _inst;
        readonly List<Item> _items = new List<Item>();

        static Timers()
        {
            EngineHost.Resetting += () => _inst = null;
        }

        public static Timers inst
        {
            get
            {
                if (_inst == null)
                {
                    _inst = new Timers();
                    // The stage object is what ticks the timers.
                    _ = GRoot.inst;
                }
                return _inst;
            }
        }

        /// <summary>
        /// repeat 0 runs forever, n runs n times. Adding a callback that is already there starts it again.
        /// It never runs in the frame it was added in.
        /// </summary>
        public void Add(float interval, int repeat, TimerCallback callback)
        {
            Remove(callback);
            _items.Add(new Item { callback = callback, interval = interval, repeat = repeat, start = Time.realtimeSinceStartup });
        }

        internal void Remove(TimerCallback callback)
        {
            int index = _items.FindIndex(t => t.callback == callback);
            if (index < 0)
                return;
            _items[index].removed = true;
            _items.RemoveAt(index);
        }

        internal void Update()
        {
            float now = Time.realtimeSinceStartup;
            foreach (Item t in _items.ToArray())
            {
                if (t.removed || now <= t.start || now - t.start < t.interval - 0.0001f)
                    continue;
                t.start = now;
                if (t.repeat > 0 && --t.repeat == 0)
                    Remove(t.callback);
                t.callback(null);
            }
        }
    }
}
