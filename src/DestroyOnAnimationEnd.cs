using UnityEngine;

namespace VALLATRO
{
    public class DestroyOnAnimationEnd : MonoBehaviour
    {
        // Start is called before the first frame update
        void Start()
        {
        
        }

        // Update is called once per frame
        void Update()
        {
        
        }

        /// <summary>
        /// Destroys the parent, so the whole popup goes, not just this child.
        /// </summary>
        public void DestroyParent() 
        {
            Destroy(this.gameObject.transform.parent.gameObject);
        }
    }
}
