using System;
using System.Collections.Generic;
using System.Linq;
using Acme.Gui.Controllers;
using Acme.Gui.Signals;
using Survival.Windows;

namespace Survival.Controllers.Handles
{
    /// <summary>
    /// The crafting processes running at once, kept as their end times in whole seconds; at most Limit.
    /// </summary>
    public class ProcessesManager
    {
        public const int Limit = 2;

        private readonly List<long> _ends = new List<long>();
        private readonly OpenSignal<AlertPopupManager, string> _alert;

        public ProcessesManager(WindowsController windows)
        {
            _alert = windows.Window<AlertPopupManager, string>();
        }

        private static long Now => DateTime.Now.Ticks / 10000000;

        public bool IsLimit()
        {
            _ends.RemoveAll(e => e <= Now);
            return _ends.Count >= Limit;
        }

        public void ShowNeedMore()
        {
            _alert.Fire("NeedMoreProcesses");
        }

        public void StartProcess(long seconds)
        {
            _ends.Add(Now + seconds);
        }

        /// <summary>Removes the process ending nearest to that many seconds from now (rounding differs by 1).</summary>
        public void RemoveProcessByTime(long seconds)
        {
            var end = Now + seconds;
            _ends.Remove(_ends.OrderBy(e => Math.Abs(e - end)).FirstOrDefault());
        }
    }
}
