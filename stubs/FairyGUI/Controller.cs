// Stand-in for FairyGUI: Controller (pages of a component) and Transition (a timed animation of a component).
using System;

namespace FairyGUI
{
    public class Controller
    {
        internal readonly string name;
        readonly int _pageCount;
        int _selectedIndex;

        internal Controller(string name, int pageCount)
        {
            this.name = name;
            _pageCount = pageCount;
        }

        public int selectedIndex
        {
            get { return _selectedIndex; }
            set
            {
                if (value < -1 || value >= _pageCount)
                    throw new ArgumentException("Invalid selected index " + value + " of controller " + name);
                _selectedIndex = value;
            }
        }
    }

    public delegate void PlayCompleteCallback();

    /// <summary>
    /// One play lasts the duration given by the view; the callback runs when the last play ends.
    /// </summary>
    public class Transition
    {
        internal readonly string name;
        readonly float _duration;
        int _times;
        PlayCompleteCallback _onComplete;

        internal Transition(string name, float duration)
        {
            this.name = name;
            _duration = duration;
        }

        public void Play(PlayCompleteCallback onComplete)
        {
            Play(1, 0, onComplete);
        }

        /// <summary>
        /// times -1 (or 0) plays forever.
        /// </summary>
        public void Play(int times, float delay, PlayCompleteCallback onComplete)
        {
            _times = times;
            _onComplete = onComplete;
            Timers.inst.Add(delay + _duration, 1, OnPlayEnd);
        }

        internal void Stop()
        {
            Timers.inst.Remove(OnPlayEnd);
        }

        void OnPlayEnd(object param)
        {
            if (_times > 0 && --_times == 0)
            {
                if (_onComplete != null)
                    _onComplete();
                return;
            }
            Timers.inst.Add(_duration, 1, OnPlayEnd);
        }
    }
}
