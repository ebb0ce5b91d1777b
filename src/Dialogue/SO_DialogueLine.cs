/*
 * Dialogue line asset holding text, a character sprite and a link to the following line, so lines
 * form a chain; DialogueManager shows them in order and ends the dialogue when the link is empty.
 */
using UnityEngine;

namespace VALLATRO.Dialogue
{
    [CreateAssetMenu(fileName = "New DialogueLine", menuName = "ScriptableObjects/Dialogue Line")]
    public class SO_DialogueLine : ScriptableObject
    {
        #region Serialized Fields
        [SerializeField]
        private string _text;
        [SerializeField]
        private Sprite _characterImage;
        [SerializeField]
        private SO_DialogueLine _nextMessage;
        #endregion

        public string Text
        {
            get => _text;
        }

        public Sprite CharacterImage
        {
            get => _characterImage;
        }

        public SO_DialogueLine NextMessage
        {
            get => _nextMessage;
        }
    }
}
