/*
 * Two string-carrying signals, plus a holder bundling both so that a class injects StatusSignals
 * once to reach show and hide.
 */
using Zenject;

namespace Survival.Signals
{
    public class StatusShow : Signal<string, StatusShow>
    {
    }

    public class StatusHide : Signal<string, StatusHide>
    {
    }

    public class StatusSignals
    {
        public readonly StatusShow Show;
        public readonly StatusHide Hide;

        public StatusSignals(StatusShow show, StatusHide hide)
        {
            Show = show;
            Hide = hide;
        }
    }
}
