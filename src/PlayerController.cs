/*
 * Drives the runner character. It keeps the run animation going and allows up to two jumps between
 * collisions. It also strikes enemies ahead and fires two skills on cooldown, which spawn effects
 * through ObjectPool. NGUI buttons, EasyButton events and the Space/Q keys all feed the same
 * JumpSkill and Skill1 handlers. Health, mana and the death flag live in GlobalModel, and static
 * flags such as isCloseBoss are shared with other scripts. Touching a "Boss" collider switches to
 * boss mode: the move and skill buttons appear and the camera script is enabled.
 */
using UnityEngine;
using System.Collections;

public class PlayerController : MonoBehaviour 
{
    //单例
    public static PlayerController _instance;
    //动画组件
    private Animator animator;
    
    //-------技能按钮区域-------
    //技能1按钮
    public GameObject skill1;
    //技能2按钮
    public GameObject skill2;
    //技能3按钮
    public GameObject skill3;
    //技能4按钮
    public GameObject skill4;
    //攻击左
    public GameObject left;
    //攻击右
    public GameObject right;
    
    //-------跳跃技能-------
    //跳跃技能
    public GameObject jumpSkill;
    
    //-------技能特效-------
    //技能3特效
    public GameObject s3_effect;
    //技能4特效
    public GameObject s4_effect;
    
    //-------游戏信息-------
    //存储点击的按钮
    private GameObject btn;
    //是否点击按钮
    private bool isPress;
    
    //小狼孩
    public GameObject smallEnemy;
    //大狼孩
    public GameObject bigEnemy;
    //超级陷阱
    public GameObject superEnemy;
    //boss血条
    public GameObject bossHPSlider;
    
    //安卓是否点击开始跳跃
    public static bool jump;
    
    //记录攻击时间间隔
    private float attackTime;
    //是否允许攻击
    private bool isAttack = true;
    //判断是否点击按钮
    public bool isClick;
    public static Vector3 pos = Vector3.zero;
    //是否跳跃
    private int jumpCount;
    //当玩家碰到boss
    public static bool isCloseBoss = false;
    //技能是否处于冷却
    private bool isCoolingSkill3;
    //技能是否处于冷却
    private bool isCoolingSkill4;
    
    #region 技能伤害预设值
    /// <summary>
    /// 技能伤害预设值
    /// </summary>
    [HideInInspector]
    public static int skill1_AD = 10;
    /// <summary>
    /// SkillDamage reads these: skill2_AD when the S2_effect clone hits the boss, skill3_AD for
    /// other effects that hit it.
    /// </summary>
    public static int skill2_AD = 20;
    public static int skill3_AD = 30;
    #endregion

    /// <summary>
    /// Update moves the player a fixed 0.2 per frame, so walking speed follows this frame rate.
    /// </summary>
    void OnEnable()
    {
        //设置游戏帧率
        Application.targetFrameRate = 60;
    }

    void Awake()
    {
        // GlobalModel statics survive scene loads, so the death flag must be cleared here, or
        // UIController would show the failed page at once.
        GlobalModel.isPlayerDeath = false;
        //按钮是否显示
        left.SetActive(false);
        right.SetActive(false);
        skill4.SetActive(false);
        skill3.SetActive(false);
        jumpSkill.SetActive(false);
        //初始玩家的血量
        GlobalModel.playerHP = 100 + GlobalModel.playerLevel * 70;
        GlobalModel.playerMP = 30 + GlobalModel.playerLevel * 50;
        //注册按钮点击事件
        UIEventListener.Get(left).onPress = OnButtonPress;
        UIEventListener.Get(right).onPress = OnButtonPress;
        UIEventListener.Get(skill1);
        // Stays off during the run; OnCollisionEnter turns it on at the boss.
        GameObject.FindWithTag("MainCamera").GetComponent<CameraMove>().enabled = false;
    }
    
    /// <summary>
    /// 按钮按下事件
    /// </summary>
    /// <param name="button">按下的按钮</param>
    /// <param name="Press">按下状态</param>
    void OnButtonPress(GameObject button, bool Press)
    {
        // Keeps the last pressed button. Update keeps moving while isPress is true, and releasing
        // either button stops the movement.
        btn = button;
        isPress = Press;
    }

    void Start()
    {
        animator = GetComponent<Animator>();
        //为技能注册单机事件
        EventDelegate.Add(skill3.GetComponent<UIButton>().onClick, Skill2);
        EventDelegate.Add(skill4.GetComponent<UIButton>().onClick, Skill3);
        //pc注册技能执行方法
        EasyButton.On_ButtonDown += JumpSkill;
        EasyButton.On_ButtonDown += Skill1;
    }
    
    void Update()
    {
        // While paused, no movement, cooldown or key input runs; only the run animation is
        // stopped.
        if (UIController.isPause == false)
        {
            if (isCloseBoss == true)
            {
                animator.SetBool("Run", false);
            }
            else
            {
                animator.SetBool("Run", true);
            }
            if (jump == false)
            {
                // Faces +X every frame unless jump is set. A held Left press below can turn the
                // player to 270 within the same frame.
                transform.eulerAngles = new Vector3(0, 90, 0);
            }
            // Cooldowns tick only while unpaused. Once CoolingSkill returns false, the flag clears
            // and the skill can fire again.
            if (isCoolingSkill3 == true)
            {
                isCoolingSkill3 = CoolingSkill(skill3);
            }
            if (isCoolingSkill4 == true)
            {
                isCoolingSkill4 = CoolingSkill(skill4);
            }
            if (isPress == true)
            {
                animator.SetBool("Run", true);
                // Translate moves along local z, so after setting yaw to 270 or 90 the player
                // steps 0.2 toward -X or +X.
                if (btn.name == "Left")
                {
                    transform.eulerAngles = new Vector3(0, 270, 0);
                    transform.Translate(0, 0, 0.2f);
                }
                else if (btn.name == "Right")
                {
                    transform.eulerAngles = new Vector3(0, 90, 0);
                    transform.Translate(0, 0, 0.2f);
                }
            }
            if (isPress == false && isCloseBoss == true)
            {
                animator.SetBool("Run", false);
            }
            //pc跳跃
            if (Input.GetKeyDown(KeyCode.Space))
            {
                // Space and Q send the same names as the EasyButton buttons, so keyboard and touch
                // share one path.
                JumpSkill("Skill1");
            }
            //pc攻击
            if (Input.GetKeyDown(KeyCode.Q))
            {
                Skill1("Skill2");
            }
            if (isCloseBoss)
            {
                jumpSkill.SetActive(true);
                skill1.SetActive(false);
            }
            if (transform.position.y > 20.5f)
            {
                // Above y 20.5 the height is pulled halfway toward 16.45 each frame; for example,
                // 22 becomes 19.225.
                transform.position = new Vector3(transform.position.x, Mathf.Lerp(transform.position.y, 16.45f, 0.5f), transform.position.z);
            }
            // Death comes from HP at or below 0, or from falling below y -7.5. UIController polls
            // isPlayerDeath to show the failed page.
            if (GlobalModel.playerHP <= 0 || transform.position.y <= -7.5f)
            {
                GlobalModel.isPlayerDeath = true;
                //玩家死亡后执行销毁
                StartCoroutine("DestroyGameObject");
            }
        }
        else
        {
            animator.SetBool("Run", false);
        }
    }
    
    /// <summary>
    /// 玩家死亡后执行销毁
    /// </summary>
    IEnumerator DestroyGameObject()
    {
        yield return new WaitForSeconds(0.2f);
        Destroy(this.gameObject);
    }
    
    void LateUpdate()
    {
        // JumpSkill sets Jump and this clears it at the end of the same frame, so the Animator
        // sees a one-frame pulse.
        animator.SetBool("Jump", false);
    }
    
    /// <summary>
    /// 技能冷却效果
    /// </summary>
    /// <param name="skill">技能按钮</param>
    /// <returns></returns>
    bool CoolingSkill(GameObject skill)
    {
        // Drains the first child's fill by 0.1 per second, so a full overlay empties in about 10
        // s. Below 0.01 it snaps to 0 and the cooldown ends.
        skill.transform.GetChild(0).GetComponent<UISprite>().fillAmount -= 0.1f * Time.deltaTime;
        if (skill.transform.GetChild(0).GetComponent<UISprite>().fillAmount < 0.01f)
        {
            skill.transform.GetChild(0).GetComponent<UISprite>().fillAmount = 0;
            return false;
        }
        return true;
    }
    
    /// <summary>
    /// 切换动画
    /// </summary>
    /// <param name="str">动画名字</param>
    void Resave(string str)
    {
        animator.SetBool(str, false);
    }
    
    /// <summary>
    /// 跳跃
    /// </summary>
    /// <param name="name"></param>
    public void JumpSkill(string name)
    {
        if (name == "Skill1" || name == "Jump")
        {
            // The count rises on every press, but only presses 1 and 2 jump. OnCollisionEnter
            // resets it on any contact.
            jumpCount++;
            if (jumpCount <= 2)//连跳
            {
                // Below y -5.5 no jump happens, yet the press still uses up one of the two counts.
                if (transform.position.y > -5.5f)//防止跳跃到物体内
                {
                    LoopPlayMusic._instance.JumpMusic();
                    if (jumpCount == 1)
                    {
                        // Setting velocity replaces any fall speed, so the second jump (30) starts
                        // fresh even mid-fall.
                        transform.GetComponent<Rigidbody>().velocity = new Vector3(0, 35f, 0);
                    }
                    if (jumpCount == 2)
                    {
                        transform.GetComponent<Rigidbody>().velocity = new Vector3(0, 30f, 0);
                    }
                    animator.SetBool("Jump", true);
                }
            }
        }
    }
    
    /// <summary>
    /// 攻击怪物
    /// </summary>
    /// <param name="name">技能名</param>
    void Skill1(string name)
    {
        if (name == "Skill2")
        {
            animator.SetBool("Attack", true);
            // Hits colliders within radius 4 of a point 4 units along +X, whatever the player's
            // facing.
            Collider[] others = Physics.OverlapSphere(transform.position + new Vector3(4, 0, 0), 4f);
            foreach (Collider other in others)
            {
                // An enemy already marked dead is skipped. Each Enemy-tagged collider needs an
                // AttackPlayer component.
                if (other.tag == "Enemy" && other.transform.GetComponent<AttackPlayer>().isEnemyDeath == false)
                {
                    StartCoroutine("AttackEnemy", other.transform);
                    LoopPlayMusic._instance.SwayASword();
                }
                if (other.tag == "BossEnemy")
                {
                    // The boss takes GlobalModel.playerAttack at once, with no delay or dead-flag
                    // guard.
                    other.transform.GetComponent<Boss>().AttackedByPlayer(GlobalModel.playerAttack);
                }
            }
        }
    }
    
    /// <summary>
    /// 延迟产生伤害
    /// </summary>
    /// <param name="tran"></param>
    /// <returns></returns>
    IEnumerator AttackEnemy(Transform tran)
    {
        // Marked before the wait, so a second swing within the 0.3 s skips this enemy. The 200
        // damage lands after the delay.
        tran.GetComponent<AttackPlayer>().isEnemyDeath = true;
        yield return new WaitForSeconds(0.3f);
        tran.GetComponent<AttackPlayer>().Attacked(200);
    }
    
    /// <summary>
    /// 技能2
    /// </summary>
    void Skill2()
    {
        // The cooldown flag is the only gate. MP drops by 5 per use, and OnPlayerMPChange clamps
        // it at 0.
        if (isCoolingSkill3 == false)
        {
            isCoolingSkill3 = true;
            // Refilling to 1 restarts the roughly 10 s drain in CoolingSkill.
            skill3.transform.GetChild(0).GetComponent<UISprite>().fillAmount = 1;
            animator.SetBool("Attack01", true);
            StartCoroutine("ReleaseSkill2");
            GlobalModel.playerMP -= 5;
            UIController._instance.OnPlayerMPChange();
        }
    }
    
    /// <summary>
    /// 技能2延时生产伤害
    /// </summary>
    IEnumerator ReleaseSkill2()
    {
        yield return new WaitForSeconds(1.2f);
        // Spawns 1.2 s after the press. The position is local to the player because ObjectPool
        // parents the effect to this transform.
        ObjectPool._instance.GetFromPool("S2_effect", new Vector3(-0.5f, 1.2f, 2.76f), Quaternion.identity, transform);
    }
    
    /// <summary>
    /// 技能3
    /// </summary>
    void Skill3()
    {
        if (isCoolingSkill4 == false)
        {
            isCoolingSkill4 = true;
            skill4.transform.GetChild(0).GetComponent<UISprite>().fillAmount = 1;
            animator.SetBool("Attack02", true);
            StartCoroutine("ReleaseSkill3");
            GlobalModel.playerMP -= 5;
            UIController._instance.OnPlayerMPChange();
        }
    }
    
    /// <summary>
    /// 技能3延时生产伤害
    /// </summary>
    IEnumerator ReleaseSkill3()
    {
        yield return new WaitForSeconds(1.8f);
        // Spawns 1.8 s after the press under the player, and TranInfo's Effect3 case pushes it
        // upward.
        ObjectPool._instance.GetFromPool("Effect3", new Vector3(-0.23f, 0.8f, 3.76f), Quaternion.Euler(0, 0, -153), transform);
    }

    void OnCollisionEnter(Collision other)
    {
        // Shows the move and skill buttons and the boss bar, and enables the camera and boss voice
        // scripts.
        if (other.transform.tag == "Boss")
        {
            isCloseBoss = true;
            left.SetActive(true);
            right.SetActive(true);
            skill4.SetActive(true);
            skill3.SetActive(true);
            UIController._instance.bossHP.SetActive(true);
            GameObject.FindWithTag("MainCamera").GetComponent<CameraMove>().enabled = true;
            GameObject.Find("BossVoice").GetComponent<UIPlaySound>().enabled = true;
            CameraFollowPlayer._instance.FollowPlayer();
        }
        // Any collision, with boss or ground, makes both jumps available again.
        jumpCount = 0;
    }

    /// <summary>
    /// 注销技能执行方法
    /// </summary>
	void OnDisable()
    {
        EasyButton.On_ButtonDown -= JumpSkill;
        EasyButton.On_ButtonDown -= Skill1;
    }
}
