/*
 * Recycles effect and projectile objects by name so they can be reused instead of instantiated
 * again. ReturnPool deactivates an object and files it under its current name. GetFromPool looks
 * under the prefab name plus "(Clone)" and reuses the oldest stored object, or loads the prefab
 * from Resources if none is stored. Either way, TranInfo then parents, places, scales and pushes
 * the object. Other scripts reach the pool through _instance, which Awake sets.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectPool : MonoBehaviour 
{
    /// <summary>
    /// Set in Awake. PlayerController and Tools call the pool only through this, so it stays null
    /// until this component has awoken.
    /// </summary>
    public static ObjectPool _instance;
    /// <summary>
    /// Keyed by the object's name at return time, such as "Effect3(Clone)". Each list holds
    /// inactive objects waiting to be handed out again.
    /// </summary>
    protected Dictionary<string, List<GameObject>> pool = new Dictionary<string, List<GameObject>>();
    
    void Awake()
    {
        _instance = this;
    }
    
    /// <summary>
    /// 回收对象池
    /// </summary>
    /// <param name="go">要回收的对象</param>
    public void ReturnPool(GameObject go)
    {
        // The key is the name as it stands, so an object renamed after creation goes into a list
        // that GetFromPool will not search.
        string objName = go.name;
        if (pool.ContainsKey(objName))
        {
            pool[objName].Add(go);
            go.SetActive(false);
        }
        else
        {
            pool.Add(objName, new List<GameObject>() { go });
            go.SetActive(false);
        }
    }
    
    /// <summary>
    /// 获取池中物体
    /// </summary>
    /// <param name="Name">物体名字</param>
    /// <param name="tran">挂载父对象</param>
    /// <returns></returns>
    public GameObject GetFromPool(string name, Vector3 pos, Quaternion qua, Transform tran)
    {
        GameObject obj;
        // Instantiate names a copy as the prefab name followed by "(Clone)". So a request for
        // "Effect3" looks under "Effect3(Clone)", the name ReturnPool stored it under.
        string key = name + "(Clone)";
        // A missing key and an emptied list both fall through to creating a new instance.
        if (pool.ContainsKey(key) && pool[key].Count > 0)
        {
            // Hands out the oldest returned object. RemoveAt(0) stops the same object from being
            // given out twice.
            obj = pool[key][0];
            pool[key].RemoveAt(0);
            obj.SetActive(true);
            TranInfo(obj, tran, pos, qua);
        }
        else
        {
            // The prefab must load from Resources under exactly this name. The world pos and qua
            // passed here are overwritten by TranInfo straight after.
            obj = Instantiate(Resources.Load(name), pos, qua) as GameObject;
            TranInfo(obj, tran, pos, qua);
        }
        return obj;
    }
    
    /// <summary>
    /// 改变从对象池创建的物体的空间信息
    /// </summary>
    /// <param name="go">需要改变的物体</param>
    /// <param name="tran">物体要挂载到的父对象</param>
    /// <param name="pos">物体出现的位置</param>
    /// <param name="qua">物体出现后的朝向</param>
    private void TranInfo(GameObject go, Transform tran, Vector3 pos, Quaternion qua)
    {
        // Parenting first makes pos a local offset from tran, so an object spawned under the
        // player appears relative to the player. Rotation is still set in world space.
        go.transform.SetParent(tran);
        go.transform.localPosition = pos;
        go.transform.rotation = qua;
        // Scale and push depend on the clone name. Effect3 is pushed up with force 500. S1 and S2
        // (scale 0.7) and S3 (scale 0.3) are pushed along -right with 500. Anything else is pushed
        // along right with 1000. Every branch calls GetComponent<Rigidbody>, so every pooled
        // prefab needs a Rigidbody.
        switch (go.transform.name)
        {
            case "Effect3(Clone)":
                go.transform.localScale = Vector3.one;
                go.transform.GetComponent<Rigidbody>().AddForce(go.transform.up * 500);
                break;
            case "S1(Clone)":
                go.transform.localScale = new Vector3(0.7f, 0.7f, 1);
                go.transform.GetComponent<Rigidbody>().AddForce(-go.transform.right * 500);
                break;
            case "S2(Clone)":
                go.transform.localScale = new Vector3(0.7f, 0.7f, 1);
                go.transform.GetComponent<Rigidbody>().AddForce(-go.transform.right * 500);
                break;
            case "S3(Clone)":
                go.transform.localScale = new Vector3(0.3f, 0.3f, 1);
                go.transform.GetComponent<Rigidbody>().AddForce(-go.transform.right * 500);
                break;
            default:
                go.transform.localScale = Vector3.one;
                go.transform.GetComponent<Rigidbody>().AddForce(go.transform.right * 1000);
                break;
        }
    }
}
