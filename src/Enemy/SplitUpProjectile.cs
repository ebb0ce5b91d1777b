/*
 * Flies forward and bursts into a ring of pooled projectiles. When its lifetime ends, or when it
 * touches a collider on a layer other than 7 or 0, it spawns copies of projectileType around
 * itself and switches off. A player hit always switches it off, and whether it also bursts depends
 * only on the layer test.
 */
using UnityEngine;

namespace VALLATRO.Enemy
{
    public class SplitUpProjectile : MonoBehaviour
    {
        [SerializeField] private ScriptableObjectObjectPool scriptableObjectObjectPool;
        [SerializeField] private string projectileType;
        [SerializeField] private float speed = 15f;
        [SerializeField] private float lifeTime = 1f;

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
        }
        
        private void Update()
        {
            // For example, lifeTime 1 enabled at t = 5 bursts on the first frame after t = 6. The
            // deactivation inside SpitUpProjectile stops Update, so it bursts only once per
            // activation.
            if (_lifeEnd < Time.time)
            {
                SpitUpProjectile();
            }
        }

        private void OnTriggerEnter(Collider other)
        {
            if (other.CompareTag("Player"))
            {
                gameObject.SetActive(false);
            }
            
            if (other.gameObject.layer != 7 && other.gameObject.layer != 0 ) //Wall and default, for want of a better word
            {
                SpitUpProjectile();
            }
        }


        private void SpitUpProjectile()
        {
           int angleStep = 30;
           float angle = 0;

           // Angles run 0, 30, ..., 330, which gives 12 spawns, one for each direction.
           while (angle < 360)
           {
               // Each copy starts at this projectile's current position. Only the y angle varies,
               // and 0 is passed for x and z.
               scriptableObjectObjectPool.SpawnFromPool(projectileType, gameObject.transform.position, new Vector3(0, angle, 0));
               angle = angle + angleStep;
           }
           gameObject.SetActive(false);
        }
    }
}
