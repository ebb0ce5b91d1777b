using VALLATRO.DataPersistence;
using VALLATRO.Potion;
using UnityEngine;

namespace VALLATRO.TimeSystem
{
    public class TimeManager : Singleton<TimeManager>
    {
        public enum TimeState
        {
            RUNNING,
            PAUSED,
        }

        [SerializeField] private float _currentTime;
        /// <summary>
        /// 600 seconds, or ten minutes.
        /// </summary>
        [SerializeField] private float _dayLenght = 60f * 10f; // Configurable day length
        [SerializeField] private TimeState _timeState = TimeState.PAUSED;
        private int _dayCounter;

        private void Start()
        {
            DataPersistence.DataPersistence.LoadGame();
            StartDay();
        }

        private void Update()
        {
            // Time updating
            if (_timeState == TimeState.RUNNING)
            {
                _currentTime += Time.deltaTime;
            }

            // This is checked every frame whatever the state; AddTime clamps to _dayLenght, so
            // only the increment above can push past it. The clock stops at the day's length, so
            // running out of time ends in one game over.
            if (_currentTime > _dayLenght)
            {
                _currentTime = _dayLenght;
                StopTime();
                GameOverHandler.Instance.GameOver("You ran out of time");
            }
        }

        public void EndDay()
        {
            _dayCounter++;
            DataPersistence.DataPersistence.SaveGame(); // Save game state at the end of the day
            DebugLogger.Log("End of day reached");
            StartDay();
        }

        public void StartDay()
        {
            DataPersistence.DataPersistence.LoadGame();
            _currentTime = 0f; // Reset the time counter to start a new day

            // Backs up on day 0 and every seventh day after, such as 0, 7 and 14.
            if (_dayCounter % 7 == 0)
            {
                DataPersistence.DataPersistence.CreateBackup();
            }

            PotionSubmissionManager.Instance.GenerateNewSubmissions(2);
        }

        public void StartTime()
        {
            _timeState = TimeState.RUNNING;
            Time.timeScale = 1f;
            DebugLogger.Log("Time started");
        }

        public void StopTime()
        {
            _timeState = TimeState.PAUSED;
            DebugLogger.Log("Time stopped");
            // A timeScale of 0 also makes Time.deltaTime 0, so no time is added even apart from
            // the state check.
            Time.timeScale = 0f;
        }

        public void AddTime(float seconds)
        {
            // Negative seconds give time back but never go below zero; 590 + 30 clamps to 600.
            _currentTime = Mathf.Clamp(_currentTime + seconds, 0f, _dayLenght);
        
        }

        public float CurrentTime
        {
            get { return _currentTime; }
            set { _currentTime = value;}
        }

        public TimeState GetTimeState()
        {
            return _timeState;
        }

        public int DayCounter
        {
            get { return _dayCounter; }
            set { _dayCounter = value;}
        }

        public float DayLenght
        {
            get { return _dayLenght; }
        }
    }
}
