using UnityEngine;

/// <summary>
/// The boss enemy: hits lower its HP and the boss HP bar, and at zero the level is won.
/// </summary>
public class Boss : MonoBehaviour
{
    //HP, set in the scene
    public int bossHP;
    //HP at the start, for the HP bar
    private int startHP;

    void Awake()
    {
        startHP = bossHP;
    }

    /// <summary>
    /// Lowers the HP by a player hit.
    /// </summary>
    /// <param name="AD">Damage</param>
    public void AttackedByPlayer(int AD)
    {
        bossHP -= AD;
        if (bossHP <= 0)
        {
            bossHP = 0;
        }
        UIController._instance.BossHPChange(1.0f * bossHP / startHP);
        if (bossHP == 0)
        {
            UIController._instance.UISetActive();
            Destroy(gameObject);
        }
    }
}
