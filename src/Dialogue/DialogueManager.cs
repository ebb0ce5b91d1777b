/*
 * Runs one dialogue at a time. A start call pauses game time, instantiates the Dialogue prefab
 * from Resources under this object and shows the first line. UpdateDialogue steps along each
 * line's NextMessage link, and reaching the end destroys the UI and raises DialogueEnded. For
 * dialogue lists it remembers, per list ID, which opening line to use next, and the save system
 * reads and replaces that map through CurrentDialogueIndices.
 */
using VALLATRO.Dialogue;
using VALLATRO.TimeSystem;
using System;
using UnityEngine;

namespace VALLATRO.Dialogue
{
    public class DialogueManager : Singleton<DialogueManager>
    {
        private GameObject _dialoguePrefab;
        #region Public Fields
        public static event Action DialogueStarted;
        public static event Action DialogueEnded;
        #endregion
        #region Private Fields
        private GameObject _dialogue;
        private DialogueUI _dialogueUI;
        /// <summary>
        /// Not created here; it must be assigned through CurrentDialogueIndices, as the save
        /// system's load does, before StartDialogueFromList runs.
        /// </summary>
        SerializableDictionary<string, int> _currentDialogueIndices;
        private SO_DialogueLine _currentMessage;
        #endregion

        #region Public Methods
        public void StartDialogueFromLine(SO_DialogueLine firstLine)
        {
            TimeManager.Instance.StopTime();

            _dialogue = Instantiate(Resources.Load("Dialogue") as GameObject, transform);
            _dialogueUI = _dialogue.GetComponent<DialogueUI>();

            _currentMessage = firstLine;
            DisplayDialogue();

            DialogueStarted?.Invoke();
        }

        public void StartDialogueFromList(SO_DialogueList dialogueList)
        {
            TimeManager.Instance.StopTime();

            _dialogue = Instantiate(Resources.Load("Dialogue") as GameObject, transform);
            _dialogueUI = _dialogue.GetComponent<DialogueUI>();

            _currentMessage = GetFirstMessageFromList(dialogueList);
            DisplayDialogue();

            DialogueStarted?.Invoke();

        }

        /// <summary>
        /// Must only be called while a line is showing; nothing here restarts time when the
        /// dialogue ends, so a DialogueEnded listener has to do that.
        /// </summary>
        public void UpdateDialogue()
        {
            _currentMessage = _currentMessage.NextMessage;
            DisplayDialogue();
        }

        #endregion
        #region Private Methods
        private void DisplayDialogue()
        {
            if (_currentMessage != null)
            {
                _dialogueUI.UpdateDialogueUI(_currentMessage.Text, _currentMessage.CharacterImage.name, _currentMessage.CharacterImage);
            }
            else
            {
                Destroy(_dialogue);
                DialogueEnded?.Invoke();
            }
        }

        /// <summary>
        /// Example: a list with three openings returns entries 0, 1 and 2 on successive calls, then
        /// keeps returning entry 2 because the stored index stops at the last one.
        /// </summary>
        private SO_DialogueLine GetFirstMessageFromList(SO_DialogueList dialogueList)
        {
            if (!_currentDialogueIndices.ContainsKey(dialogueList.ID))
            {
                _currentDialogueIndices.Add(dialogueList.ID, 0);
            }

            int dialogueIndex = _currentDialogueIndices[dialogueList.ID];
            SO_DialogueLine dialogueLine = dialogueList.FirstMessages[_currentDialogueIndices[dialogueList.ID]];

            if (dialogueIndex < dialogueList.FirstMessages.Length - 1)
            {
                _currentDialogueIndices[dialogueList.ID]++;
            }

            return dialogueLine;
        }
        #endregion

        public SerializableDictionary<string, int> CurrentDialogueIndices { get => _currentDialogueIndices; set => _currentDialogueIndices = value; }
    }
}
