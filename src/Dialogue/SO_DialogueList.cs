/*
 * Asset listing alternative opening lines; DialogueManager keys its progress on this asset's ID to
 * pick the next opening each time.
 */
using UnityEngine;

namespace VALLATRO.Dialogue
{
    [CreateAssetMenu(fileName = "New DialogueList", menuName = "ScriptableObjects/Dialogue List")]
    public class SO_DialogueList : ScriptableObjectWithGUID
    {
        #region Serialized Fields
        [SerializeField]
        private SO_DialogueLine[] _firstMessages;
        #endregion


        public SO_DialogueLine[] FirstMessages
        {
            get => _firstMessages;
        }
    }

}
