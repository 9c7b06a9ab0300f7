/*
 * Each frame turns off physics collisions between this object's collider and the "Weap" object's
 * collider, and prints any Player collider entering its trigger.
 */
using UnityEngine;

public class Weapon : MonoBehaviour {
    //武器预设
    GameObject weapon;
    void Start()
    {
        //获得武器预设
        weapon = GameObject.FindWithTag("Weap");
    }
    void OnTriggerEnter(Collider other)
    {
        //获得碰撞成功的 tag
        if (other.transform.tag == "Player")
        {
            print(other.transform);
        }

    }
    void Update()
    {
        //忽略碰撞
        Physics.IgnoreCollision(weapon.GetComponent<Collider>(), transform.GetComponent<Collider>());
    }
}
