/*
 * Tutorial room that plays an opening dialogue, waits until its spawners' enemies have appeared
 * and then all been killed, plays a closing dialogue and loads the HomeSegment scene. Each
 * dialogue end is handled by a one-shot DialogueEnded handler that unsubscribes itself.
 */
using VALLATRO.Dialogue;
using VALLATRO.Enemy;
using VALLATRO.TimeSystem;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace VALLATRO.Dungeon
{
    public class TutorialRoom : Room
    {
        #region Serialized Fields
        [SerializeField]
        private SO_DialogueLine _startDialogue;
        [SerializeField]
        private SO_DialogueLine _enemiesDefeatedDialogue;
        #endregion


        #region Private Fields
        private bool _haveEnemiesSpawned;
        private bool _areEnemiesDefeated;
        #endregion

        #region Unity Methods
        private void Start()
        {
            base.Start();
            DialogueManager.DialogueEnded += Resume;
            DialogueManager.Instance.StartDialogueFromLine(_startDialogue);
        }

        /// <summary>
        /// All spawners reporting no survivors is also true before anything spawns, so
        /// _haveEnemiesSpawned latches only once some enemy is alive; _areEnemiesDefeated keeps the
        /// closing dialogue to a single run.
        /// </summary>
        private void Update()
        {
            if (!AllEnemiesDefeated() || _haveEnemiesSpawned)
            {
                _haveEnemiesSpawned = true;
                if (AllEnemiesDefeated() && !_areEnemiesDefeated)
                {
                    _areEnemiesDefeated = true;
                    OnAllEnemiesDefeated();
                }
            }
        }
        #endregion

        #region Private Methods
        private void Resume()
        {
            DialogueManager.DialogueEnded -= Resume;
            // The opening dialogue paused time, so its end restarts it.
            TimeManager.Instance.StartTime();
        }

        private bool AllEnemiesDefeated()
        {
            return Array.TrueForAll(_spawners, (EnemySpawner spawner) => spawner.AllEnemiesKilled());
        }

        private void OnAllEnemiesDefeated()
        {
            DialogueManager.DialogueEnded += LeaveRoom;
            DialogueManager.Instance.StartDialogueFromLine(_enemiesDefeatedDialogue);
        }

        private void LeaveRoom()
        {
            DialogueManager.DialogueEnded -= LeaveRoom;
            SceneManager.LoadScene("HomeSegment");
        }
        #endregion
    }
}
