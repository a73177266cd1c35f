/*
 * Spawns a crab through FightTests' EnemyFabric 5 m from the player and follows it frame by frame.
 * Its animator flags and triggers show wandering, alarm and attacks; the enabled flags of its
 * WalkerRandom, Persecutor and Attacker components show which behaviour runs; and the base class's
 * signal logs show death, experience and the kill statistic.
 */
using System.Collections.Generic;
using Acme.Utils;
using DefaultNamespace.Survival.Ai.Enemy;
using Survival.Ai.Behaviour.Components;
using Survival.Ai.Enemy.Interfaces;
using Survival.Components;
using Survival.Signals;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// The crab 5 m from the player.
    public class CrabTests : FightTests
    {
        private static readonly Vector3 Start = new Vector3(0, 0, 5);

        private IEnemyManager Crab() => Spawn("Crab", TypeManager.Crab, 5);

        [Fact]
        public void WandersNearStartAttackerOff()
        {
            // A fixed seed makes the wander path, and so the 0.48 m after 0.5 s, repeatable.
            Random.InitState(1);
            var c = Crab();
            var anim = Get<Animator>(c);
            TestScene.Frames(0.5f);
            Assert.True(anim.GetBool("Move"));
            Assert.Equal(0.48, Vector3.Distance(Pos(c), Start), 2);
            while (anim.GetBool("Move"))
            {
                Engine.Frame(0.02f);
            }
            Assert.InRange(Vector3.Distance(Pos(c), Start), 0.48f, 4.25f);
            TestScene.Frames(0.1f);
            Assert.True(anim.GetBool("Move"));
            Assert.False(Get<Attacker>(c).enabled);
        }

        [Fact]
        public void FirstHitAngersChasesAttacksLaterHitsOnlyHp()
        {
            var c = Crab();
            var anim = Get<Animator>(c);
            TestScene.Frames(0.5f);
            Hit(c);
            var at = Pos(c);
            Engine.Frame(0.02f);
            // The first hit stops the crab for at least one frame before it turns on the player.
            Assert.Equal(at, Pos(c));
            Assert.True(!Get<WalkerRandom>(c).enabled && Get<Persecutor>(c).enabled && Get<Attacker>(c).enabled && anim.GetBool("Alarm"));
            TestScene.Frames(1);
            Assert.Equal(0, Count(c, "Attack"));
            at = Pos(c);
            c.DoDamage(1);
            Engine.Frame(0.02f);
            Assert.NotEqual(at, Pos(c));
            TestScene.Frames(8);
            // The crab stops about 1 m short of the player at (0,0,10).
            Assert.Equal(1, Vector3.Distance(Pos(c), new Vector3(0, 0, 10)), 2);
            var n = Count(c, "Attack");
            while (Count(c, "Attack") == n)
            {
                Engine.Frame(0.02f);
            }
            TestScene.Frames(2.1f);
            // The loop ends on attack n + 1, so one more falls within the next 2.1 s.
            Assert.Equal(n + 3, Count(c, "Attack"));
            c.DoDamage(4);
            // 25 from the hit plus 1 and 4 make 30 damage, enough to kill.
            Assert.True(anim.HasTrigger("Die"));
        }

        [Fact]
        public void DiesOnceLootRemovesCrabCountsKill()
        {
            var c = Crab();
            var o = c.GetObject;
            var loot = new List<(string, int)>();
            S.Get<AddItem>().Listen((u, n) => loot.Add((u, n)));
            // Two hits of 25 kill this crab, so the frames that follow check that it stays put.
            Hit(c);
            Hit(c);
            var at = Pos(c);
            TestScene.Frames(1);
            Assert.Equal(at, Pos(c));
            Assert.False(Get<Attacker>(c).enabled);
            Assert.Equal(LayerMask.NameToLayer("DropContainer"), o.layer);
            c.Pause();
            c.Resume();
            // Neither Pause and Resume nor another hit on the corpse may restart movement, attacks
            // or a second death.
            Hit(c);
            TestScene.Frames(2);
            Assert.Equal((at, 0, false), (Pos(c), Count(c, "Attack"), Get<Attacker>(c).enabled));
            Assert.Equal(1, Count(c, "Die"));
            Assert.Equal(new[] { c }, Destroyed);
            Assert.Equal(10, Exp);
            // For the crab, the kill statistic waits until its drop is taken.
            Assert.Empty(Stats);
            Get<DropContainerComponent>(c).Take();
            Assert.Equal(new[] { ("Meat", 1) }, loot);
            Assert.Equal(new[] { "player.enemyKills" }, Stats);
            Assert.Null(F.GetManager(o.GetInstanceID()));
            Assert.False(o.activeSelf);
            TestScene.Frames(0.1f);
            // Destroy takes effect at frame end, so the stub's == reports null only after a frame.
            Assert.True(o == null);
        }

        [Fact]
        public void PauseNeverLeavesAttackerOn()
        {
            // Paused before spawning: the crab must neither move nor animate until Resume.
            S.Get<GameTimer>().IsPause = true;
            var c = Crab();
            var attacker = Get<Attacker>(c);
            TestScene.Frames(1);
            Assert.Equal(Start, Pos(c));
            Assert.Equal(0, Get<Animator>(c).speed);
            c.Resume();
            TestScene.Frames(1);
            Assert.NotEqual(Start, Pos(c));
            Assert.Equal(1, Get<Animator>(c).speed);
            Assert.False(attacker.enabled);
            Hit(c);
            c.Pause();
            Assert.False(attacker.enabled);
            c.Resume();
            // Once the crab is angered, Pause turns the attacker off and Resume turns it back on;
            // before the hit, Resume left it off.
            Assert.True(attacker.enabled);
        }
    }
}
