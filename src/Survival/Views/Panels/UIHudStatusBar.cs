using System.Collections.Generic;
using UnityEngine;

namespace Survival.Views.Panels
{
    /// <summary>
    /// The HUD's status bar: the statuses it shows.
    /// </summary>
    public class UIHudStatusBar : MonoBehaviour
    {
        public readonly HashSet<string> Statuses = new HashSet<string>();

        public void ShowStatus(string status)
        {
            Statuses.Add(status);
        }

        public void HideStatus(string status)
        {
            Statuses.Remove(status);
        }
    }
}
