/*
 * Runs an enemy's ranged and contact attacks each frame while the game is not paused and the
 * player is alive. Start raises the inherited attack value by the number of finished levels and
 * finds the object tagged Player. Update picks a projectile resource and fire interval by enemy
 * type within 50 units, and ObjectInstantiate adds frame time to timer until it passes that
 * interval, then spawns and launches a projectile. PlayerDamage subtracts from the shared player
 * HP and refreshes the UI, while Attacked lowers this enemy's HP and destroys it at zero or below.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AttackPlayer : EnemyInfo
{
	private GameObject player;
	private Animator animator;
	private bool oncePlayerAttacked = true;
	public float timer;
	static Dictionary<string, int> bg;
	// Use this for initialization
	void Start () {

		// The cast truncates: 3 finished levels adds 4 (from 4.5), and 4 levels adds 6.
		enemyAttack += (int)(GlobalModel.haveFinishLevels * 1.5f);
		animator = GetComponent<Animator> ();
		player = GameObject.FindGameObjectWithTag ("Player");
		
	}


	// Update is called once per frame
	void Update () {

		if (!UIController.isPause && !GlobalModel.isPlayerDeath) {
				
			// timer only advances inside this range, so it keeps its value while the player is
			// farther away.
			if (Vector3.Distance (transform.position, player.transform.position) < 50f) {
				switch (enemyType) {
				case EnemyInfo.EnemyType.SMALL:
					ObjectInstantiate ("S1", 1.8f);					
					break;
				case EnemyInfo.EnemyType.BIG:
					ObjectInstantiate ("S2", 2f);
					break;
				case EnemyInfo.EnemyType.SUPER:
					ObjectInstantiate ("S3", 2.2f);
					break;
				default:
					break;
				}
			}

			// oncePlayerAttacked starts true and is only ever cleared, so contact damage hits at
			// most once per enemy instance.
			if (Vector3.Distance (transform.position, player.transform.position) < 1f
				&& oncePlayerAttacked && !isEnemyDeath) {
				PlayerDamage ();
				oncePlayerAttacked = false;
			}
		}
	}


	void ObjectInstantiate(string name,float time){
		// For SMALL (1.8 s), a shot fires on the first frame after more than 1.8 s has built up,
		// and timer then restarts at 0.
		if (timer > time) {
			animator.SetBool ("Attack01", true);
			GameObject newBullet =
				Instantiate (Resources.Load (name)) as GameObject;
			// Parenting makes localPosition relative to the enemy, but rotation is set in world
			// space, so -right points along world -x.
			newBullet.transform.SetParent (transform);

			newBullet.transform.localPosition = new Vector3 (0.036f, 0.6f, 1.043f);
			newBullet.transform.rotation = Quaternion.identity;
		
			// Instantiated copies get "(Clone)" added to the resource name, which is what these
			// cases match.
			switch (newBullet.transform.name) {
			case "S1(Clone)":
				
				newBullet.transform.localScale = new Vector3 (0.7f, 0.7f, 1f);
				newBullet.transform.GetComponent<Rigidbody> ().AddForce (-newBullet.transform.right * 500f);

				break;
			case "S2(Clone)":
				newBullet.transform.localScale = new Vector3 (0.7f, 0.7f, 1f);
				newBullet.transform.GetComponent<Rigidbody> ().AddForce (-newBullet.transform.right * 500f);
				break;
			case "S3(Clone)":
				newBullet.transform.localScale = new Vector3 (0.3f, 0.3f, 1f);
				newBullet.transform.GetComponent<Rigidbody> ().AddForce (-newBullet.transform.right * 500f);
				break;
			default:
				newBullet.transform.localScale = Vector3.one;
				newBullet.transform.GetComponent<Rigidbody> ().AddForce (newBullet.transform.right * 1000f);
				break;
			}

			timer = 0f;
		} else {
			animator.SetBool ("Attack01", false);
			timer += Time.deltaTime;
		}
	}


	IEnumerator Damage(){
		
		yield return new WaitForSeconds (1f);
		PlayerDamage ();
	}
	//玩家扣血
	public void PlayerDamage(){
		
		// HP is not clamped here, and the UI is told only after the change.
		GlobalModel.playerHP -= this.enemyAttack;
		UIController._instance.OnPlayerHPChange ();
	}

	//怪物掉血
	public void Attacked(int AD){
		
		this.enemyHP -= AD;
		if(this.enemyHP<=0)
		{
			Destroy (gameObject);
		}

	}
}
