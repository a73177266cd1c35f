/*
 * Bridges the status signals to the HUD status bar. Listen subscribes the bar's show and hide
 * methods, and Unlisten removes them.
 */
using System;
using Survival.Signals;
using Survival.Views.Panels;
using UnityEngine;
using Zenject;
using Object = UnityEngine.Object;

namespace Survival.Windows.Panels
{
    public class StatusManager
    {
        private readonly UIHudStatusBar _view;
        private readonly StatusSignals _status;

        public StatusManager(UIHudStatusBar view, StatusSignals status)
        {
            _view = view;
            _status = status;
        }

        public void Listen()
        {
            _status.Show.Listen(_view.ShowStatus);
            _status.Hide.Listen(_view.HideStatus);
        }

        public void Unlisten()
        {
            _status.Hide.Unlisten(_view.HideStatus);
            
            // A ZenjectException raised while removing the show handler is logged rather than
            // thrown, so it does not escape Unlisten.
            try
            {
                _status.Show.Unlisten(_view.ShowStatus);
            }
            catch (ZenjectException e)
            {
                Debug.LogError("[StatusManage.Unlisten] Zenject Error Unlisten ShowStatus");
                Debug.LogError(e.Message);
            }
        }
    }
}
