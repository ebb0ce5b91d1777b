using UnityEngine;
using UnityEngine.UI;

namespace VALLATRO
{
    /// <summary>
    /// Makes clicks pass through pixels whose alpha is below the threshold. The sprite texture must
    /// allow Read/Write for this to work.
    /// </summary>
    public class ButtonClickToVisibleOnly : MonoBehaviour
    {
        public float alphaTreshold = 0.1f;

        private void Start()
        {
            GetComponent<Image>().alphaHitTestMinimumThreshold = alphaTreshold;
        }
    }
}
