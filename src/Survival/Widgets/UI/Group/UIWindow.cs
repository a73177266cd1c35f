using System;
using Acme.Gui.Interfaces;
using UnityEngine;

namespace Survival.Widgets.UI.Group
{
    /// <summary>
    /// Base of the window views (created hidden): Show activates, Hide deactivates then calls back.
    /// </summary>
    public abstract class UIWindow : MonoBehaviour, IWindowView
    {
        public void Show()
        {
            gameObject.SetActive(true);
        }

        public virtual void Hide(Action onComplete)
        {
            gameObject.SetActive(false);
            onComplete?.Invoke();
        }

        public virtual void Unlisten()
        {
        }
    }
}
