using UnityEngine;

/// <summary>
/// A behaviour with one instance per scene, reachable as Instance.
/// </summary>
public class GlobalBehaviour<T> : MonoBehaviour where T : MonoBehaviour, IGlobal
{
    private static T instance;

    public static bool HasInstance
    {
        get { return Find() != null; }
    }

    public static T Instance
    {
        get
        {
            T found = Find();
            if (found == null)
            {
                Debug.LogErrorFormat("No instance of {0}", typeof(T).Name);
            }
            return found;
        }
    }

    private static T Find()
    {
        if (instance == null)
        {
            // Used before its Awake ran: find it and set it up now.
            GlobalBehaviour<T> found = FindObjectOfType<T>() as GlobalBehaviour<T>;
            if (found != null)
            {
                found.InitInstance();
            }
        }
        return instance;
    }

    protected void InitInstance()
    {
        instance = this as T;
        if (!instance.Inited)
        {
            InitSelf();
        }
    }

    protected virtual void InitSelf()
    {
        ((IGlobal)this).Inited = true;
    }
}
