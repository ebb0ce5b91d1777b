/*
 * Highlights a rack image while the mouse is over its 2D collider, swaps back to the start sprite
 * when the mouse leaves, and plays an optional sound once per entry.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.InputSystem;
using VALLATRO.Potion.Crafting;

namespace VALLATRO 
{
    [RequireComponent(typeof(Collider2D))]
    public class PotionRackHighlight : MonoBehaviour 
    { 
        private Sprite _normalSprite;
        [SerializeField] private Sprite highlightedSprite;
        private Image _image;
        [SerializeField] private AudioSource audioSource;
        private Collider2D _collider2D;

        [SerializeField] private Cauldron _cauldron;

        // Start is called before the first frame update
        private void Start() 
        {
            _image = gameObject.GetComponent<Image>();
            // The sprite is captured once in Start, so any sprite assigned later elsewhere is
            // overwritten when the pointer leaves.
            _normalSprite = _image.sprite;
            _collider2D = gameObject.GetComponent<Collider2D>();
        }

        // Update is called once per frame
        private void Update() 
        {
            var mousePosition = Mouse.current.position.ReadValue();
            if (_collider2D.OverlapPoint(mousePosition)) 
            {
                // The sprite is set only when it differs, so the sound plays on entry rather than
                // on every hovered frame.
                if (_image.sprite != highlightedSprite) 
                {
                    _image.sprite = highlightedSprite;
                    if (audioSource != null)
                    {
                        audioSource.Play();
                    }
                }
                Input.GetMouseButtonDown(0);
            }
            else
            {
                // Leaving restores the start sprite. With no hover this check runs every frame but
                // changes nothing after the first frame.
                if (_image.sprite != _normalSprite) { _image.sprite = _normalSprite; }
            }
        }
    }
}
