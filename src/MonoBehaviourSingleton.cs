using UnityEngine;

/// <summary>
/// One live instance per type, kept across scene loads. GetSingleton finds the instance in the
/// scene, or creates an object named after T with a T on it when there is none or it was
/// destroyed. Subclasses may have their own Awake; the base needs none.
/// </summary>
public class MonoBehaviourSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T GetSingleton()
    {
        if (instance == null)
        {
            instance = FindObjectOfType<T>();
        }
        if (instance == null)
        {
            GameObject go = new GameObject(typeof(T).Name);
            DontDestroyOnLoad(go);
            instance = go.AddComponent<T>();
        }
        return instance;
    }
}
