using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    [Header("Singleton Settings")]
    [SerializeField] private bool _isPersistent = true;
    private static T _instance;
    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = (T)FindObjectOfType(typeof(T));
                if (_instance == null)
                {
                    // Create a new instance if it doesn't exist
                    _instance = new GameObject().AddComponent<T>();
                }
            }

            return _instance;
        }
    }

    /// <summary>
    /// A non-persistent instance never registers here and is only found lazily through Instance.
    /// </summary>
    protected virtual void Awake()
    {
        if (!_isPersistent)
        {
            return; // Exit if the object is not meant to be persistent
        }

        // Ensure this instance is a singleton
        if (_instance == null)
        {
            _instance = this as T;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            // A second persistent copy destroys its whole GameObject, not just this component.
            Destroy(gameObject);
        }
    }
}
