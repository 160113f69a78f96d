// Stand-in for the Android native plug-in's SA_Singleton: a MonoBehaviour singleton whose
// instance is created on first use on its own GameObject that survives scene loads.
using UnityEngine;

public abstract class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;

    public static T instance
    {
        get
        {
            if (_instance == null)
            {
                var holder = new GameObject(typeof(T).Name);
                DontDestroyOnLoad(holder);
                _instance = holder.AddComponent<T>();
            }

            return _instance;
        }
    }

    public static bool HasInstance
    {
        get { return _instance != null; }
    }
}
