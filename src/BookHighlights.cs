/*
 * Highlights this page-turn arrow while the mouse is over its 2D collider. A left click there
 * turns the BookManager's page left or right, as isButtonLeft says. The normal sprite is whatever
 * the Image shows at Start.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.InputSystem;

namespace VALLATRO
{
    [RequireComponent(typeof(Collider2D))]
    public class BookHighlights : MonoBehaviour
    {
        private Sprite _normalSprite;

        [SerializeField]
        private Sprite highlightedSprite;
        
        private Image _image;

        [SerializeField]
        private AudioSource audioSource;
        
        private Collider2D _collider2D;
        
        /// <summary>
        /// True sends clicks to ChangePageLeft, false to ChangePageRight.
        /// </summary>
        [SerializeField]
        private bool isButtonLeft;
        [SerializeField]
        private BookManager bookManager;

        private void Start()
        {
            _image = gameObject.GetComponent<Image>();
            _normalSprite = _image.sprite;

            _collider2D = gameObject.GetComponent<Collider2D>();
        }

        private void Update()
        {
            Vector2 mousePosition = Mouse.current.position.ReadValue();

            if (_collider2D.OverlapPoint(mousePosition))
            {
                // Only swaps when the sprite differs, which avoids a reassignment on every frame
                // the pointer stays over the arrow.
                if (_image.sprite != highlightedSprite)
                {
                    _image.sprite = highlightedSprite;
                }

                // Keeping the page within range is left to BookManager.
                if (Input.GetMouseButtonDown(0))
                {
                    if (isButtonLeft)
                    {
                        bookManager.ChangePageLeft();
                    } else
                    {
                        bookManager.ChangePageRight();
                    }
                }
            }
            else if (_image.sprite != _normalSprite)
            {
                _image.sprite = _normalSprite;
            }
        }
    }
}
