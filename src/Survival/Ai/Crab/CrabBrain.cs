/*
 * Coordinates crab behaviour. The constructor wires the crab's IMortal, IMover, WalkerRandom,
 * Persecutor and Attacker components, passing itself to them as move and navigation controller. A
 * crab starts out wandering with its attacker disabled. Its first Damage call switches it to
 * pursuit and attack and raises the alarm animation. Pausing and death both stop the mover and
 * disable the attacker, and _dead stays true once set.
 */
using DefaultNamespace.Survival.Ai.Enemy;
using Survival.Ai.Behaviour.Components;
using Survival.Ai.Behaviour.Interfaces;
using Survival.Ai.Enemy.Interfaces;
using UnityEngine;

namespace Survival.Ai.Crab
{
    public class CrabBrain : IMoveController, INavigatorController
    {
        private GameObject _gameObject;

        private CrabAnimatorManager _animator;

        private IMortal _mortal;
        private IMover _mover;
        private WalkerRandom _walker;
        private Persecutor _persecutor;
        private Attacker _attacker;

        private bool _pause;
        private bool _dead;
        private bool _inMove;
        private Vector3 _point;

        public CrabBrain(GameObject crab, EnemyModel model)
        {
            _gameObject = crab;
            
            _animator = new CrabAnimatorManager(crab);
            
            _mortal = crab.GetComponent<IMortal>();
            // Hit points live in the IMortal component, which starts from model.MaxHP.
            _mortal.Initialize(_animator, model.MaxHP);

            _mover = crab.GetComponent<IMover>();
            _mover.Initialize(this, model.MovementSpeed);

            _walker = crab.GetComponent<WalkerRandom>();
            _walker.Initialize(this);

            _persecutor = crab.GetComponent<Persecutor>();
            _persecutor.Initialize(this, 1);

            _attacker = crab.GetComponent<Attacker>();
            _attacker.Initialize(_animator, model, 1);
            // Disabled until the first hit turns the walker off.
            _attacker.enabled = false;
        }

        public bool Pause
        {
            set
            {
                _pause = value;
                // The mover stays stopped after death even when the game is unpaused.
                _mover.Pause = _pause || _dead;
                _animator.Pause = _pause;
                // Paused or dead: never attacks. Resumed: attacks only if already angry (walker off).
                _attacker.enabled = !_pause && !_walker.enabled && !_dead;
            }
        }

        public bool InMove
        {
            set
            {
                // Forwards the moving state to the animator only.
                _inMove = value;
                _animator.Move = _inMove;
            }
        }

        public Vector3 Point
        {
            set
            {
                _point = value;
                // Forwards the target to the mover.
                _mover.Point = _point;
            }
        }

        public bool Damage(float damage)
        {
            // The enabled walker serves as the "not yet provoked" state, so this block runs only
            // on the first hit. Setting Point to the crab's own position makes its current spot
            // the mover's target.
            if (_walker.enabled)
            {
                _walker.enabled = false;
                Point = _gameObject.transform.position;
                
                _persecutor.enabled = true;
                
                _attacker.enabled = true;
                
                _animator.Alarm = true;
            }
            
            var isDie = _mortal.Damage(damage);
            // _dead only ever becomes true. Mover and attacker below are set from this hit's
            // result, while the Pause setter reads _dead.
            _dead |= isDie;
            _mover.Pause = isDie;
            _attacker.enabled = !isDie;

            return isDie;
        }

        public void Clear()
        {
            _mortal.Clear();
        }
    }
}
