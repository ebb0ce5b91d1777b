/*
 * Pause-menu button handlers for quitting, resuming and jumping to the home scene, with the
 * TimeManager started or stopped to match.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace VALLATRO
{
    public class PauseMenu : MonoBehaviour
    {
        [SerializeField] HomeSegmentManager homeSegmentManager;
        public void OnExitButton()
        {
            DebugLogger.Log("Exit Game");
            Application.Quit();
        }

        public void OnResumeButton()
        {
            TimeSystem.TimeManager.Instance.StartTime();
            // In the home scene, the manager's CloseSegments hides the pause canvas along with
            // every station screen. Elsewhere this object is deactivated instead.
            if(homeSegmentManager != null) 
            {
                homeSegmentManager.CloseSegments();
            }
            else 
            {
                gameObject.SetActive(false);
            }
        }

        public void OnHomeSegmentButton()
        {
            // Time is left stopped when the home scene loads.
            TimeSystem.TimeManager.Instance.StopTime();
            SceneManager.LoadScene("HomeSegment");
        }
    }
}
