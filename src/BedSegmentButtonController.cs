/*
 * Runs the bed's sleep flow. The sleep button looks through the potion submissions; if any is
 * unsubmitted, it shows a confirmation window instead of ending the day. If all are submitted, it
 * plays the success dialogue and hides this canvas, and the day ends with a fade when
 * DialogueEnded fires. Yes on the window plays the failure dialogue and then triggers game over;
 * no just closes the window and the canvas. Each handler attached to the static DialogueEnded
 * event removes itself when it runs, so it reacts to one dialogue end only.
 */
using System.Collections;
using System.Collections.Generic;
using VALLATRO.Dialogue;
using VALLATRO.Potion;
using VALLATRO.TimeSystem;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace VALLATRO
{
    public class BedSegmentButtonController : MonoBehaviour
    {
        [SerializeField]
        private Canvas _conformationWindow;

        [SerializeField]
        private Button _sleepButton;

        [SerializeField]
        private Button _yesButton;

        [SerializeField]
        private Button _noButton;

        [SerializeField]
        private Image _endOfDayImage;

        /// <summary>
        /// Multiplied by unscaled delta time to give the Lerp fraction, so larger values fade
        /// faster.
        /// </summary>
        [SerializeField]
        private float _imageFadeInRate = 1f;

        [SerializeField]
        private float _imageFadeOutRate = 1f;

        [SerializeField]
        private SO_DialogueList _successDialogues;
        [SerializeField]
        private SO_DialogueList _failureDialogues;

        private Canvas _canvas;

        private void Start()
        {
            // Both overlays start hidden; only OnSleepButton shows the window.
            _conformationWindow.enabled = false;
            _endOfDayImage.enabled = false;

            _sleepButton.onClick.AddListener(OnSleepButton);
            _yesButton.onClick.AddListener(OnYesButton);
            _noButton.onClick.AddListener(OnNoButton);

            _canvas = GetComponent<Canvas>();
        }

        private void OnSleepButton()
        {
            var potionSubmissions = PotionSubmissionManager.Instance.PotionSubmissions;
            // An empty submission list skips the loop and counts as all submitted, going straight
            // to the success dialogue.
            foreach (var potionSubmission in potionSubmissions)
            {
                if (!potionSubmission.Submitted)
                {
                    _conformationWindow.enabled = true;
                    return;
                }
            }
            DialogueManager.Instance.StartDialogueFromList(_successDialogues);
            _canvas.enabled = false;
            // The transition runs when DialogueEnded is next raised, not right away.
            DialogueManager.DialogueEnded += TransitionToNextDay;
        }

        private void OnYesButton()
        {
            _conformationWindow.enabled = false;
            _canvas.enabled = false;
            DialogueManager.Instance.StartDialogueFromList(_failureDialogues);
            // Like the success path, game over waits for the failure dialogue to end.
            DialogueManager.DialogueEnded += TriggerGameOver;
        }

        private void OnNoButton()
        {
            _conformationWindow.enabled = false;
            // Also hides this canvas, the same as both sleep paths.
            _canvas.enabled = false;
        }

        private void TriggerGameOver()
        {
            DialogueManager.DialogueEnded -= TriggerGameOver;
            GameOverHandler.Instance.GameOver("You didn't submit all required potions");
        }

        private void TransitionToNextDay()
        {
            // The coroutine runs on this component, so it stops if this GameObject is deactivated
            // or destroyed before the fade ends.
            StartCoroutine(EndOfDayImageFade());
            DialogueManager.DialogueEnded -= TransitionToNextDay;
            // StartCoroutine returns at the coroutine's first yield, so EndDay runs in the same
            // frame the fade starts, not after it finishes.
            TimeManager.Instance.EndDay();
        }

        /// <summary>
        /// Fades in toward opaque and holds for two seconds, then fades out, on unscaled time because
        /// the dialogue before it stopped time. Lerp moves by a
        /// fraction each frame, so the thresholds of 0.99 and 0.01 end what would otherwise never
        /// reach 1 or 0. For example, at rate 1 and 60 fps, each frame closes about 1.7% of the
        /// remaining gap.
        /// </summary>
        private IEnumerator EndOfDayImageFade()
        {
            _endOfDayImage.enabled = true;
            Color newImageColor = _endOfDayImage.color;

            while (Mathf.Abs(_endOfDayImage.color.a) < 0.99f)
            {
                newImageColor.a = Mathf.Lerp(newImageColor.a, 1f, _imageFadeInRate * Time.unscaledDeltaTime);
                _endOfDayImage.color = newImageColor;
                yield return null;
            }

            yield return new WaitForSecondsRealtime(2f);

            while (Mathf.Abs(_endOfDayImage.color.a) > 0.01f)
            {
                newImageColor.a = Mathf.Lerp(newImageColor.a, 0f, _imageFadeOutRate * Time.unscaledDeltaTime);
                _endOfDayImage.color = newImageColor;
                yield return null;
            }
            _endOfDayImage.enabled = false;
        }
    }
}
