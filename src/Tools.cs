/*
 * Handles triggers for pickups and damaging effects. When the player enters, boss shots S1, S2 and
 * S3 tagged Effect1 or BossEnemy subtract their parent's enemyAttack from HP. Objects tagged
 * anything but Effect, Effect1 or BossEnemy count as pickups: each adds a diamond or a coin,
 * saves, and is destroyed 0.1 s later. Objects tagged Effect or Effect1 go back to ObjectPool
 * after 1.3 s or 2 s.
 */
using UnityEngine;
using System.Collections;

public class Tools : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        //碰到Boss小技能攻击产生伤害
        if (other.transform.tag == "Player")
        {
            // Objects tagged Effect1 or BossEnemy are excluded from the pickup branch below, so
            // one trigger cannot both hurt and count as a coin.
            if (transform.tag == "Effect1" || transform.tag == "BossEnemy")
            {
                if (transform.name == "S1(Clone)")
                {
                    GlobalModel.playerHP -= transform.parent.GetComponent<AttackPlayer>().enemyAttack;
                }
                if (transform.name == "S2(Clone)")
                {
                    GlobalModel.playerHP -= transform.parent.GetComponent<AttackPlayer>().enemyAttack;
                }
                if (transform.name == "S3(Clone)")
                {
                    GlobalModel.playerHP -= transform.parent.GetComponent<AttackPlayer>().enemyAttack;
                }
                UIController._instance.OnPlayerHPChange();
            }
        }

        //吃掉金币数加1
        if (other.transform.tag == "Player" && transform.tag != "Effect" && transform.tag != "Effect1" && transform.tag != "BossEnemy")
        {
            // Any pickup not named "Diamond(Clone)" counts as a coin.
            if (transform.name == "Diamond(Clone)")
            {
                GlobalModel.diamond ++;
                UIController._instance.OnDiamondChange();
            }
            else
            {
                GlobalModel.coinCount++;
                UIController._instance.OnCoinChange();
            }
            DataSave.SaveData();
            StartCoroutine("DestroyItem");
        }

    }
    //销毁物体
    IEnumerator DestroyItem()
    {
        yield return new WaitForSeconds(0.1f);
        Destroy(gameObject);
    }
    //制造特效延时销毁
    void Update()
    {
        if (transform.tag == "Effect")
        {
            StartCoroutine("Destroy", 1.3f);
        }
        if (transform.tag == "Effect1")
        {
            StartCoroutine("Destroy", 2f);
        }
    }
    IEnumerator Destroy(float timer)
    {
        yield return new WaitForSeconds(timer);
        // Clearing velocity before pooling lets TranInfo's next AddForce start from rest.
        gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
        ObjectPool._instance.ReturnPool(gameObject);
    }
}
