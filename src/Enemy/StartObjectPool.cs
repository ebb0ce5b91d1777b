/*
 * Scene component that builds the assigned pool asset in Start, so spawn calls made after that
 * find its queues.
 */
using UnityEngine;

namespace VALLATRO.Enemy
{
    public class StartObjectPool : MonoBehaviour
    {
        [SerializeField] private ScriptableObjectObjectPool scriptableObjectObjectPool;
        
        private void Start()
        {
            scriptableObjectObjectPool.Initialize();
        }
    }
}
