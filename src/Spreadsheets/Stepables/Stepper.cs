/*
 * On each Zenject tick, steps every IStepable from the injected list in list order, skipping any
 * whose IsPaused is true at that moment.
 */
using System.Collections.Generic;
using Zenject;

namespace Spreadsheets.Stepables
{
    public interface IStepable
    {
        bool IsPaused { get; }
        void Step();
    }

    /// <summary>Every frame, steps each IStepable that isn't paused.</summary>
    public class Stepper : ITickable
    {
        private readonly List<IStepable> _stepables;

        public Stepper(List<IStepable> stepables)
        {
            _stepables = stepables;
        }

        public void Tick()
        {
            foreach (var s in _stepables)
            {
                if (!s.IsPaused) s.Step();
            }
        }
    }
}
