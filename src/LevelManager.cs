/*
 * The level's exit point. When the player collides with it, a popup opens and time stops.
 * ChangeScene then loads HomeSegment, or CloseUI hides the popup; both restart time.
 */
using VALLATRO.TimeSystem;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace VALLATRO
{
    public class LevelManager : MonoBehaviour
    {
        [SerializeField]
        private GameObject popup;

        [SerializeField]
        private Collider collider;

        private TimeManager _timeManager;

        private void Start()
        {
            _timeManager = TimeManager.Instance;
            // Hidden at start, so it appears only on contact with the player.
            popup.SetActive(false);
        }

        private void OnCollisionEnter(Collision other)
        {
            if (other.transform.CompareTag("Player"))
            {
                popup.SetActive(true);
                _timeManager.StopTime();
            }
        }

        public void ChangeScene()
        {
            _timeManager.StartTime();
            SceneManager.LoadScene("HomeSegment");
        }

        public void CloseUI()
        {
            popup.SetActive(false);
            _timeManager.StartTime();
        }
    }
}
