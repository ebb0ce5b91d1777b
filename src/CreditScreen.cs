using UnityEngine;
using UnityEngine.UI;

namespace VALLATRO
{
    public class CreditScreen : MonoBehaviour
    {
        [SerializeField] private Button _backButton;
        [SerializeField] private GameObject _mainMenuScreen;
        [SerializeField] private GameObject _logo;

        // Start is called before the first frame update
        void Start()
        {
            // The credits start hidden; ButtonController.OnCreditsButton shows them.
            gameObject.SetActive(false);
        }

        // Update is called once per frame
        void Update()
        {
        
        }

        /// <summary>
        /// Undoes OnCreditsButton: it hides the credits and brings back the logo and the main menu.
        /// </summary>
        public void OnBackButton()
        {
            gameObject.SetActive(false);
            _logo.SetActive(true);
            _mainMenuScreen.SetActive(true);
        }
    }
}
