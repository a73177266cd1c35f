using UnityEngine;

namespace Survival.Views
{
    /// <summary>
    /// A panel's view: attaching parents it under a window and shows it, detaching hides it.
    /// </summary>
    public abstract class UIPanelView : MonoBehaviour
    {
        public void Attach(Transform parent)
        {
            transform.SetParent(parent);
            gameObject.SetActive(true);
        }

        public void Detach()
        {
            gameObject.SetActive(false);
        }
    }
}
