/*
 * Shows the time left in the day as minutes:seconds; for example, 600 minus 130.4 rounds to 470,
 * which is shown as 07:50.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace VALLATRO.TimeSystem
{
    public class TimerButtonController : MonoBehaviour
    {
        [SerializeField] private TextMeshProUGUI _timerText;

        private TimeManager _timeManager;

        void Start()
        {
            _timeManager = TimeManager.Instance;
        }

        void Update()
        {
            int time_in_seconds = Mathf.RoundToInt(_timeManager.DayLenght - _timeManager.CurrentTime);
            _timerText.text = $"{time_in_seconds / 60:00}:{time_in_seconds % 60:00}";
        }
    }
}
