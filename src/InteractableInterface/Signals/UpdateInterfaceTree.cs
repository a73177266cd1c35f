using Zenject;

namespace InteractableInterface.Signals
{
    /// <summary>Something shown in the world's interface changed (a station slot completed).</summary>
    public class UpdateInterfaceTree : Signal<UpdateInterfaceTree> { }
}
