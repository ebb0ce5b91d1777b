/*
 * Hooks two UI buttons to the static save system: the save button writes current state to disk,
 * and the load button reads it back into the game managers. Listeners are added in Start, so both
 * buttons must be assigned in the Inspector.
 */
using UnityEngine;
using UnityEngine.UI;

namespace VALLATRO.DataPersistence
{
    public class DataPersistenceButtonController : MonoBehaviour
    {
        #region Serialized Fields
        [SerializeField]
        private Button _saveButton;
        [SerializeField]
        private Button _loadButton;
        #endregion

        #region Unity Methods
        private void Start()
        {
            _saveButton.onClick.AddListener(OnSaveButton);
            _loadButton.onClick.AddListener(OnLoadButton);
        }
        #endregion

        #region Private Methods
        private void OnSaveButton()
        {
            DataPersistence.SaveGame();
        }

        private void OnLoadButton()
        {
            DataPersistence.LoadGame();
        }
        #endregion
    }
}
