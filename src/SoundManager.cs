/*
 * A global music player around one AudioSource. It can play a clip, play a one-shot and schedule
 * the next clip on the DSP clock for when that one-shot ends, or play the dungeon intro followed
 * by the main theme. It can also fade out whatever is playing before starting the boss theme.
 * Fades run as coroutines, which PlayLoop stops.
 */
using UnityEngine;

namespace VALLATRO
{
    public class SoundManager : Singleton<SoundManager>
    {
        [SerializeField] private AudioSource _musicSource;
        [SerializeField] private AudioClip _dungeonMusicIntro;
        [SerializeField] private AudioClip _dungeonMusic;
        [SerializeField] private AudioClip _bossTheme;
        private double _clipEnd;
        private bool _isFadedOut;
        

        public void PlayLoop(AudioClip audioClip)
        {
            // A new loop ends a fade that is still running, and plays at full volume.
            StopAllCoroutines();
            _musicSource.volume = 1f;
            _musicSource.clip = audioClip;
            _musicSource.Play();
        }

        public void PlayOneShot(AudioClip audioClip)
        {
            // A one-shot does not take the source's clip, so PlayScheduled can set the next clip
            // on the same source.
            _musicSource.PlayOneShot(audioClip);
            // The end time is taken on the DSP clock from the one-shot clip. PlayScheduled then
            // uses it as its start time.
            _clipEnd = audioClip.length + AudioSettings.dspTime;
        }

        public void PlayScheduled(AudioClip audioClip)
        {
            _musicSource.clip = audioClip;
            // For example, a 4 s one-shot started at dspTime 100 gives _clipEnd 104, so the new
            // clip starts at 104. If PlayOneShot was never called, _clipEnd is still 0.
            _musicSource.PlayScheduled(_clipEnd);
        }

        public void StopMusic()
        {
            _musicSource.Stop();
        }

        public void PlayDungeonTheme()
        {
            _musicSource.clip = _dungeonMusicIntro;
            // The intro's length is read before the clip is swapped. The intro plays as a
            // one-shot, which frees the clip for the main theme, and PlayDelayed starts the main
            // theme after that many seconds.
            float introTime = _musicSource.clip.length;
            _musicSource.PlayOneShot(_dungeonMusicIntro);
            _musicSource.clip = _dungeonMusic;
            _musicSource.PlayDelayed(introTime);
        }

        public void PlayBossTheme()
        {
            StartCoroutine(BossTheme());
        }

        /// <summary>
        /// The boss theme starts at full volume once what was playing has faded out.
        /// </summary>
        private System.Collections.IEnumerator BossTheme()
        {
            if (_musicSource.isPlaying)
            {
                // The fade lasts 2 seconds and happens only when something is playing; otherwise
                // the boss theme starts at once.
                yield return FadeOut(2f);
            }
            
            _musicSource.clip = _bossTheme;
            _musicSource.volume = 1f;
            _musicSource.Play();
        }

        private System.Collections.IEnumerator FadeOut(float seconds)
        {
            float elapsedTime = 0f;
            while (elapsedTime < seconds)
            {
                // Uses scaled time, so with timeScale 0 the fade does not advance. For example,
                // after 1 s of a 2 s fade the volume is 0.5.
                elapsedTime += Time.deltaTime;
                _musicSource.volume = Mathf.Lerp(1f, 0f, elapsedTime / seconds);
                yield return null;
            }

            _isFadedOut = true;
            yield return null;
        }

        private System.Collections.IEnumerator FadeIn(float seconds)
        {
            float elapsedTime = 0f;
            while (elapsedTime < seconds)
            {
                elapsedTime += Time.deltaTime;
                // Mathf.Lerp clamps t, so a final step past the duration still leaves the volume
                // at exactly 1.
                _musicSource.volume = Mathf.Lerp(0f, 1f, elapsedTime / seconds);
                yield return null;
            }

            _isFadedOut = false;
            yield return null;
        }
    }
}
