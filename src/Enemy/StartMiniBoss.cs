/*
 * One-shot trigger: when the player enters it, it activates the boss object and starts the boss
 * music. Destroying itself keeps it from firing again.
 */
using UnityEngine;

namespace VALLATRO.Enemy
{
    public class StartMiniBoss : MonoBehaviour
    {
        [SerializeField]
        private GameObject miniBoss;
       public void OnTriggerEnter(Collider other)
       {
           if (other.gameObject.tag == "Player")
           {
               miniBoss.SetActive(true);
               SoundManager.Instance.PlayBossTheme();
               Destroy(gameObject);
           }
       }
    }
}
