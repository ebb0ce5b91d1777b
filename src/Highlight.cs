using UnityEngine;
using UnityEngine.UI;
using UnityEngine.InputSystem;

namespace VALLATRO
{
    // add hover objects that need a visual indictment when hovered over put this script on game object with collider and name the object the segment name
    [RequireComponent(typeof(Collider2D))]
    public class Highlight : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Start by searching the scene for a HomeSegmentManager.
        /// </summary>
        private HomeSegmentManager _segmentManager;
        private Segments _segmentName;

        private Sprite _normalSprite;
        [SerializeField]private Sprite highlightedSprite;

        private Image _image;
        [SerializeField] private AudioSource audioSource;
        private Collider2D _collider2D;

        // Start is called before the first frame update
        private void Start()
        {
            _image = gameObject.GetComponent<Image>();
            _normalSprite = _image.sprite;
            _collider2D = gameObject.GetComponent<Collider2D>();
            _segmentManager = FindObjectOfType<HomeSegmentManager>();
            // The GameObject's name must match a Segments member, ignoring case. Otherwise
            // Enum.Parse throws here.
            _segmentName = (Segments)System.Enum.Parse(typeof(Segments), transform.name, true);
            DebugLogger.Log(_segmentManager);
        }

        // Update is called once per frame
        private void Update()
        {
            // There is no hover or click while any screen, the pause menu, the end-of-day image or
            // dialogue is open.
            if (_segmentManager.AreSegmentsOpen()) { return; }
            var mousePosition = Mouse.current.position.ReadValue();
            // The mouse position is in screen pixels, so this test only works where the collider's
            // coordinates match screen pixels.
            if (_collider2D.OverlapPoint(mousePosition))
            {
                // The sprite check makes the sound play once, when the cursor enters, rather than
                // every frame.
                if (_image.sprite != highlightedSprite)
                {
                    _image.sprite = highlightedSprite;
                    if(audioSource != null) 
                    {
                        audioSource.Play();
                    }
                }
                if (Input.GetMouseButtonDown(0))
                {
                    _segmentManager.OpenSegment(_segmentName);
                }
            }
            else
            {
                if (_image.sprite != _normalSprite) { _image.sprite = _normalSprite; }
            }
        }
    }
}
