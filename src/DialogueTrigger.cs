/*
 * When the Player enters, starts a dialogue from a set first line. When that dialogue ends, it
 * unsubscribes, restarts game time and deactivates itself, so it fires only once.
 */
using VALLATRO.Dialogue;
using VALLATRO.TimeSystem;
using UnityEngine;

namespace VALLATRO
{
    public class DialogueTrigger : MonoBehaviour
    {
        [SerializeField] private SO_DialogueLine _firstLine;

        private void OnTriggerEnter(Collider other)
        {
            if (other.CompareTag("Player"))
            {
                // The handler is subscribed before the dialogue starts, so an end event raised
                // during StartDialogueFromLine is still caught.
                DialogueManager.DialogueEnded += Resume;
                DialogueManager.Instance.StartDialogueFromLine(_firstLine);
            }
        }

        private void Resume()
        {
            DialogueManager.DialogueEnded -= Resume;
            TimeManager.Instance.StartTime();

            gameObject.SetActive(false);
        }
    }
}
