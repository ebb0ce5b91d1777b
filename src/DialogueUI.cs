/*
 * Displays a dialogue line, the speaker's name and a portrait, and forwards clicks on its button
 * to the DialogueManager singleton to advance the conversation.
 */
using VALLATRO.Dialogue;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace VALLATRO
{
    public class DialogueUI : MonoBehaviour
    {
        [SerializeField] private Image _characterImage;
        [SerializeField] private TextMeshProUGUI _dialogueText;
        [SerializeField] private TextMeshProUGUI _characterNameText;
        [SerializeField] private Button _dialogueButton;
        // Start is called before the first frame update
        void Start()
        {
            _dialogueButton.onClick.AddListener(OnDialogueButton);
        }

        /// <summary>
        /// Only writes the three fields; it never advances the dialogue itself.
        /// </summary>
        public void UpdateDialogueUI(string text, string name, Sprite sprite) 
        {
            _dialogueText.text = text;
            _characterNameText.text = name;
            _characterImage.sprite = sprite;
        }

        private void OnDialogueButton() 
        {
            // This click is the only advance the class triggers. New text appears only when
            // UpdateDialogueUI is called.
            DialogueManager.Instance.UpdateDialogue();
        }
    }
}
