/*
 * Flies like a plain projectile but adds an impact phase. On enable it launches forward and shows
 * the in-flight effect. When it hits the player or a layer other than 7 or 0, it stops, swaps to
 * the impact effect and switches itself off half a second later. Enabling it again restores the
 * flight effect and the velocity.
 */
using System.Collections;
using UnityEngine;

namespace VALLATRO.Enemy
{
    public class BasicProjectileVFX : MonoBehaviour
    {
        [SerializeField] private float speed = 15f;
        [SerializeField] private GameObject normalVFX;
        [SerializeField] private GameObject impactVFX;
        private Rigidbody _rb;
        
        private void Awake()
        {
            _rb = GetComponent<Rigidbody>();
        }
        
        private void OnEnable()
        {
            _rb.velocity = transform.forward * speed;
            normalVFX.SetActive(true);
        }


        private void OnTriggerEnter(Collider other)
        {
            if (other.CompareTag("Player"))
            {
                StartCoroutine(WaitDeactivate());
            }
            
            if (other.gameObject.layer != 7 && other.gameObject.layer != 0 ) //Wall and default, for want of a better word
            {
                StartCoroutine(WaitDeactivate());
            }
        }

        /// <summary>
        /// Velocity is zeroed first so the impact effect stays in place during the 0.5 s wait.
        /// impactVFX is turned off before the object, so it starts hidden on the next enable, since
        /// OnEnable only turns on normalVFX.
        /// </summary>
        private IEnumerator WaitDeactivate()
        {
            _rb.velocity = Vector3.zero;
            normalVFX.SetActive(false);
            impactVFX.SetActive(true);
            yield return new WaitForSeconds(0.5f);
            impactVFX.SetActive(false);
            gameObject.SetActive(false);
        }
    }
}
