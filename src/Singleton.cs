/*
 * Lazy singleton for MonoBehaviours: each constructed component records itself, and Instance adds
 * one to a shared persistent GameObject when none is alive.
 */
using System.Collections;
using System.Resources;
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : class
{
    protected static T _instance;
    public Singleton()
    {
        _instance = this as T;
    }
    public static T Instance
    {
        get
        {
            // Casting to UnityEngine.Object uses Unity's overloaded null check, so a destroyed
            // component counts as missing.
            if ((_instance as Object) == null)
            {
                _instance = SingletonManager.gameObject.AddComponent(typeof(T)) as T;
            }
            return _instance;
        }
    }
    public static void Instantiate()
    {
        _instance = Instance;
    }
    public void ExecuteAfterCoroutine(IEnumerator coroutine, System.Action action)
    {
        StartCoroutine(ExecuteAfterCoroutineActual(coroutine, action));
    }
    public IEnumerator ExecuteAfterCoroutineActual(IEnumerator coroutine, System.Action action)
    {
        // The action runs only after the wrapped coroutine finishes.
        yield return StartCoroutine(coroutine);
        action();
    }
}
public class SingletonManager
{
    private static GameObject _gameObject = null;
    public static GameObject gameObject
    {
        get
        {
            if (_gameObject == null)
            {
                _gameObject = new GameObject("-SingletonManager");
                // Kept across scene loads, so singletons added to it survive scene changes.
                Object.DontDestroyOnLoad(_gameObject);
            }
            return _gameObject;
        }
    }
}
