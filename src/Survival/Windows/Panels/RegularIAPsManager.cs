/*
 * Runs the bank panel: it lists coin packs and IAP items, buys goods through the market controller
 * and grants coins for a rewarded video. Video availability comes from a timer that grows with
 * real time up to one day; each third of a day earns one video, up to three. Attach restores the
 * timer from saved values, Step advances it each frame and saves it with the current time, and
 * each finished video spends one third. Listen rearms the purchase handler, so only the first
 * completed purchase per listen grants coins and opens the purchase done popup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Acme.Cloud.DataService.Interfaces;
using Acme.Gui.Controllers;
using Acme.Gui.Interfaces;
using Acme.Gui.Signals;
using Acme.Market;
using DefaultNamespace;
using Dublons.Signals;
using Other;
using Spreadsheets.Stepables;
using Survival.Interfaces;
using Survival.Views.UIView;
using UnityEngine;

namespace Survival.Windows.Panels
{
	public class RegularIAPsManager : IBank, IStepable, IPanel
	{
		public class Transitions
		{
			public readonly OpenSignal<PurchaseDonePopupManager, Goods> PurchaseDone;

			public Transitions(WindowsController window)
			{
				PurchaseDone = window.Window<PurchaseDonePopupManager, Goods>();
			}
		}

		private const string VIDEO_TIMER_KEY = "iaps.video.timer";
		private const string EXIT_MANAGER_KEY = "iaps.manager.exit";

		/// <summary>
		/// Seconds in a day. The timer never exceeds this, and a third of it (28800) is both the
		/// cost and the refill time of one video.
		/// </summary>
		private const int VIDEO_TIME_FULL_RESTORE = 86400;
		private const int VIDEO_MAX_SHOW = 3;

		private readonly UIRegularIAPsPanel _view;
		private readonly GoodsList _goods;
		private readonly MarketController _marketController;
		private readonly AdvertiseShow _advertise;
		private readonly Transitions _transitions;
		private readonly Loading _loading;
		private readonly DublonSignals _dublonSignals;
		private readonly List<Goods> _coinPacks;
		private readonly List<IAPItem> _iaps;

		private readonly IDataService _dataService;
		private bool _isOpen;

		private int _videoTimerFinish;
		private float _timer;

		public RegularIAPsManager(UIRegularIAPsPanel view, GoodsList goods, IAPsDataBase iaps,
			MarketController marketController,
			AdvertiseShow advertise, DublonSignals dublonSignals,
			IDataService dataService,
			Transitions transitions, Loading loading)
		{
			_view = view;
			_goods = goods;
			_marketController = marketController;
			_advertise = advertise;
			_transitions = transitions;
			_loading = loading;
			_dublonSignals = dublonSignals;
			_dataService = dataService;

			_coinPacks = goods.All.ToList().FindAll(x => x.Uid.Contains("nuclear_coins"));
			_iaps = iaps.GetAll().ToList();
		}

		private void OnOpen()
		{
			_timer = _dataService.GetFloat(VIDEO_TIMER_KEY);
			long exitTicks = _dataService.GetLong(EXIT_MANAGER_KEY);
			// Adds the whole seconds elapsed since Step last saved the exit time. For example, a
			// saved timer of 1000 and 3600 seconds away give 4600.
			_timer += (DateTime.Now.Ticks - exitTicks) / TimeSpan.TicksPerSecond;
			if (_timer > VIDEO_TIME_FULL_RESTORE) _timer = VIDEO_TIME_FULL_RESTORE;
			_videoTimerFinish = (int)(_timer / VIDEO_MAX_SHOW);
		}

		public string Uid => "RegularIAPs";

		public void Attach(Transform parent)
		{
			OnOpen();
			_view.Attach(parent);
			_view.SetGoods(_coinPacks, _iaps);
		}

		public void Detach()
		{
			_view.Detach();
			_loading.Stop();
		}

		public void Listen()
		{
			_isOpen = false;
			_view.Listen(OnBuy, OnVideo);
		}

		public void Unlisten()
		{
			_view.Unlisten();
		}

		private void OnVideo()
		{
			_advertise.ShowVideo("bank", OnComplete);
		}

		private void OnComplete(Advertising.Enums.Result advertiseResult)
		{
			if (advertiseResult != Advertising.Enums.Result.Finished)
			{
				return;
			}

			_timer -= VIDEO_TIME_FULL_RESTORE / VIDEO_MAX_SHOW;

			Goods goods = _goods.All.ToList().Find(x => x.Uid.Contains("coins_video"));
			_dublonSignals.DublonAdd.Fire(goods.Reward[0].Amount);
			_transitions.PurchaseDone.Fire(goods);
		}

		private void OnBuy(Goods goods)
		{
			// The loading indicator runs only when a connection is available, and both the success
			// and failure callbacks stop it.
			if (!_advertise.NoInternet())
			{
				_loading.Run();
			}

			_marketController.Buy(goods, OnBuyComplete, OnFail);
		}

		private void OnFail()
		{
			_loading.Stop();
		}

		private void OnBuyComplete(Goods goods)
		{
			_loading.Stop();
			if (!_isOpen)
			{
				foreach (var reward in goods.Reward)
				{
					if (reward.Product.Uid.Equals("nuclear_coins"))
					{
						_dublonSignals.DublonAdd.Fire(reward.Amount);
						_advertise.DisableAdvertise();
					}
				}

				_transitions.PurchaseDone.Fire(goods);
				_isOpen = true;
			}
		}

		public bool IsPaused => !_view.gameObject.activeInHierarchy;

		public void Step()
		{
			_timer += Time.deltaTime;
			if (_timer > VIDEO_TIME_FULL_RESTORE) _timer = VIDEO_TIME_FULL_RESTORE;

			// Counts the ready videos. A timer of 30000 gives 30000 / 86400 * 3 = 1.04, which
			// truncates to 1, and the cell is active only when at least one video is ready.
			_videoTimerFinish = (int)(_timer / VIDEO_TIME_FULL_RESTORE * VIDEO_MAX_SHOW);
			_view.VideoCell.SwitchTimer(_videoTimerFinish);
			_view.VideoCell.Activate(_videoTimerFinish > 0);

			// Seconds until the next video. With 1 video ready and a timer of 30000, this is 2 *
			// 28800 - 30000 = 27600, shown as 07:40:00.
			float timeWait = (_videoTimerFinish + 1) * VIDEO_TIME_FULL_RESTORE / VIDEO_MAX_SHOW - _timer;
			TimeSpan time = TimeSpan.FromSeconds((int)timeWait);

			_view.VideoCell.SetTime(time.ToString());
			_dataService.SetFloat(VIDEO_TIMER_KEY, _timer);
			_dataService.SetLong(EXIT_MANAGER_KEY, DateTime.Now.Ticks);
		}
	}
}
