using UnityEngine;

namespace Survival.Models
{
    /// <summary>A data asset that can be emptied.</summary>
    public abstract class DownloadableScriptableObject : ScriptableObject
    {
        public abstract void Clear();
    }
}
