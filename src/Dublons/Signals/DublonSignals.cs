using System;
using Zenject;

namespace Dublons.Signals
{
    public class DublonAdd : Signal<int, DublonAdd> { }

    /// <summary>Spends the amount; the action runs only if the balance covers it.</summary>
    public class DublonSubtract : Signal<int, Action, DublonSubtract> { }

    public class DublonSignals
    {
        public readonly DublonAdd DublonAdd;
        public readonly DublonSubtract DublonSubtract;

        public DublonSignals(DublonAdd dublonAdd, DublonSubtract dublonSubtract)
        {
            DublonAdd = dublonAdd;
            DublonSubtract = dublonSubtract;
        }
    }
}
