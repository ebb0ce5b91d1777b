using VALLATRO.DataPersistence;
using VALLATRO.TimeSystem;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace VALLATRO
{
    public class GameOverUI : MonoBehaviour
    {
        [SerializeField] private Image _gameOverImage;
        [SerializeField] private TextMeshProUGUI _deathMessageText;
        [SerializeField] private TextMeshProUGUI _gameOverText;

        [SerializeField] private float _fadeInRate;
        [SerializeField] private float _fadeOutRate = 1;

        private void Awake()
        {
            // The component stays disabled until GameOverFade runs. All three graphics start with
            // the text's colour at alpha 0.
            enabled = false;

            var alphaLowered = _gameOverText.color;
            alphaLowered.a = 0f;

            _gameOverImage.color = alphaLowered;

            _gameOverText.color = alphaLowered;

            _deathMessageText.color = alphaLowered;
        }

        public TextMeshProUGUI DeathMessageText
        {
            get { return _deathMessageText; }
            set { _deathMessageText = value; }
        }

        public IEnumerator GameOverFade()
        {
            enabled = true;

            Color newColor = _gameOverText.color;
            // Each frame lerps alpha toward 1 by _fadeInRate * unscaledDeltaTime (so it fades while
            // time is stopped too) and stops at 0.99. For example, at rate 2 and 60 fps each frame
            // closes about 3.3% of the remaining gap. A rate of 0 never raises the alpha.
            while (Mathf.Abs(_gameOverText.color.a) < .99f)
            {
                newColor.a = Mathf.Lerp(newColor.a, 1, _fadeInRate * Time.unscaledDeltaTime);

                _gameOverImage.color = newColor;

                _gameOverText.color = newColor;

                _deathMessageText.color = newColor;

                yield return null;
            }

            yield return new WaitForSeconds(0f);

            // The backup is restored before the home scene loads, so that scene reads the restored
            // save.
            VALLATRO.DataPersistence.DataPersistence.RestoreBackup();

            SceneManager.LoadScene("HomeSegment");
            TimeManager.Instance.StartDay();
            yield return null;
            // The object is destroyed one frame after the load and the day start.
            Destroy(gameObject);
        }
    }
}
