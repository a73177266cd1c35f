using Acme.Gui.Interfaces;

namespace Survival.Interfaces
{
    /// <summary>A panel of the bank window.</summary>
    public interface IBank : IPanel
    {
    }
}
