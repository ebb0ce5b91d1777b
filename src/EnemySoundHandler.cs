/*
 * Plays the enemy's attack and death clips on the AudioSource on this object, with a random volume
 * and pitch so repeated sounds vary.
 */
using UnityEngine;

namespace VALLATRO
{
    public class EnemySoundHandler : MonoBehaviour
    {
        [SerializeField] private AudioClip _attackSound;
        [SerializeField] private AudioClip _deathSound;
        [SerializeField] private AudioClip _hitSound;

        private AudioSource _audioSource;

        void Start()
        {
            _audioSource = GetComponent<AudioSource>();
        }

        void Update()
        {
            
        }

        public void PlayAttackSound()
        {
            // Setting the clip and calling Play restarts the source, so a new sound cuts off one
            // that is still playing.
            _audioSource.clip = _attackSound;
            // Float Random.Range includes both ends: volume from 0.2 to 0.5, pitch from 0.8 to
            // 1.2.
            _audioSource.volume = Random.Range(0.2f, 0.5f);
            _audioSource.pitch = Random.Range(0.8f, 1.2f);
            _audioSource.Play();
        }

        public void PlayDeathSound()
        {
            _audioSource.clip = _deathSound;
            _audioSource.volume = Random.Range(0.2f, 0.5f);
            _audioSource.pitch = Random.Range(0.8f, 1.2f);
            _audioSource.Play();
        }
    }
}
