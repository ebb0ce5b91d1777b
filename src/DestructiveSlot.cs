using System.Collections;
using UnityEngine;

namespace VALLATRO
{
    /// <summary>
    /// A slot whose item can be destroyed at once or faded to transparent over _fadeDuration
    /// seconds before its GameObject is destroyed.
    /// </summary>
    public class DestructiveSlot : Slot
    {
        [SerializeField] private float _fadeDuration;

        public void DestroyItemOverTime()
        {
            StartCoroutine(FadeOutItem());
        }

        public void DestroyItemImmediately()
        {
            // A running fade is stopped first so it does not touch the item after it is destroyed.
            StopAllCoroutines();
            Destroy(_itemInSlot.gameObject);
        }

        private IEnumerator FadeOutItem()
        {
            float elapsedTime = 0f;

            while (elapsedTime < _fadeDuration)
            {
                elapsedTime += Time.unscaledDeltaTime;

                // The lerp starts from the current color, not the original one, so the fade speeds
                // up. Unscaled time keeps it running while timeScale is 0. Once elapsedTime
                // reaches _fadeDuration, t is 1 and the color is fully clear.
                _itemInSlot.Image.color = Color.Lerp(_itemInSlot.Image.color, Color.clear, elapsedTime / _fadeDuration);
            
                yield return null;
            }
            
            Destroy(_itemInSlot.gameObject);
            yield return null;
        }
    }
}
