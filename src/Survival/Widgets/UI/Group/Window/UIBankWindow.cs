/*
 * The bank's panel window; attaching and hide-time detaching come from UIPanelWindow.
 */
namespace Survival.Widgets.UI.Group.Window
{
    public class UIBankWindow : UIPanelWindow
    {
    }
}
