/*
 * Scrolls background pieces left by a fixed step each frame, choosing behaviour by tag, while the
 * game is not paused and PlayerController.isCloseBoss is false. Tree and Stone pieces are recycled
 * through BgObjectPool: once past a left limit, a new piece is fetched at a right-hand position
 * and this one is returned. Way1 to Way4 pieces each spawn a chosen prefab on the right and
 * destroy themselves when they pass their own limit, and Way2 raises GlobalModel.bossLevel. From
 * bossLevel 2, the next Way3 to cross spawns the boss instead and sets isCloseBoss.
 */
using UnityEngine;


public class BgMove : MonoBehaviour
{
    public GameObject bg1;
    public GameObject bg2;
    public GameObject bg3;
    public GameObject bg4;
    public GameObject tree;
    public GameObject stone;
    public GameObject boss;
    private float speedStone = 0.19f;
    private float treeSpeed = 0.11f;
    private float waySpeed = 0.33f;
    public static bool isCloseBoss = false;
    // Use this for initialization
    void Start()
    {
            // Both flags are static, so any newly instantiated object with this component clears
            // them again when its Start runs.
            PlayerController.isCloseBoss = false;
            isCloseBoss = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (!UIController.isPause && !PlayerController.isCloseBoss )
        {
            if (transform.tag == "Tree")
            {
                // Translate moves in local space by a fixed amount per frame, not per second, so
                // scroll speed depends on frame rate.
                transform.Translate(-treeSpeed, 0, 0);


                if (transform.position.x < -324)
                {

	                	BgObjectPool._instance.GetFromPool ("_Horizon", new Vector3 (405, 47, 50.1f), Quaternion.identity);
		                	BgObjectPool._instance.ReturnPool (gameObject);
                }
            }

            if (transform.tag == "Stone")
            {
                transform.Translate(-speedStone, 0, 0);
                if (transform.position.x < -133)
                {
	                	// Spawning at 188.6 minus one frame's step keeps the new piece in line
	                	// with pieces that have already moved this frame.
	                	BgObjectPool._instance.GetFromPool ("Backgr", new Vector3 (188.6f - speedStone, 30.8f, 5.5f), Quaternion.identity);
		                	BgObjectPool._instance.ReturnPool (gameObject);
                }
            }


            // Starting from 0, bossLevel reaches 2 after two Way2 pieces pass -143, and way pieces
            // then use the branch below.
            if (GlobalModel.bossLevel < 2)
            {
                if (transform.tag == "Way1")
                {
                    transform.Translate(-waySpeed, 0, 0);
                    if (transform.position.x < -166)
                    {

                        Instantiate(bg3, 
                            new Vector3(158 - waySpeed -Time.deltaTime, 0, 0), Quaternion.identity);
                        Destroy(gameObject);
                    }
                }
                if (transform.tag == "Way2")
                {
                    transform.Translate(-waySpeed, 0, 0);
                    if (transform.position.x < -143)
                    {
                       
                            GlobalModel.bossLevel++;

                        Instantiate(bg4, 
                            new Vector3(113.8f - waySpeed, 11.07f, 5), Quaternion.identity);
                        Destroy(gameObject);
                    }
                }
                if (transform.tag == "Way3")
                {
                    transform.Translate(-waySpeed, 0, 0);
                    if (transform.position.x < -114.6f)
                    {

                        Instantiate(bg1, new Vector3(105.7f - waySpeed, 0, 0), Quaternion.identity);
                        Destroy(gameObject);
                    }
                }
                if (transform.tag == "Way4")
                {
                    transform.Translate(-waySpeed, 0, 0);
                    if (transform.position.x < -127)
                    {

                        Instantiate(bg2, 
                            new Vector3(161.8f - waySpeed, 0, 0), Quaternion.identity);
                        Destroy(gameObject);
                    }
                }
            }
            else if (transform.tag != "Stone" && transform.tag != "Tree")
            {

                transform.Translate(-waySpeed, 0, 0);
                // isCloseBoss is shared by all instances, so only the first Way3 to cross spawns
                // the boss. After that, way pieces keep scrolling and are neither replaced nor
                // destroyed here.
                if (!isCloseBoss)
                {
                    if (transform.tag == "Way3")
                    {
                        if (transform.position.x < -114.6f)
                        {
                            Instantiate(boss, new Vector3(100.7f - waySpeed, 0, 0), Quaternion.identity);
                            isCloseBoss = true;
                            Destroy(gameObject);
                        }
                    }
                    if (transform.tag == "Way4")
                    {
                        if (transform.position.x < -127)
                        {
                            // Way4 is removed without a replacement in this phase.
                            Destroy(gameObject);
                        }
                    }
                }
            }
        }
    }
}
