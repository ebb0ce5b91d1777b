/*
 * Swaps this UI image to a highlighted sprite while the mouse pointer is over its 2D collider, and
 * restores the original sprite otherwise. A left click while the pointer is over it closes the
 * home segments. The original sprite is captured in Start, so it must already be set on the Image.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

namespace VALLATRO
{
    [RequireComponent(typeof(Collider2D))]
    public class BackButtonHighlight : MonoBehaviour
    {
        private HomeSegmentManager _segmentManager;
        private Segments _segmentName;
        private Sprite _normalSprite;

        [SerializeField]
        private Sprite highlightedSprite;

        private Image _image;

        [SerializeField]
        private AudioSource audioSource;

        private Collider2D _collider2D;

        private void Start()
        {
            _image = gameObject.GetComponent<Image>();
            _normalSprite = _image.sprite;

            _collider2D = gameObject.GetComponent<Collider2D>();

            // Looked up once; clicks call CloseSegments on the first HomeSegmentManager found.
            _segmentManager = FindObjectOfType<HomeSegmentManager>();
        }

        private void Update()
        {
            Vector2 mousePosition = Mouse.current.position.ReadValue();

            if (_collider2D.OverlapPoint(mousePosition))
            {
                // Checking the current sprite first makes the hover sound play once per entry, not
                // on every frame.
                if (_image.sprite != highlightedSprite)
                {
                    _image.sprite = highlightedSprite;
                    if (audioSource != null)
                    {
                        audioSource.Play();
                    }
                }

                if (Input.GetMouseButtonDown(0))
                {
                    _segmentManager.CloseSegments();
                }
            }
            else if (_image.sprite != _normalSprite)
            {
                _image.sprite = _normalSprite;
            }
        }
    }
}
