using UnityEngine;

/// <summary>
/// Base of every enemy; attack, HP and type are set in the scene.
/// </summary>
public class EnemyInfo : MonoBehaviour
{
    //Attack
    public int enemyAttack;
    //HP
    public int enemyHP;
    //Type, which picks the bullet
    public EnemyType enemyType;
    //Marked when struck, before it is destroyed
    public bool isEnemyDeath = false;

    public enum EnemyType
    {
        SMALL,
        BIG,
        SUPER
    }
}
