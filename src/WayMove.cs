/*
 * Scrolls a track segment left by the shared speed on each unpaused frame. When a segment first
 * passes x = -80, it asks RandomPathManager for the next segment, or, once bossLevel exceeds 7,
 * takes a Boss from BgObjectPool. Segments past x = -139 go back to the pool. Speed, score,
 * bossLevel and the level count live in GlobalModel, shared by every segment.
 */
using UnityEngine;

public class WayMove : MonoBehaviour
{
    bool isOnce = true;
    // The score at the last update of any path
    static int lastScore;
    //当前位置
    Vector3 pos = Vector3.zero;
    // Use this for initialization
    void Start ()
    {

    }
	// Update is called once per frame
	void Update ()
    {	//1000 分加速， 修改加速度
        // The speed bump runs once, on the first frame the score sits on a multiple of 1000.
        if (GlobalModel.score % 1000 == 0 && GlobalModel.score != 0 && GlobalModel.score != lastScore)
            GlobalModel.speed += 0.02f;
        // lastScore is static, so whichever segment updates first claims the bump and the others
        // then see an equal score and skip it.
        lastScore = GlobalModel.score;
        // When currentLevels is 66, bossLevel drops to 0, which sends segments back to the normal
        // path branch below.
        if (GlobalModel.currentLevels == 66)
            GlobalModel.bossLevel = 0;

        // The speed bump above still runs while paused; only movement, spawning and recycling
        // stop.
        if (!UIController.isPause)
        {
			// Each Path segment crossing -80 adds one to bossLevel, so after the crossing that
			// lifts it from 7 to 8, later frames take the boss branch.
			if (GlobalModel.bossLevel <= 7)
            {
				transform.Translate (-GlobalModel.speed, 0, 0);
                if (transform.tag == "Path1")
                {
					// isOnce keeps a segment from spawning a successor on every frame it stays
					// past -80.
					if (transform.position.x < -80 && isOnce)
                    {
						GlobalModel.bossLevel++;
						isOnce = false;
                        // Path1 uses speed * 2 and the other tags use speed * 3; at speed 0.5 that
                        // gives x = 64 and x = 63.5.
                        pos = new Vector3(65 - GlobalModel.speed * 2, 0, 0);
                        RandomPathManager._instance.RandomWay(pos);
                    }
                }
                if (transform.tag == "Path2")
                {
					if (transform.position.x < -80 && isOnce)
                    {
						GlobalModel.bossLevel++;
						isOnce = false;
                        pos = new Vector3(65 - GlobalModel.speed * 3, 0, 0);
                        RandomPathManager._instance.RandomWay(pos);
                    }
                }
                if (transform.tag == "Path3")
                {
					if (transform.position.x < -80 && isOnce)
                    {
						GlobalModel.bossLevel++;
						isOnce = false;
                        pos = new Vector3(65 - GlobalModel.speed * 3, 0, 0);
                        RandomPathManager._instance.RandomWay(pos);
                    }
                }
                if (transform.tag == "Path4")
                {
					if (transform.position.x < -80 && isOnce)
                    {
						GlobalModel.bossLevel++;
						isOnce = false;
                        pos = new Vector3(65 - GlobalModel.speed * 3, 0, 0);
                        RandomPathManager._instance.RandomWay(pos);
                    }
                }
                if (transform.tag == "Path5")
                {
					if (transform.position.x < -80 && isOnce)
                    {
						GlobalModel.bossLevel++;
						isOnce = false;
                        pos = new Vector3(65 - GlobalModel.speed * 3, 0, 0);
                        RandomPathManager._instance.RandomWay(pos);
                    }
                }
                if (transform.tag == "Path6")
                {
					if (transform.position.x < -80 && isOnce)
                    {
						GlobalModel.bossLevel++;
						isOnce = false;
                        pos = new Vector3(65 - GlobalModel.speed * 3, 0, 0);
                        RandomPathManager._instance.RandomWay(pos);
                    }
                }
                if (transform.tag == "Path7")
                {
					if (transform.position.x < -80 && isOnce)
                    {
						GlobalModel.bossLevel++;
						isOnce = false;
                        pos = new Vector3(65 - GlobalModel.speed * 3, 0, 0);
                        RandomPathManager._instance.RandomWay(pos);
                    }
                }
                if (transform.tag == "Path8")
                {
					if (transform.position.x < -80 && isOnce)
                    {
						GlobalModel.bossLevel++;
						isOnce = false;
                        pos = new Vector3(65 - GlobalModel.speed * 3, 0, 0);
                        RandomPathManager._instance.RandomWay(pos);
                    }
                }
			} 
			//boss 层
			else
            {
				transform.Translate(-GlobalModel.speed, 0, 0);
				// bossLevel is not changed here, so the boss branch stays active until the
				// currentLevels reset above.
				if (transform.position.x < -80 && isOnce)
                {
					isOnce = false;
					BgObjectPool._instance.GetFromPool("Boss", new Vector3(65 - GlobalModel.speed,0,0), Quaternion.identity);
                }
            }
            // Clearing isOnce lets the pooled object spawn again when it is reused.
            if (transform.position.x < -139)
            {
				BgObjectPool._instance.ReturnPool(gameObject);
                isOnce = true;
            }
        }
    }
}
