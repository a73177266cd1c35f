/*
 * Rounds seconds with Math.Round, which sends halves to the even neighbour: 2.5 gives 2, 3.5 gives
 * 4.
 */
using System;

namespace Survival.Models.Separate
{
    public static class TimeManager
    {
        /// <summary>Seconds rounded to whole seconds.</summary>
        public static int RoundTime(double seconds)
        {
            return (int)Math.Round(seconds);
        }
    }
}
