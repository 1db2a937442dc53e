using UnityEngine;

/// <summary>
/// 单例基类：返回场景中的实例；没有时从 Resources 中同名预制体创建，否则新建物体，跨场景保留。
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    protected static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
            }
            if (instance == null)
            {
                GameObject prefab = Resources.Load(typeof(T).Name) as GameObject;
                GameObject go = prefab != null ? Instantiate<GameObject>(prefab) : new GameObject(typeof(T).Name);
                instance = go.GetComponent<T>();
                if (instance == null)
                {
                    instance = go.AddComponent<T>();
                }
                DontDestroyOnLoad(go);
            }
            return instance;
        }
    }

    /// <summary>
    /// The newest awake instance wins, so a scene's own manager replaces one left from the last scene.
    /// </summary>
    protected virtual void Awake()
    {
        instance = this as T;
    }
}
