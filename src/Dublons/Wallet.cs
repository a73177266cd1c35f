/*
 * Keeps the dublon balance in the data service under one key and changes it when signals arrive.
 * Initialize must run first so the signals are heard. Every read of Balance goes back to the data
 * service.
 */
using System;
using Acme.Cloud.DataService.Interfaces;
using Dublons.Signals;
using Zenject;

namespace Dublons
{
    /// <summary>The dublon balance, saved through the data service; listens DublonAdd and DublonSubtract.</summary>
    public class Wallet : IInitializable
    {
        private const string Key = "Dublons";

        private readonly IDataService _data;
        private readonly DublonSignals _signals;

        public Wallet(IDataService data, DublonSignals signals)
        {
            _data = data;
            _signals = signals;
        }

        public long Balance => _data.GetLong(Key);

        public void Initialize()
        {
            _signals.DublonAdd.Listen(OnAdd);
            _signals.DublonSubtract.Listen(OnSubtract);
        }

        private void OnAdd(int amount)
        {
            _data.SetLong(Key, Balance + amount);
        }

        private void OnSubtract(int amount, Action onEnough)
        {
            // With a balance of 30 and an amount of 50, this returns at once: nothing is spent and
            // the action doesn't run.
            if (Balance < amount) return;
            OnAdd(-amount);
            onEnough();
        }
    }
}
