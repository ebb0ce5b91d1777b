/*
 * Spawns a damage label as a child of the enemy transform, showing the amount followed by "!".
 */
using TMPro;
using UnityEngine;

namespace VALLATRO
{
    public class DamageIndicator : MonoBehaviour
    {
        [SerializeField] private GameObject _damageTextPrefab; 
        [SerializeField] private Transform _enemy;
        private string _textToDisplay;

        // Start is called before the first frame update
        void Start()
        {
        
        }

        // Update is called once per frame
        void Update()
        {
        
        }

        public void DisplayDamage(float damage) 
        {
            // For a damage of 12 this gives "12!", using the float's default ToString format.
            _textToDisplay = damage.ToString() + "!";
            // The prefab needs a Canvas on its root and a TextMeshProUGUI on its first child, or
            // the next two lines fail.
            GameObject damageText = Instantiate(_damageTextPrefab, _enemy);
            damageText.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceOverlay;
            damageText.transform.GetChild(0).GetComponent<TextMeshProUGUI>().SetText(_textToDisplay);

        }
    }
}
