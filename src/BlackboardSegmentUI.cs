/*
 * Keeps the blackboard's two SubmissionUI panels current while this object is enabled. It
 * refreshes them on enable and on each SubmissionsUpdated event, and skips the refresh while the
 * manager's submission list is null.
 */
using VALLATRO.Potion;
using UnityEngine;
using UnityEngine.UI;

namespace VALLATRO
{
    public class BlackboardSegmentUI : MonoBehaviour
    {
        [SerializeField]
        private SubmissionUI _submission1;
        [SerializeField]
        private SubmissionUI _submission2;

        private void OnEnable()
        {
            PotionSubmissionManager.SubmissionsUpdated += UpdateSubmissions;
            
            // Refreshes at once, because events raised while this object was disabled were not
            // handled.
            UpdateSubmissions();
        }

        private void UpdateSubmissions()
        {
            if (PotionSubmissionManager.Instance.PotionSubmissions != null)
            {
                _submission1.UpdateSubmission();
                _submission2.UpdateSubmission();
            }
        }

        private void OnDisable()
        {
            PotionSubmissionManager.SubmissionsUpdated -= UpdateSubmissions;
        }
    }
}
