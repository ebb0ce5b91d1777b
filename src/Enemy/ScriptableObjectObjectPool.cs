/*
 * Projectile pool kept as a ScriptableObject asset. Initialize builds a queue of inactive prefab
 * copies for each configured Pool entry, places them under a "Pooled Objects"/"GameObjects" holder
 * and maps each queue by its tag. SpawnFromPool then places and activates the object at the front
 * of a tag's queue and puts it back at the end. Callers never return objects, so each queue simply
 * cycles through its copies. Initialize must run before any spawn call.
 */
using System.Collections.Generic;
using UnityEngine;

namespace VALLATRO.Enemy
{
    [CreateAssetMenu(fileName = "ScriptableObjectWillOfWisp", menuName = "ScriptableObjects/ScriptableObjectObjectPool")]
    public class ScriptableObjectObjectPool : ScriptableObject
    {
        [System.Serializable]
        public class Pool
        {
            [SerializeField] private string tag;
            [SerializeField] private GameObject prefab;
            [SerializeField] private int size;
            
            public string Tag { get => tag; set => tag = value; }
            public GameObject Prefab { get => prefab; set => prefab = value; }
            public int Size { get => size; set => size = value; }
        }

        [SerializeField] List<Pool> pools;
        private Dictionary<string, Queue<GameObject>> _poolDictionary;
        private GameObject _objectPoolEmptyHolder;
        
        /// <summary>
        /// Static, so every pool asset shares it; each Initialize replaces it with its own new
        /// holder.
        /// </summary>
        private static GameObject _gameObjectsEmpty;

        /// <summary>
        /// Set by Initialize; Instance returns the pool initialized last.
        /// </summary>
        private static ScriptableObjectObjectPool _instance;
    
        public static ScriptableObjectObjectPool Instance { get => _instance; set => _instance = value; }

        private void SetupEmpties()
        {
            _objectPoolEmptyHolder = new GameObject("Pooled Objects");
            _gameObjectsEmpty = new GameObject("GameObjects");
            _gameObjectsEmpty.transform.SetParent(_objectPoolEmptyHolder.transform);
        }

        public void Initialize()
        {
            _instance = this;
            SetupEmpties();
            _poolDictionary = new Dictionary<string, Queue<GameObject>>();

            foreach (Pool pool in pools)
            {
                Queue<GameObject> poolQueue = new Queue<GameObject>();
                for (int i = 0; i < pool.Size; i++)
                {
                    // worldPositionStays true keeps the prefab's world position when it is
                    // parented under the holder.
                    GameObject pooledObject = Instantiate(pool.Prefab, _gameObjectsEmpty.transform, true);
                    pooledObject.SetActive(false);
                    poolQueue.Enqueue(pooledObject);
                }

                // Dictionary.Add throws if an earlier entry already used this tag.
                _poolDictionary.Add(pool.Tag, poolQueue);
            }
        }

        public void SpawnFromPool(string selectedPoolTag, Vector3 position, Quaternion rotation)
        {
            // A tag that is not configured is skipped without an error.
            if (_poolDictionary.ContainsKey(selectedPoolTag))
            {
                // Example: with Size 3, the first and fourth spawns use the same object even if it
                // is still active. A Size of 0 leaves an empty queue, and Dequeue throws.
                GameObject objectToSpawn = _poolDictionary[selectedPoolTag].Dequeue();
                objectToSpawn.transform.position = position;
                objectToSpawn.transform.rotation = rotation;
                objectToSpawn.SetActive(true);
                _poolDictionary[selectedPoolTag].Enqueue(objectToSpawn);
            }
        }
        
        public void SpawnFromPool(string selectedPoolTag, Vector3 position, Vector3 rotation)
        {
            if (_poolDictionary.ContainsKey(selectedPoolTag))
            {
                GameObject objectToSpawn = _poolDictionary[selectedPoolTag].Dequeue();
                objectToSpawn.transform.position = position;
                // Same as the overload above, but the rotation is given as Euler angles in
                // degrees.
                objectToSpawn.transform.rotation = Quaternion.Euler(rotation);
                objectToSpawn.SetActive(true);
                _poolDictionary[selectedPoolTag].Enqueue(objectToSpawn);
            }
        }
    }
}
