/*
 * Holds the bank panel's coin packs and IAP items from SetGoods and forwards clicks to the
 * callbacks from Listen. A buy click passes the pack at the clicked index; a video click is
 * dropped while the video cell is inactive.
 */
using System;
using System.Collections.Generic;
using Acme.Market;

namespace Survival.Views.UIView
{
    /// <summary>
    /// The bank's coin packs and its video cell; the video button works only while the cell is active.
    /// </summary>
    public class UIRegularIAPsPanel : UIPanelView
    {
        public readonly UIVideoCell VideoCell = new UIVideoCell();
        public List<Goods> Goods { get; private set; }
        public List<IAPItem> Iaps { get; private set; }

        private Action<Goods> _onBuy;
        private Action _onVideo;

        public void SetGoods(List<Goods> goods, List<IAPItem> iaps)
        {
            Goods = goods;
            Iaps = iaps;
        }

        public void Listen(Action<Goods> onBuy, Action onVideo)
        {
            _onBuy = onBuy;
            _onVideo = onVideo;
        }

        public void Unlisten()
        {
            _onBuy = null;
            _onVideo = null;
        }

        /// <summary>
        /// The index must lie within Goods, which SetGoods has to fill first; otherwise indexing
        /// throws.
        /// </summary>
        public void OnBuyClick(int index) => _onBuy?.Invoke(Goods[index]);

        public void OnVideoClick()
        {
            if (VideoCell.Active)
            {
                _onVideo?.Invoke();
            }
        }
    }
}
