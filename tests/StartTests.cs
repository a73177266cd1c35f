/*
 * Builds the installer scene and checks that key services, the panel uids, one bank and four
 * crafting entries resolve from its container, then runs a second of frames.
 */
using System.Linq;
using Acme.Gui.Controllers;
using Acme.Gui.Interfaces;
using DefaultNamespace.Survival.Ai.Enemy;
using Spreadsheets.Stepables;
using Survival.Interfaces;
using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void InstallerSceneResolvesTheGameAndRunsFrames()
        {
            var scene = new TestScene();
            Assert.NotNull(scene.Get<EnemyFabric>());
            Assert.NotNull(scene.Get<WindowsController>());
            Assert.NotNull(scene.Get<Stepper>());
            // Distinct and OrderBy make the check ignore repeated uids and registration order.
            Assert.Equal(new[] { "Recipes", "RecipesUpgradable", "RegularIAPs", "StationUpgradable", "UprgadeStation" },
                scene.Context.Container.ResolveAll<IPanel>().Select(p => p.Uid).Distinct().OrderBy(u => u));
            Assert.Single(scene.Context.Container.ResolveAll<IBank>());
            Assert.Equal(4, scene.Context.Container.ResolveAll<ICrafting>().Count);
            TestScene.Frames(1f);
        }
    }
}
