/*
 * Per-enemy MonoBehaviour that owns the state objects and runs whichever one is current. Awake
 * copies each state asset set in the inspector. Start links the copies (move leads to attack,
 * attack back to move, spawn to move) and enters spawn, and Update calls OnUpdate on the current
 * state every frame. States ask for a switch through ChangeState or the Move, React and Death
 * shortcuts; each runs ExitState on the old state before EnterState on the new one. Animation
 * events from the enemy are passed on to the current state.
 */
using UnityEngine;

namespace VALLATRO.Enemy
{
    public class EnemyStateMachine : MonoBehaviour
    {
        [SerializeField] private StatsEnemy statsEnemy;


        [SerializeField] private Animator enemyAnimator;

        [SerializeField] private EnemyVFXController enemyVFXController;

        private GameObject _player;
        
        /// <summary>
        /// Set by ChangeStateDeath; once true, every change method does nothing, so the death state
        /// is final.
        /// </summary>
        private bool _dead;
        
        [SerializeField] private EnemyMoveSOBase enemyMoveSoBase;
        [SerializeField] private EnemyAttackSOBase enemyAttackSoBase;
        [SerializeField] private EnemyDeathSOBase enemyDeathSoBase;
        [SerializeField] private EnemySpawnSOBase enemySpawnSoBase;
        [SerializeField] private EnemyReactSOBase enemyReactSoBase;

        /// <summary>
        /// Per-enemy copies made in Awake; the serialized assets above serve only as templates.
        /// </summary>
        private EnemyMoveSOBase _enemyMoveSoBaseInstance;
        private EnemyAttackSOBase _enemyAttackSoBaseInstance;
        private EnemyDeathSOBase _enemyDeathSoBaseInstance;
        private EnemySpawnSOBase _enemySpawnSoBaseInstance;
        private EnemyReactSOBase _enemyReactSoBaseInstance;

        private EnemyState _currentState;

        public EnemyMoveSOBase EnemyMoveSoBaseInstance => _enemyMoveSoBaseInstance;
        public EnemyAttackSOBase EnemyAttackSoBaseInstance => _enemyAttackSoBaseInstance;
        public EnemyDeathSOBase EnemyDeathSoBaseInstance => _enemyDeathSoBaseInstance;
        public EnemySpawnSOBase EnemySpawnSoBaseInstance => _enemySpawnSoBaseInstance;
        private void Awake()
        {
            // Finds an active object tagged Player. The states read player.transform in
            // Initialize, so if no player exists they throw there.
            _player = GameObject.FindGameObjectWithTag("Player");
            // Instantiate on a ScriptableObject makes a new copy, so the fields each state sets in
            // Initialize are not shared between enemies that use the same asset.
            _enemyMoveSoBaseInstance = Instantiate(enemyMoveSoBase);
            _enemyAttackSoBaseInstance = Instantiate(enemyAttackSoBase);
            _enemyDeathSoBaseInstance = Instantiate(enemyDeathSoBase);
            _enemySpawnSoBaseInstance = Instantiate(enemySpawnSoBase);
            _enemyReactSoBaseInstance = Instantiate(enemyReactSoBase);
        }

        private void Start()
        {
            // Awake has already made the copies, so each state receives the other copies as its
            // next state, never the shared assets.
            _enemyMoveSoBaseInstance.Initialize(gameObject, this, enemyAnimator, _player, statsEnemy, _enemyAttackSoBaseInstance);
            _enemyAttackSoBaseInstance.Initialize(gameObject, this, enemyAnimator, _player, statsEnemy, _enemyMoveSoBaseInstance);
            _enemyDeathSoBaseInstance.Initialize(gameObject, this, enemyAnimator, _player, statsEnemy, enemyVFXController);
            _enemySpawnSoBaseInstance.Initialize(this, _enemyMoveSoBaseInstance);
            _enemyReactSoBaseInstance.Initialize(gameObject, this, enemyAnimator, _player, statsEnemy, _enemyAttackSoBaseInstance, _enemyMoveSoBaseInstance);
            
            // Spawn is entered without an ExitState call because there is no previous state;
            // _currentState stays null until this line.
            StartState(_enemySpawnSoBaseInstance);
        }

        private void Update()
        {
            _currentState.OnUpdate();
        }

        private void StartState(EnemyState startingState)
        {
            _currentState = startingState;
            _currentState.EnterState();
        }

        public void ChangeState(EnemyState newState)
        {
            if (!_dead)
            {
                // When this is called from inside the current state's OnUpdate, the old ExitState
                // and the new EnterState both run before that OnUpdate returns.
                _currentState.ExitState();
                _currentState = newState;
                _currentState.EnterState();
            }
        }

        public void ChangeStateReact()
        {
            if (!_dead)
            {
                _currentState.ExitState();
                _currentState = _enemyReactSoBaseInstance;
                _currentState.EnterState();
            }
        }

        public void ChangeStateDeath()
        {
            if (!_dead)
            {
                // Set before the switch, so any change requested from ExitState or from the death
                // state's EnterState is ignored.
                _dead = true;
                _currentState.ExitState();
                _currentState = _enemyDeathSoBaseInstance;
                _currentState.EnterState();
            }
        }
        
        public void ChangeStateMove()
        {
            if (!_dead)
            {
                _currentState.ExitState();
                _currentState = _enemyMoveSoBaseInstance;
                _currentState.EnterState();
            }
        }

        /// <summary>
        /// Public targets for animation events. Each passes the event to whatever state is current,
        /// so the same clip event can mean different things in different states.
        /// </summary>
        public void StartAnimationEvent()
        {
            _currentState.StartAnimationEvent();
        }
    
        public void EndAnimationEvent()
        {
            _currentState.EndAnimationEvent();

        }
    }
}
