// Stand-in for the maker's game timers: they run in game time and fire EndGameTimer with their id.
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace Acme.Utils
{
    public class EndGameTimer : Signal<int, EndGameTimer>
    {
    }

    public class GameTimer : ITickable
    {
        private class Timer
        {
            public int Id;
            public float Duration, Left;
            public bool Pausable, Repeat;
        }

        private readonly EndGameTimer _endGameTimer;
        private readonly List<Timer> _timers = new();
        private int _lastId;

        public GameTimer(EndGameTimer endGameTimer)
        {
            _endGameTimer = endGameTimer;
        }

        /// Pausable timers stand still while it is set.
        public bool IsPause { get; set; }

        /// Starts a timer; ids start at 1.
        public int Start(float duration, bool pausable, bool repeat)
        {
            _timers.Add(new Timer { Id = ++_lastId, Duration = duration, Left = duration, Pausable = pausable, Repeat = repeat });
            return _lastId;
        }

        public void Tick()
        {
            foreach (var timer in _timers.ToArray())
            {
                if (timer.Pausable && IsPause) continue;
                timer.Left -= Time.deltaTime;
                if (timer.Left > 0) continue;
                if (timer.Repeat) timer.Left += timer.Duration;
                else _timers.Remove(timer);
                _endGameTimer.Fire(timer.Id);
            }
        }
    }
}
