/*
 * Drives the main menu: Start hides the two confirmation canvases and wires every button to its
 * handler. Start either loads the home scene or, on day zero, opens the tutorial prompt. Reset
 * opens its own prompt. While a prompt is open the four main buttons are non-interactable, and
 * only the reset prompt's answers turn them back on, since both tutorial answers leave the scene.
 * Credits swaps this menu object for the credits screen.
 */
using VALLATRO.DataPersistence;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace VALLATRO
{
    public class ButtonController : MonoBehaviour
    {
        /// <summary>
        /// Prompts are shown and hidden through Canvas.enabled, so their objects stay active and
        /// their buttons keep their listeners.
        /// </summary>
        [SerializeField] private Canvas _tutorialConformationWindow;
        [SerializeField] private Canvas _resetConformationWindow;

        [SerializeField] private Button _startButton;
        [SerializeField] private Button _exitButton;
        [SerializeField] private Button _creditsButton;
        [SerializeField] private Button _resetButton;

        [SerializeField] private Button _yesTutorialButton;
        [SerializeField] private Button _noTutorialButton;

        [SerializeField] private Button _yesResetButton;
        [SerializeField] private Button _noResetButton;

        [SerializeField] private GameObject _creditsScreen;
        [SerializeField] private GameObject _logo;

        // Start is called before the first frame update
        void Start()
        {
            _tutorialConformationWindow.enabled = false;
            _resetConformationWindow.enabled = false;
            _exitButton.onClick.AddListener(OnExitButton);
            _startButton.onClick.AddListener(OnStartButton);
            _creditsButton.onClick.AddListener(OnCreditsButton);
            _resetButton.onClick.AddListener(OnResetButton);

            _yesTutorialButton.onClick.AddListener(OnYesTutorialButton);
            _noTutorialButton.onClick.AddListener(OnNoTutorialButton);

            _yesResetButton.onClick.AddListener(OnYesResetButton);
            _noResetButton.onClick.AddListener(OnNoResetButton);
        }

        /// <summary>
        /// Opens the reset prompt and locks the main buttons so that no second action can start
        /// behind it.
        /// </summary>
        private void OnResetButton()
        {
            _resetConformationWindow.enabled = true;
            SetButtonsInteractable(false);
        }

        private void OnCreditsButton()
        {
            _logo.SetActive(false);
            _creditsScreen.SetActive(true);
            // Deactivating this object hides the main menu until the credits screen reactivates
            // it.
            gameObject.SetActive(false);
        }

        private void OnStartButton()
        {
            // A day counter of 0 marks a new game, which is the only case that asks about the
            // tutorial.
            if(TimeSystem.TimeManager.Instance.DayCounter == 0) 
            {
                _tutorialConformationWindow.enabled=true;
                SetButtonsInteractable(false);
                return;
            }
            SceneManager.LoadScene("HomeSegment");
        }

        private void OnExitButton()
        {
            DebugLogger.Log("Exit Game");
            Application.Quit();
        }

        private void OnYesTutorialButton() 
        {
            TutorialManager.Instance.IsTutorialEnabled = true;
            // LoadScene completes the switch after the current frame, so StopMusic below still
            // runs first.
            SceneManager.LoadScene("CutsceneScene");
            SoundManager.Instance.StopMusic();
        }

        private void OnNoTutorialButton()
        {
            TutorialManager.Instance.IsTutorialEnabled = false;
            SceneManager.LoadScene("HomeSegment");
        }

        private void OnYesResetButton() 
        {
            // Resetting keeps the player on the menu, so the prompt closes and the buttons unlock
            // again.
            DataPersistence.DataPersistence.ResetGame();
            _resetConformationWindow.enabled=false;
            SetButtonsInteractable(true);
        }
        private void OnNoResetButton() 
        {
            _resetConformationWindow.enabled = false;
            SetButtonsInteractable(true);
        }

        /// <summary>
        /// Covers only the four main buttons; the prompt buttons always stay interactable.
        /// </summary>
        private void SetButtonsInteractable(bool state)
        {
            _exitButton.interactable = state;
            _creditsButton.interactable = state;
            _resetButton.interactable = state;
            _startButton.interactable = state;
        }
    }
}
