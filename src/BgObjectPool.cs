using UnityEngine;

/// <summary>
/// Pool for background and path pieces: keeps ObjectPool's lists and ReturnPool, but places pieces
/// in world space with no parent and no push.
/// </summary>
public class BgObjectPool : ObjectPool
{
    public static new BgObjectPool _instance;

    void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// Hands back a returned piece or loads a new one.
    /// </summary>
    /// <param name="name">Prefab name under Resources</param>
    /// <param name="pos">World position</param>
    /// <param name="qua">Rotation</param>
    public GameObject GetFromPool(string name, Vector3 pos, Quaternion qua)
    {
        GameObject obj;
        string key = name + "(Clone)";
        if (pool.ContainsKey(key) && pool[key].Count > 0)
        {
            obj = pool[key][0];
            pool[key].RemoveAt(0);
            obj.SetActive(true);
        }
        else
        {
            obj = Instantiate(Resources.Load(name)) as GameObject;
        }
        obj.transform.SetParent(null);
        obj.transform.position = pos;
        obj.transform.rotation = qua;
        return obj;
    }
}
