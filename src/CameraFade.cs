using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class CameraFade : MonoBehaviour
{
    [SerializeField] private Image _image;
    [SerializeField] private CanvasGroup _canvasGroup;
    [SerializeField] private float _fadeDuration = 0.5f;
    [SerializeField] private bool _isStartingFadedOut = false;

    /// <summary>
    /// Method which can be called from a buttonpress or similar.
    /// </summary>
    public void Transition()
    {
        StartCoroutine(FadeInAndOut());
    }

    private IEnumerator FadeInAndOut()
    {
        FadeOut();
        // This wait is fixed and separate from _fadeDuration; with the default 0.5 the screen
        // stays fully covered for about half a second.
        yield return new WaitForSeconds(1f);
        FadeIn();
    }

    /// <summary>
    ///  Fades the scene in by hiding the canvasgroup
    /// </summary>
    public void FadeIn()
    {
        StartCoroutine(Fade(1f, 0f));
    }

    /// <summary>
    ///  Fades the scene out by showing the canvasgroup
    /// </summary>
    public void FadeOut()
    {
        StartCoroutine(Fade(0f, 1f));
    }

    private IEnumerator Fade(float startAlpha, float targetAlpha)
    {
        float timer = 0f;
        while (timer < _fadeDuration)
        {
            timer += Time.deltaTime;
            // On the last frame timer / _fadeDuration can exceed 1, but Mathf.Lerp clamps t, so
            // alpha ends exactly at targetAlpha.
            _canvasGroup.alpha = Mathf.Lerp(startAlpha, targetAlpha, timer / _fadeDuration);
            yield return null;
        }
    }


   

}
