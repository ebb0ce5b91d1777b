/*
 * Starts loading the configured scene in the background at Start but holds back activation until
 * ChangeScene is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TEMPSceneManager : MonoBehaviour
{
    [SerializeField] private string _sceneName = "MainLevel";

    private AsyncOperation _asyncOperation;

    private void Start()
    {
        _asyncOperation = SceneManager.LoadSceneAsync(_sceneName);
        _asyncOperation.allowSceneActivation = false;
    }

    public void ChangeScene()
    {
        _asyncOperation.allowSceneActivation = true;
    }
}
