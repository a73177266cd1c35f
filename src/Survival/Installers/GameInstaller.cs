/*
 * Sets up the game scene's Zenject container. InstallBindings binds each signal class as one
 * shared instance, then the services, data models, managers and their nested Transitions classes,
 * and the UI views, each view made as a new component on its own game object. The installer also
 * binds itself as IInitializable, so once the container is built Zenject calls Initialize, which
 * starts the status manager listening and activates the HUD status bar.
 */
using Acme.Analytics;
using Acme.Cloud.DataService;
using Acme.Cloud.DataService.Interfaces;
using Acme.Gui.Controllers;
using Acme.Gui.Signals;
using Acme.Localization.Controllers;
using Acme.Market;
using Acme.Utils;
using Containers.Controllers;
using DamageSystem.HelthBar;
using DefaultNamespace;
using DefaultNamespace.Survival.Ai.Enemy;
using Dublons;
using Dublons.Signals;
using InteractableInterface.Signals;
using Markers.Signals;
using Observer;
using Other;
using Setting.Models;
using Spreadsheets.Stepables;
using Statistics.Signals;
using Survival.Controllers;
using Survival.Controllers.Handles;
using Survival.Models;
using Survival.Signals;
using Survival.Views;
using Survival.Views.Panels;
using Survival.Views.UIPanels;
using Survival.Views.UIView;
using Survival.Widgets.UI.Group.Window;
using Survival.Windows;
using Survival.Windows.Panels;
using Things.Models;
using UnityEngine;
using Zenject;

namespace Survival.Installers
{
    /// <summary>
    /// The start: binds the signals, controllers, panels, data and views of the game scene.
    /// </summary>
    public class GameInstaller : MonoInstaller, IInitializable
    {
        /// <summary>
        /// Assigned in the Unity inspector and bound as-is below, so each injection of UIModelEnemy
        /// receives this scene object.
        /// </summary>
        public UIModelEnemy ModelEnemy;

        public override void InstallBindings()
        {
            BindSignals();

            // AsSingle gives one instance per container, created on first resolve and shared by
            // every class that injects the type.
            Container.Bind<AnalyticsManager>().AsSingle();
            // Consumers ask for IDataService and receive LocalDataService, so changing the data
            // backend needs only this line.
            Container.Bind<IDataService>().To<LocalDataService>().AsSingle();
            Container.Bind<LocalizationManager>().AsSingle();
            Container.Bind<WindowsController>().AsSingle();
            Container.Bind<AdvertiseShow>().AsSingle();
            Container.Bind<MarketController>().AsSingle();
            Container.Bind<GoodsList>().AsSingle();
            Container.Bind<IAPsDataBase>().AsSingle();
            // BindInterfacesAndSelfTo also binds every interface the class implements to the same
            // instance, so Zenject lifecycle interfaces such as ITickable, if implemented, are
            // driven by the container.
            Container.BindInterfacesAndSelfTo<GameTimer>().AsSingle();

            Container.Bind<UIModelEnemy>().FromInstance(ModelEnemy);
            // The EnemyModels asset is loaded from a Resources folder while bindings are
            // installed; Resources.Load returns null when no such asset exists.
            Container.Bind<EnemyModels>().FromInstance(Resources.Load<EnemyModels>("EnemyModels"));
            // UIGameWorldRaycast injects this EnemyFabric directly to find the enemy manager of a
            // struck game object by its instance id.
            Container.BindInterfacesAndSelfTo<EnemyFabric>().AsSingle();
            Container.Bind<HealthBarManager>().AsSingle();
            Container.Bind<DropContainerManager>().AsSingle();

            Container.Bind<Items>().AsSingle();
            Container.Bind<Stations>().AsSingle();
            // One shared StationManager: the world's station sets Current before opening the
            // window, and CraftUpgradableManager reads it in SetParameter.
            Container.Bind<StationManager>().AsSingle();
            Container.Bind<ProcessesManager>().AsSingle();
            Container.Bind<ObserverManager>().AsSingle();
            Container.BindInterfacesAndSelfTo<StackContainer>().AsSingle();
            Container.BindInterfacesAndSelfTo<Wallet>().AsSingle();
            Container.BindInterfacesAndSelfTo<Stepper>().AsSingle();

            Container.Bind<GameSettings>().AsSingle();
            Container.Bind<StatusManager>().AsSingle();
            Container.Bind<PauseManager.Transitions>().AsSingle();
            Container.Bind<RegularIAPsManager.Transitions>().AsSingle();
            Container.Bind<StationUpgradableManager.Transitions>().AsSingle();
            Container.Bind<UpgradeStationManager.Transitions>().AsSingle();
            Container.BindInterfacesAndSelfTo<RegularIAPsManager>().AsSingle();
            Container.BindInterfacesAndSelfTo<RecipesManager>().AsSingle();
            Container.BindInterfacesAndSelfTo<RecipesUpgradableManager>().AsSingle();
            Container.BindInterfacesAndSelfTo<StationUpgradableManager>().AsSingle();
            Container.BindInterfacesAndSelfTo<UpgradeStationManager>().AsSingle();

            // Each view is created on first resolve as a new component on a new game object, one
            // per view type.
            Container.Bind<UIPauseView>().FromNewComponentOnNewGameObject().AsSingle();
            Container.Bind<UIPopupView>().FromNewComponentOnNewGameObject().AsSingle();
            Container.Bind<UIBankWindow>().FromNewComponentOnNewGameObject().AsSingle();
            Container.Bind<UICraftWindow>().FromNewComponentOnNewGameObject().AsSingle();
            Container.Bind<UIHudStatusBar>().FromNewComponentOnNewGameObject().AsSingle();
            Container.Bind<UIRegularIAPsPanel>().FromNewComponentOnNewGameObject().AsSingle();
            Container.Bind<Loading>().FromNewComponentOnNewGameObject().AsSingle();
            Container.Bind<UIRecipesPanel>().FromNewComponentOnNewGameObject().AsSingle();
            Container.Bind<UIRecipesUpgradablePanel>().FromNewComponentOnNewGameObject().AsSingle();
            Container.Bind<UIStationUpgradablePanel>().FromNewComponentOnNewGameObject().AsSingle();
            Container.Bind<UIUpgradeStationPanel>().FromNewComponentOnNewGameObject().AsSingle();

            // Registering the installer as IInitializable makes Zenject call Initialize after the
            // container is ready.
            Container.Bind<IInitializable>().FromInstance(this);
        }

        /// <summary>
        /// One instance per signal type, so every class that fires a signal and every class that
        /// subscribes to it hold the same object.
        /// </summary>
        private void BindSignals()
        {
            Container.Bind<EnemyActionDone>().AsSingle();
            Container.Bind<EnemyCreate>().AsSingle();
            Container.Bind<EnemyDestroy>().AsSingle();
            Container.Bind<VehicleArrivedToPoint>().AsSingle();
            Container.Bind<AddExpirience>().AsSingle();
            Container.Bind<StatisticsInc>().AsSingle();
            Container.Bind<ListenMarker>().AsSingle();
            Container.Bind<UnlistenMarker>().AsSingle();
            Container.Bind<EndGameTimer>().AsSingle();
            Container.Bind<OnBack>().AsSingle();
            Container.Bind<AddItem>().AsSingle();
            Container.Bind<RecipeSelect>().AsSingle();
            Container.Bind<StationRecipeSelect>().AsSingle();
            Container.Bind<StationRecipeReset>().AsSingle();
            Container.Bind<UpdateInterfaceTree>().AsSingle();
            Container.Bind<DublonAdd>().AsSingle();
            Container.Bind<DublonSubtract>().AsSingle();
            Container.Bind<DublonSignals>().AsSingle();
            Container.Bind<StatusShow>().AsSingle();
            Container.Bind<StatusHide>().AsSingle();
            Container.Bind<StatusSignals>().AsSingle();
        }

        /// <summary>
        /// The HUD's status bar is on screen and follows the status signals from the start.
        /// </summary>
        public void Initialize()
        {
            Container.Resolve<StatusManager>().Listen();
            // Resolve returns the single UIHudStatusBar from its binding, creating its game object
            // if nothing resolved it earlier; activating it puts the bar on screen after the
            // status manager is listening.
            Container.Resolve<UIHudStatusBar>().gameObject.SetActive(true);
        }
    }
}
