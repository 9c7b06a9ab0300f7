/*
 * Bobs the object up and back down by about one unit, stepping 0.2 per frame with no deltaTime, so
 * the bobbing speed follows the frame rate. The player entering its trigger destroys it.
 */
using UnityEngine;

public class SkillsUpAndDown : MonoBehaviour 
{

    private float i, j;
    void Update()
    {
        if (i < 1)
        {
            i += 0.2f;
            transform.localPosition += new Vector3(0, 0.2f, 0);
        }
        else
        {
            if (j < 1)
            {
                transform.localPosition -= new Vector3(0, 0.2f, 0);
                j += 0.2f;
            }
            else
            {
                i = 0;
                j = 0;
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.transform.tag == "Player")
        {
            Destroy(this.gameObject);
        }
    }
}
