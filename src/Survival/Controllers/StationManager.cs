using Survival.Models;

namespace Survival.Controllers
{
    /// <summary>The station whose window is open (the world's station sets it before opening).</summary>
    public class StationManager
    {
        public StationInstance Current { get; set; }
    }
}
