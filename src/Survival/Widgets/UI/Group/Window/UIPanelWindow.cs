using Acme.Gui.Interfaces;

namespace Survival.Widgets.UI.Group.Window
{
    /// <summary>
    /// A window view that holds panels: each attached panel is parented under it.
    /// </summary>
    public class UIPanelWindow : UIWindow, IPanelContainer
    {
        public void Attach(IPanel panel)
        {
            panel.Attach(transform);
        }
    }
}
