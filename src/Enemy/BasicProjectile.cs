/*
 * Launches the object along its forward axis at a fixed speed each time it is enabled. It switches
 * itself off when it touches the player or any collider on a layer other than 7 or 0. Because it
 * deactivates rather than destroying itself, enabling it again relaunches it from its current
 * facing.
 */
using UnityEngine;

namespace VALLATRO.Enemy
{
    public class BasicProjectile : MonoBehaviour
    {
        [SerializeField] private float speed = 15f;

        private Rigidbody _rb;
        private void Awake()
        {
            _rb = GetComponent<Rigidbody>();
        }
        private void OnEnable()
        {
            _rb.velocity = transform.forward * speed;
        }


        private void OnTriggerEnter(Collider other)
        {
            // A player hit ends the projectile. The layer test below can match the same collider,
            // which only repeats the deactivation.
            if (other.CompareTag("Player"))
            {
                gameObject.SetActive(false);
            }
            
            if (other.gameObject.layer != 7 && other.gameObject.layer != 0 ) //Wall and default, for want of a better word
            {
                gameObject.SetActive(false);
            }
        }
    }
}
