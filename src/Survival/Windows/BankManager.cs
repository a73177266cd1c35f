using System.Collections.Generic;
using Survival.Interfaces;
using Survival.Widgets.UI.Group.Window;

namespace Survival.Windows
{
    /// <summary>
    /// The bank window: its panels in the bank window view.
    /// </summary>
    public class BankManager : PanelWindowManager<IBank>
    {
        public BankManager(UIBankWindow view, List<IBank> panels) : base(view, panels)
        {
        }
    }
}
