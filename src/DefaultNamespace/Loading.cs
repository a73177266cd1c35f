using UnityEngine;

namespace DefaultNamespace
{
    /// <summary>
    /// The loading overlay: shown while running.
    /// </summary>
    public class Loading : MonoBehaviour
    {
        public bool IsRunning => gameObject.activeSelf;

        public void Run()
        {
            gameObject.SetActive(true);
        }

        public void Stop()
        {
            gameObject.SetActive(false);
        }
    }
}
