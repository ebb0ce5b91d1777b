/*
 * Highlights its image while the mouse is over its collider, with an optional sound on entry. Each
 * left click made while hovering toggles a book object, which starts hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.InputSystem;


namespace VALLATRO 
{
    [RequireComponent(typeof(Collider2D))]
    public class PotionHighlight : MonoBehaviour 
    { 
        private Sprite _normalSprite;
        [SerializeField] private Sprite highlightedSprite;
        private Image _image;
        [SerializeField] private AudioSource audioSource;
        private Collider2D _collider2D;
        [SerializeField] GameObject book;

        // Start is called before the first frame update
        private void Start() 
        {
            _image = gameObject.GetComponent<Image>();
            _normalSprite = _image.sprite;
            _collider2D = gameObject.GetComponent<Collider2D>();
            // Hidden at start, so the first click shows the book.
            book.SetActive(false);
        }

        // Update is called once per frame
        private void Update() 
        {
            var mousePosition = Mouse.current.position.ReadValue();
            if (_collider2D.OverlapPoint(mousePosition)) 
            {
                // The sound plays only on the frame the sprite changes, which is when the pointer
                // enters.
                if (_image.sprite != highlightedSprite) 
                {
                    _image.sprite = highlightedSprite;
                    if (audioSource != null)
                    {
                        audioSource.Play();
                    }
                }
                // GetMouseButtonDown is true only on the frame of the press, so holding the button
                // down toggles the book once.
                if (Input.GetMouseButtonDown(0))
                {
                    // activeInHierarchy reads false when a parent is inactive, so in that case a
                    // click activates the book.
                    if (book.activeInHierarchy) { book.SetActive(false); }
                    else { book.SetActive(true); }
                }
            }
            else
            {
                // Leaving restores the start sprite, and only when it differs.
                if (_image.sprite != _normalSprite) { _image.sprite = _normalSprite; }
            }
        }
    }
}
