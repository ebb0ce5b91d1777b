/*
 * Keeps an inspector reference to a book object and does no work at start or per frame.
 */
using UnityEngine;
namespace VALLATRO
{
    public class PotionUIManager : MonoBehaviour
    {
        [SerializeField] private GameObject book;
        private void Start()
        {
        }

        private void Update()
        {
            
        }
    }
}
