// Stand-in for the maker's market: a billing that answers every purchase unpaid.
using System;

namespace Acme.Market
{
    public class MarketController
    {
        private Goods _goods;
        private Action<Goods> _onComplete;

        /// Calls onFail at once and keeps the purchase as the last asked one.
        public void Buy(Goods goods, Action<Goods> onComplete, Action onFail)
        {
            _goods = goods;
            _onComplete = onComplete;
            onFail();
        }

        /// Only a test's own call may use this: the store pays the last asked purchase.
        public void CompletePurchase() => _onComplete(_goods);
    }
}
