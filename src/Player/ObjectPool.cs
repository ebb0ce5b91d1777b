/*
 * Prebuilds inactive copies of two projectile prefabs and a single wall prefab under one parent
 * object, then hands out copies that are currently inactive, so spawning reuses objects instead of
 * instantiating them at runtime. A copy counts as free whenever it is inactive in the hierarchy.
 * The caller claims a copy by activating it and returns it by deactivating it, and the pool itself
 * keeps no record of who holds what. Start must run before any getter, because the lists and the
 * wall are created there.
 */
using System.Collections.Generic;
using UnityEngine;

namespace VALLATRO.Player
{
    public class ObjectPool : MonoBehaviour
    {
        [Header("Object Pool Setup")]
        [SerializeField]
        private GameObject _projectile_1;
        [SerializeField]
        private GameObject _projectile_2;
        [SerializeField]
        private GameObject _specialAttack2_Wall;
        [SerializeField]
        private int _projectile_1_amount;
        [SerializeField]
        private int _projectile_2_amount;
        [SerializeField]
        private GameObject _parentObjectForPooledObjects;

        /// <summary>
        /// Each list holds exactly its amount of copies, which is why the getters loop up to the
        /// amount rather than the list count.
        /// </summary>
        private List<GameObject> _pooledObjects_projectile_1;
        private List<GameObject> _pooledObjects_projectile_2;
        private GameObject _specialAttack2_Wall_Instance;

        private void Start()
        {
            _pooledObjects_projectile_1 = new List<GameObject>();
            _pooledObjects_projectile_2 = new List<GameObject>();

            GameObject _instance;
            for (int i = 0; i < _projectile_1_amount; i++)
            {
                _instance = Instantiate(_projectile_1, _parentObjectForPooledObjects.transform);
                _instance.SetActive(false);
                _pooledObjects_projectile_1.Add(_instance);
            }
            for (int i = 0; i < _projectile_2_amount; i++)
            {
                _instance = Instantiate(_projectile_2, _parentObjectForPooledObjects.transform);
                _instance.SetActive(false);
                _pooledObjects_projectile_2.Add(_instance);
            }
            _specialAttack2_Wall_Instance = Instantiate(_specialAttack2_Wall, _parentObjectForPooledObjects.transform);
            _specialAttack2_Wall_Instance.SetActive(false);
        }

        public GameObject GetPooledObject_Projectile_1()
        {
            // A linear scan returns the first inactive copy; when every copy is active it returns
            // null.
            for (int i = 0; i < _projectile_1_amount; i++)
            {
                if (!_pooledObjects_projectile_1[i].activeInHierarchy)
                {
                    return _pooledObjects_projectile_1[i];
                }
            }
            return null;
        }

        public GameObject GetPooledObject_Projectile_2()
        {
            for (int i = 0; i < _projectile_2_amount; i++)
            {
                if (!_pooledObjects_projectile_2[i].activeInHierarchy)
                {
                    return _pooledObjects_projectile_2[i];
                }
            }
            return null;
        }

        public GameObject GetPooledObject_SpecialAttack2_Wall()
        {
            // Only one wall exists, so a request made while the wall is active gets null.
            if (!_specialAttack2_Wall_Instance.activeInHierarchy)
            {
                return _specialAttack2_Wall_Instance;
            }
            return null;
        }
    }
}
