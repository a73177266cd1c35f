/*
 * Runs a zombie through a two-step loop. Step _first walks to the player's position at the model's
 * speed, and step _first + 1 plays the Attack animation; each step fires Done on EnemyActionDone
 * when it finishes. For a raft rider, _first is 1, and step 0 lasts until OnVehicleMoved fires
 * Done.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DefaultNamespace.Survival.Ai.Enemy.ZombieAI
{
    /// <summary>
    /// Walks to the player, attacks, walks again. A raft rider first waits on step 0 until its raft
    /// arrives; the zombie's steps then follow.
    /// </summary>
    public class ManagerZombie : BaseEnemyManager
    {
        private readonly int _first;

        public ManagerZombie() : this(false)
        {
        }

        protected ManagerZombie(bool onRaft)
        {
            _first = onRaft ? 1 : 0;
            // When onRaft is true, _first is 1, so the steps are (1,2), (2,1) and then (0,1);
            // otherwise they are (0,1) and (1,0).
            _sequence = new List<Step> { new Step(_first, _first + 1), new Step(_first + 1, _first) };
            if (onRaft)
            {
                _sequence.Add(new Step(0, 1));
            }
        }

        public override void ActionStart()
        {
            if (_markerForSequence == _first)
            {
                // The player's position is read once when the step starts, so the zombie walks to
                // where the player stood at that moment.
                _move.MoveTo(GameObject.FindWithTag("Player").transform.position, _model.MovementSpeed);
            }
            else if (_markerForSequence == _first + 1)
            {
                _attack.StartAnimation("Attack", () => _actionDone.Fire(GetUid, TypeEndAction.Done));
            }
        }

        protected override void OnVehicleMoved(string name, int point)
        {
            if (_markerForSequence < _first)
            {
                _actionDone.Fire(GetUid, TypeEndAction.Done);
            }
        }
    }
}
