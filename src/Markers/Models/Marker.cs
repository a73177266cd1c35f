using System;
using UnityEngine;

namespace Markers.Models
{
    /// <summary>A map marker: where it stands and what a tap on it does.</summary>
    public class Marker
    {
        public readonly string Uid;
        public Vector3 Position;

        private readonly Action _click;

        public Marker(string uid, string icon, Vector3 position, float scale, Color color, Color pulseColor,
            bool pulse, float alpha, Action click)
        {
            Uid = uid;
            Position = position;
            _click = click;
        }

        public void Click() => _click();
    }
}
