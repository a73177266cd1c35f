/*
 * Tests enemy creation and the enemy managers in a scene with the player at (0,0,10). FightTests
 * subscribes to the destroy, statistics and experience signals in its constructor, so each test
 * can compare what an enemy's life produced. Its helpers spawn through EnemyFabric, read
 * components off the spawned GameObject and deal player hits through UIGameWorldRaycast.
 * EnemyTests covers spawning, walking and attack timing, damage and healing, death and removal,
 * pause, markers, and ManagerZombie's step sequence through the Probe subclass.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Acme.Analytics;
using Acme.Utils;
using DamageSystem.HelthBar;
using DefaultNamespace.Survival.Ai.Enemy;
using DefaultNamespace.Survival.Ai.Enemy.ZombieAI;
using Markers.Models;
using Markers.Signals;
using Statistics.Signals;
using Survival.Ai.Enemy;
using Survival.Ai.Enemy.Interfaces;
using Survival.Components;
using Survival.Signals;
using Survival.Widgets.UI.Controll;
using UnityEngine;
using Xunit;
using static DefaultNamespace.Survival.Ai.Enemy.TypeEndAction;

namespace Tests
{
    /// Player at (0,0,10), hits of 25; logs kills, EnemyDestroy, experience.
    public abstract class FightTests
    {
        protected readonly TestScene S = new TestScene(new Vector3(0, 0, 10));
        protected readonly List<IEnemyManager> Destroyed = new();
        protected readonly List<string> Stats = new();
        protected int Exp;

        protected FightTests()
        {
            // Subscribed before any enemy exists, so every destroy, statistic and experience gain
            // in a test is caught.
            S.Get<EnemyDestroy>().Listen(Destroyed.Add);
            S.Get<StatisticsInc>().Listen(Stats.Add);
            S.Get<AddExpirience>().Listen(e => Exp += e);
        }

        protected EnemyFabric F => S.Get<EnemyFabric>();
        protected IEnemyManager Spawn(string uid, TypeManager type, float z = 0) => F.Create(uid, type, new Vector3(0, 0, z));
        protected IEnemyManager Zombie() => Spawn("Zombie", TypeManager.ZombieTutorial);
        protected static T Get<T>(IEnemyManager m) => m.GetObject.GetComponent<T>();
        protected static Vector3 Pos(IEnemyManager m) => m.GetObject.transform.position;
        protected static int Count(IEnemyManager m, string trigger) => Get<Animator>(m).Triggers.Count(t => t == trigger);
        /// <summary>
        /// Hits as the player does, through the scene's raycast component, not through DoDamage;
        /// the crab tests show this first hit angers an enemy.
        /// </summary>
        protected static void Hit(IEnemyManager m) => Object.FindObjectOfType<UIGameWorldRaycast>().HitEnemy(Get<BaseDamageableView>(m));
    }

    public class EnemyTests : FightTests
    {
        [Fact]
        public void CreateSpawnsEveryTypeEmptyUidNull()
        {
            var created = new List<IEnemyManager>();
            S.Get<EnemyCreate>().Listen(created.Add);
            var uids = new[] { "Crab", "Zombie", "ZombieSwimmer", "ZombieSwimmerOnRaft", "ZombieCommando", "ZombieCommandoOnRaft", "ZombieSoldier", "ZombieWalking", "Shark" };
            var p = new Vector3(1, 2, 3);
            for (var i = 0; i < 9; i++)
            {
                // The cast needs the uids listed in TypeManager's order, indices 0 to 8.
                var m = F.Create(uids[i], (TypeManager)i, p);
                var o = m.GetObject;
                Assert.Equal(p, o.transform.position);
                Assert.Equal("Enemies", o.transform.parent.gameObject.name);
                Assert.Equal("Enemy", o.tag);
                Assert.Same(m, F.GetManager(o.GetInstanceID()));
                Assert.NotSame(S.Get<EnemyModels>().Get(uids[i]), m.GetModel);
            }
            // Nine creates give eight fight.start events, so one of these types logs none.
            Assert.Equal(8, S.Get<AnalyticsManager>().Events.Count(e => e.Name == "fight.start"));
            Assert.Equal(uids, created.Select(m => m.GetTruncateUid));
            Assert.Null(F.Create("", TypeManager.Crab));
        }

        [Fact]
        public void ZombieWalksAttacksWalksAgainRaftRiderWaits()
        {
            var z = Zombie();
            var r = Spawn("ZombieSwimmerOnRaft", TypeManager.ZombieSwimmerOnRaft);
            TestScene.Frames(2);
            // At 1.5 m/s, 3 m in 2 s; the raft rider waits for its raft.
            Assert.Equal(3, Pos(z).z, 1);
            Assert.Equal(0, Pos(r).z);
            S.Get<EnemyActionDone>().Fire("other", Done);
            Assert.Equal(0, Count(z, "Attack"));
            TestScene.Frames(5);
            // Five seconds more bring the zombie to the player, and it attacks once.
            Assert.Equal(10, Pos(z).z, 1);
            Assert.Equal(1, Count(z, "Attack"));
            GameObject.FindWithTag("Player").transform.position = new Vector3(0, 0, 13);
            z.GetObject.SendMessage("EndAnimation");
            S.Get<VehicleArrivedToPoint>().Fire("Raft", 1);
            TestScene.Frames(1);
            Assert.Equal(11.5, Pos(z).z, 1);
            // One second later: zombie 10 + 1.5 = 11.5, and the raft rider at 2 after the arrival
            // signal.
            Assert.Equal(2, Pos(r).z, 1);
            TestScene.Frames(1.5f);
            // Reaching 13 at 1.5 m/s takes 2 s, and then the second attack comes.
            Assert.Equal(2, Count(z, "Attack"));
        }

        [Fact]
        public void HitsLowerHpHealSnapsFullAt99Percent()
        {
            var z = Zombie();
            var bar = S.Get<HealthBarManager>().Create(z.GetObject);
            Hit(z);
            Hit(z);
            // Two hits of 25 leave half; four hits kill, so the zombie has 100 HP.
            Assert.Equal(0.5f, bar.Value);
            Assert.True(bar.IsShown);
            Assert.Single(S.Get<AnalyticsManager>().Events, e => e.Name == "fight.counterattack");
            z.DoDamage(-48);
            Assert.Equal(0.98f, bar.Value);
            z.DoDamage(-1);
            // −48 heals to 0.98, and −1 more gives 0.99, which the bar shows as full; heals add no
            // Damage trigger.
            Assert.Equal(1f, bar.Value);
            Assert.Equal(2, Count(z, "Damage"));
            TestScene.Frames(2.9f);
            Assert.True(bar.IsShown);
            TestScene.Frames(0.2f);
            // The bar hides about 3 s after the last damage: shown at 2.9 s, gone at 3.1 s.
            Assert.False(bar.IsShown || bar.AvailableToShow);
        }

        [Fact]
        public void DeathRunsOnceMakesLootRemovesZombie()
        {
            var z = Zombie();
            var o = z.GetObject;
            TestScene.Frames(0.1f);
            for (var i = 0; i < 4; i++)
            {
                Hit(z);
            }
            // Four hits of 25 kill; this extra damage on the corpse must not run death again.
            z.DoDamage(25);
            Assert.True(Get<DropContainerComponent>(z).enabled);
            Assert.Equal(LayerMask.NameToLayer("DropContainer"), o.layer);
            Assert.Equal("DropContainer", o.tag);
            Assert.Equal(new[] { z }, Destroyed);
            Assert.Equal(20, Exp);
            // Unlike the crab, the zombie counts its kill at death, before its drop is taken.
            Assert.Equal(new[] { "player.enemyKills" }, Stats);
            Assert.Null(F.GetManager(o.GetInstanceID()));
            TestScene.Frames(0.1f);
            Assert.True(o == null);
        }

        [Fact]
        public void DestroyOneKillOrDestroyAllNoKill()
        {
            var a = Zombie();
            var b = Zombie();
            var c = Spawn("Crab", TypeManager.Crab);
            F.Destroy(a.GetObject.GetInstanceID());
            F.Destroy(b.GetObject.GetInstanceID(), false);
            // Destroy without the flag counts a kill but fires no EnemyDestroy; with false it
            // fires EnemyDestroy and counts no kill.
            Assert.Equal(new[] { "player.enemyKills" }, Stats);
            Assert.Equal(new[] { b }, Destroyed);
            Assert.Null(F.GetManager(a.GetObject.GetInstanceID()));
            Assert.False(F.HasManager("Zombie"));
            Assert.True(F.HasManager("Crab"));
            F.DestroyAllEnemies();
            // DestroyAllEnemies fires EnemyDestroy for each enemy left and counts no kills.
            Assert.Equal(new[] { b, c }, Destroyed);
            Assert.Single(Stats);
            Assert.Empty(F.GetManagers());
        }

        [Fact]
        public void PauseAndResumeMoveAndAttackSharkUnpaused()
        {
            S.Get<GameTimer>().IsPause = true;
            var z = Zombie();
            var shark = Spawn("Shark", TypeManager.Shark);
            TestScene.Frames(1);
            Assert.Equal(0, Pos(z).z);
            Assert.Equal(0, Get<Animator>(z).speed);
            // The shark keeps moving while paused: 3 m in one second.
            Assert.Equal(3, Pos(shark).z, 1);
            F.GetManagers().Values.ToList().ForEach(m => m.Resume());
            TestScene.Frames(1);
            // 1.5 m/s after Resume; pausing this one manager stops it again.
            Assert.Equal(1.5, Pos(z).z, 1);
            Assert.Equal(1, Get<Animator>(z).speed);
            z.Pause();
            TestScene.Frames(1);
            Assert.Equal(1.5, Pos(z).z, 1);
        }

        [Fact]
        public void ViewMarkerRestoreTicksDieTimer()
        {
            var z = Zombie();
            var v = Get<BaseDamageableView>(z);
            List<Marker> shown = new(), gone = new();
            S.Get<ListenMarker>().Listen(shown.Add);
            S.Get<UnlistenMarker>().Listen(gone.Add);
            TestScene.Frames(1);
            v.CreateEnemyMarker(true);
            v.CreateEnemyMarker(true);
            // The second CreateEnemyMarker adds no marker; clicking the shown one hits once: 1 −
            // 25/100 = 0.75.
            Assert.Single(shown).Click();
            Assert.Equal(0.75f, S.Get<HealthBarManager>().Create(z.GetObject).Value);
            v.DestroyEnemyMarker();
            Assert.Equal(shown, gone);
            var ticks = new List<bool>();
            v.RestoreHP(3, ticks.Add);
            TestScene.Frames(3.5f);
            // Three ticks in 3.5 s, only the last passing true.
            Assert.Equal(new[] { false, false, true }, ticks);
            var ends = 0;
            S.Get<GameTimer>().Start(0.5f, false, false);
            v.StartDieAnimation("Die", 1, () => ends++);
            Assert.True(Get<Animator>(z).HasTrigger("Die"));
            TestScene.Frames(0.7f);
            Assert.Equal(0, ends);
            TestScene.Frames(0.5f);
            // The die callback has not run after 0.7 s and has run exactly once by 1.2 s, which
            // fits the 1 s argument.
            Assert.Equal(1, ends);
        }

        [Fact]
        public void AttackEndCallbackAndSoundUnlessPausedOrStopped()
        {
            var z = Zombie();
            var a = Get<UniversalAttack>(z);
            var played = Get<AudioSource>(z).Played;
            var ends = 0;
            // PlaySound is private, so reflection calls it with an empty clip.
            void Play() => typeof(UniversalAttack).GetMethod("PlaySound", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(a, new object[] { new AudioClip() });
            a.StartAnimation("Bite", () => ends++);
            z.GetObject.SendMessage("EndAnimation");
            Play();
            a.Pause();
            Play();
            a.Resume();
            Play();
            a.Stop();
            z.GetObject.SendMessage("EndAnimation");
            Play();
            // After Stop, EndAnimation no longer calls back; sounds play before Pause and after
            // Resume but not while paused or after Stop, so 2.
            Assert.Equal(1, ends);
            Assert.Equal(2, played.Count);
        }

        /// Records its steps; 7 is no step.
        private class Probe : ManagerZombie
        {
            public readonly List<int> Steps = new();

            public Probe() => _sequence = new List<Step> { new Step(0, 1, 2, 3), new Step(1, 0), new Step(2, 0), new Step(3, 7) };

            /// <summary>
            /// Records the current step each time a step starts, in place of the zombie's action.
            /// </summary>
            public override void ActionStart() => Steps.Add(_markerForSequence);
        }

        [Fact]
        public void StepsDoneFailAddActionUnknownIdIgnored()
        {
            var z = Zombie();
            var p = new Probe();
            // The probe is built by hand, so the scene container fills its [Inject] fields before
            // Initialize.
            S.Context.Container.Inject(p);
            p.Initialize(z.GetObject, z.GetModel);
            p.StartEnemy();
            foreach (var t in new[] { Done, Done, Fail, AddAction, AddAction, Done, Done, Fail })
            {
                S.Get<EnemyActionDone>().Fire(p.GetUid, t);
            }
            // Trace of the expected list: start 0; Done 0→1; Done 1→0; Fail 0→2; AddAction 2→0;
            // AddAction 0→3; Done 3→7; 7 is no step, so the last Done and Fail change nothing.
            Assert.Equal(new[] { 0, 1, 0, 2, 0, 3, 7 }, p.Steps);
        }

        [Fact]
        public void NoAttackComponentStartsAndDies()
        {
            // No attack component, to show a manager can start and die without one.
            var o = new GameObject("Unarmed");
            o.AddComponent<UniversalMove>();
            o.AddComponent<BaseDamageableView>();
            o.AddComponent<DropContainerComponent>();
            var p = new Probe();
            S.Context.Container.Inject(p);
            p.Initialize(o, S.Get<EnemyModels>().Get("Zombie"));
            p.StartEnemy();
            p.DoDamage(100);
            Assert.Equal(new IEnemyManager[] { p }, Destroyed);
            // The experience comes from the Zombie model: 20, as for a spawned zombie.
            Assert.Equal(20, Exp);
        }
    }
}
