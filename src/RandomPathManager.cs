/*
 * Spawns path segments from BgObjectPool: Path1 at the origin on Start, then each RandomWay call
 * picks one of the eight names at random, since Range(0, 8) yields 0 to 7.
 */
using UnityEngine;

public class RandomPathManager : MonoBehaviour
{
    public static RandomPathManager _instance; 
    private string[] str = new string[8] {"Path1", "Path2", "Path3", "Path4", "Path5", "Path6", "Path7", "Path8" };

    void Start()
    {
        _instance = this; 
        BgObjectPool._instance.GetFromPool(str[0], Vector3.zero, Quaternion.identity);
    }

    /// <summary>
    /// 随机生成路线
    /// </summary>
    /// <param name="pos">生成路径的位置</param>
    public void RandomWay(Vector3 pos)
    {
        int index = Random.Range(0, 8);
        BgObjectPool._instance.GetFromPool(str[index], pos, Quaternion.identity);
    }
}
