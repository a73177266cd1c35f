// Stand-in for DOTween: only the delayed call, run by the engine's frames in game time.
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tween
    {
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback)
        {
            Engine.Delayed.Add((Time.time + delay, () => callback()));
            return new Tween();
        }
    }
}
