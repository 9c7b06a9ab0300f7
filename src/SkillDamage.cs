/*
 * Applies skill damage on trigger contact. The S2_effect clone hurts only the boss, dealing
 * skill2_AD. Other effects hurt the player by their AttackPlayer's enemyAttack, then refresh the
 * HP bar, and deal skill3_AD to the boss.
 */
using UnityEngine;

public class SkillDamage : MonoBehaviour {

    void OnTriggerEnter(Collider other)
    {
        if (other.transform.tag == "Player")
        {
            if (transform.name != "S2_effect(Clone)")
            {
                print(transform.root.GetComponent<AttackPlayer>().enemyAttack);
                GlobalModel.playerHP -= transform.parent.GetComponent<AttackPlayer>().enemyAttack;
                UIController._instance.OnPlayerHPChange();
            }
        }
        if (other.transform.tag == "BossEnemy")
        {
            if (transform.name == "S2_effect(Clone)")
            {
                other.transform.GetComponent<Boss>().AttackedByPlayer(PlayerController.skill2_AD);
            }
            else
            {
                other.transform.GetComponent<Boss>().AttackedByPlayer(PlayerController.skill3_AD);
            }
        }
    }

    void Update()
    {
    }
}
