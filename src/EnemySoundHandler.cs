using UnityEngine;

namespace VALLATRO
{
    public class EnemySoundHandler : MonoBehaviour
    {
        [SerializeField] private AudioClip _attackSound;
        [SerializeField] private AudioClip _deathSound;
        [SerializeField] private AudioClip _hitSound;

        private AudioSource _fsSource;

        void Start()
        {
            // Expects an AudioSource on the same object.
            _fsSource = GetComponent<AudioSource>();
        }

        void Update()
        {
            
        }

        /// <summary>
        /// One source per enemy: each play replaces whatever clip was sounding.
        /// </summary>
        public void PlayAttackSound()
        {
            _fsSource.clip = _attackSound;
            // Volume is randomized between 0.2 and 0.5 and pitch between 0.8 and 1.2 on each play,
            // so repeated sounds vary.
            _fsSource.volume = Random.Range(0.2f, 0.5f);
            _fsSource.pitch = Random.Range(0.8f, 1.2f);
            _fsSource.Play();
        }

        public void PlayDeathSound()
        {
            _fsSource.clip = _deathSound;
            _fsSource.volume = Random.Range(0.2f, 0.5f);
            _fsSource.pitch = Random.Range(0.8f, 1.2f);
            _fsSource.Play();
        }
    }
}
