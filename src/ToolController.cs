/*
 * Decorates a path piece each time this object is enabled. It may place one of three coin prefabs
 * at its origin, and may add a diamond at a fixed local offset chosen by the parent's tag. New
 * copies are instantiated and parented here on every enable.
 */
using UnityEngine;

public class ToolController : MonoBehaviour
{
    //生产金币
    public GameObject coin1;
    public GameObject coin2;
    public GameObject coin3;
    //生产钻石
    public GameObject diamond;

    void OnEnable()
    {
        GameObject go;
        // Range(0, 4) yields 0 to 3. Case 0 falls to default and places no coin, so each coin
        // prefab has one chance in four.
        int i = Random.Range(0, 4);
        switch (i)
        {
            case 1:
                go = Instantiate(coin1);
                go.transform.SetParent(transform);
                go.transform.localPosition = Vector3.zero;
                break;
            case 2:
                go = Instantiate(coin2);
                go.transform.SetParent(transform);
                go.transform.localPosition = Vector3.zero;
                break;
            case 3:
                go = Instantiate(coin3);
                go.transform.SetParent(transform);
                go.transform.localPosition = Vector3.zero;
                break;
            default:
                break;
        }

        // Range(0, 9) yields 0 to 8: this check passes for 5 to 8 (four in nine), and the next one
        // for 4 to 8 (five in nine).
        if (Random.Range(0, 9) > 4)
        {
            // Way2 and Way4 parents get the diamond at (50.07, 10.65, 1.8). Path2 to Path8 parents
            // get it at (0.07, 5.65, 1.8), and Path1 gets none.
            if (transform.parent.tag == "Way2" || transform.parent.tag == "Way4")
            {
                go = Instantiate(diamond);
                go.transform.SetParent(transform);
                go.transform.localPosition = new Vector3(50.07f, 10.65f, 1.8f);
            }
        }
        if (Random.Range(0, 9) > 3)
        {
            if (transform.parent.tag == "Path2" || transform.parent.tag == "Path3" || transform.parent.tag == "Path4" || transform.parent.tag == "Path5" || transform.parent.tag == "Path6" || transform.parent.tag == "Path7" || transform.parent.tag == "Path8")
            {
                go = Instantiate(diamond);
                go.transform.SetParent(transform);
                go.transform.localPosition = new Vector3(0.07f, 5.65f, 1.8f);
            }
        }
    }
}
