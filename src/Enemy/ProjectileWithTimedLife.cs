/*
 * Launches forward on every enable and switches itself off when it touches the player or when its
 * lifetime runs out, whichever comes first. Other collisions do not stop it. OnEnable resets the
 * deadline, so a reused object gets a full lifetime.
 */
using UnityEngine;

namespace VALLATRO.Enemy
{
    public class ProjectileWithTimedLife : MonoBehaviour
    {
        [SerializeField] private float speed = 15f;
        [SerializeField] private float lifeTime = 3f;

        private float _lifeEnd;
        
        private Rigidbody _rb;
        private void Awake()
        {
            _rb = GetComponent<Rigidbody>();
        }
        
        private void OnEnable()
        {
            _lifeEnd = Time.time + lifeTime;
            _rb.velocity = transform.forward * speed;
            if (_rb != null)
            {
                _rb.velocity = transform.forward * speed;
            }
        }
        
        private void Update()
        {
            // For example, lifeTime 3 enabled at t = 10 goes inactive on the first frame after t =
            // 13.
            if (_lifeEnd < Time.time)
            {
                gameObject.SetActive(false);
            }
        }

        private void OnTriggerEnter(Collider other)
        {
            if (other.CompareTag("Player"))
            {
                gameObject.SetActive(false);
            }
        }
    }
}
