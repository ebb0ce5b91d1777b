using UnityEngine;

//This class is used to create a singleton that is not destroyed on load.
public class DontDestroyOnLoadSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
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
                    _instance = new GameObject().AddComponent<T>();
                }

                // Runs for both a found and a newly created instance, so either one survives scene
                // loads.
                DontDestroyOnLoad(_instance);
            }

            return _instance;
        }
    }
}
