/*
 * Keeps the NGUI HUD in step with GlobalModel and runs the pause, victory, failure and
 * scene-change buttons. Start records the current HP and MP as the bar maxima and hides the
 * overlay pages. After changing GlobalModel values, other scripts call the On...Change methods
 * here. The static isPause is the pause flag PlayerController checks each frame. _instance is how
 * other scripts reach these methods, so it is null until Start runs.
 */
using UnityEngine;

public class UIController : MonoBehaviour
{
    //血条
    public GameObject hp;
    //蓝条
    public GameObject mp;
    //点击金币计数
    public GameObject coinText;
    //得钻石数
    public GameObject diamondText;
    //暂停页面
    public GameObject pauseUI;
    //胜利页面
    public GameObject victoryUI;
    //失败页面
    public GameObject failedUI;
    //技能
    public GameObject skills;
    //暂停按键
    public GameObject pauseButton;

    //玩家的hp
    private int hpForPlayer;
    //玩家的mp
    private int mpForPlayer;

    //单例
    public static UIController _instance = null;
    //寻标签玩家用于全局修改血量
    public static GameObject player;
    //boss血条
    public GameObject bossHP;
    //暂停游戏
    public static bool isPause;


    void Start()
    {
        _instance = this;
        //玩家的hp初始化
        hpForPlayer = GlobalModel.playerHP;
        mpForPlayer = GlobalModel.playerMP;
        //暂停界面、胜利界面失败界面、boss血条的组件不显示
        pauseUI.SetActive(false);
        victoryUI.SetActive(false);
        failedUI.SetActive(false);
        bossHP.SetActive(false);
        //钻石文本赋值
        OnDiamondChange();
        //金币文本赋值
        OnCoinChange();
        //初始化得分
        GlobalModel.score = 0;
        player = GameObject.FindWithTag("Player");
    }

    void Update()
    {
        // Polled every frame; PlayerController sets the flag when HP reaches 0 or the player
        // falls.
        if (GlobalModel.isPlayerDeath)
        {
            failedUI.SetActive(true);
            pauseButton.GetComponent<UIButton>().enabled = false;
            skills.SetActive(false);
        }
    }

    /// <summary>
    /// 胜利界面
    /// </summary>
    public void UISetActive()
    {
        victoryUI.SetActive(true);
        skills.SetActive(false);
        pauseButton.GetComponent<UIButton>().enabled = false;
    }

    /// <summary>
    /// 改变玩家血量
    /// </summary>
    public void OnPlayerHPChange()
    {
        // Clamps HP at 0 so bar and label never go negative.
        if (GlobalModel.playerHP <= 0)
        {
            GlobalModel.playerHP = 0;
        }
        // The 1.0f makes this float division; with 240 max and 60 left the bar shows 0.25, where
        // integer division would give 0.
        hp.GetComponent<UISlider>().value = 1.0f * GlobalModel.playerHP / hpForPlayer;
        hp.transform.GetChild(0).GetComponent<UILabel>().text = GlobalModel.playerHP.ToString();
    }

    public void OnPlayerMPChange()
    {
        if (GlobalModel.playerMP <= 0)
        {
            GlobalModel.playerMP = 0;
        }
        mp.GetComponent<UISlider>().value = 1.0f * GlobalModel.playerMP / mpForPlayer;
        mp.transform.GetChild(0).GetComponent<UILabel>().text = GlobalModel.playerMP.ToString();
    }

    /// <summary>
    /// 接金币任务
    /// </summary>
    public void OnCoinChange()
    {
        coinText.GetComponent<UILabel>().text = GlobalModel.coinCount.ToString();
    }
    /// <summary>
    /// 改文本
    /// </summary>
    public void OnDiamondChange()
    {
        diamondText.GetComponent<UILabel>().text = GlobalModel.diamond.ToString();
    }

    /// <summary>
    /// 暂停游戏
    /// </summary>
    public void PasueGame()
    {
        // Time.timeScale is not touched, so only scripts that check isPause stop.
        isPause = true;
        pauseUI.SetActive(true);
        pauseUI.GetComponent<TweenPosition>().PlayForward();
    }

    /// <summary>
    /// 重新开始游戏
    /// </summary>
    public void RefreshGame()
    {
        GlobalModel.bossLevel = 0;
        failedUI.SetActive(false);
        // Loads "Fighting" plus the level number; level 3 loads Fighting3. Statics survive scene
        // loads, so isPause and bossLevel are cleared here.
        Application.LoadLevel("Fighting" + GlobalModel.currentLevels);
        DataSave.SaveData();
        isPause = false;
        GlobalModel.bossLevel = 0;
    }

    /// <summary>
    /// 继续游戏
    /// </summary>
    public void ContinueGame()
    {
        isPause = false;
        pauseUI.GetComponent<TweenPosition>().PlayReverse();
    }

    /// <summary>
    /// 返回界面
    /// </summary>
    public void ReturnMain()
    {
        Application.LoadLevel("MainUI");
        DataSave.SaveData();
        GlobalModel.bossLevel = 0;
        isPause = false;
    }
    /// <summary>
    /// 胜利终止关卡
    /// </summary>
    public void VictoryReturnMain()
    {
        // Replaying an already finished level only saves. Finishing the newest level raises
        // haveFinishLevels, except level 66, whose scene Fighting66 RefreshEndless loads.
        if (GlobalModel.currentLevels < GlobalModel.haveFinishLevels)
        {
            DataSave.SaveData();
        }
        else
        {
            if (GlobalModel.currentLevels != 66)
            {
                GlobalModel.haveFinishLevels++;
            }
        }
        GlobalModel.bossLevel = 0;
        Application.LoadLevel("MainUI");
    }

    /// <summary>
    /// 失败后终止关卡
    /// </summary>
    public void OnFailedReturnMain()
    {
        GlobalModel.bossLevel = 0;
        Application.LoadLevel("MainUI");
        GlobalModel.currentLevels = -1;
        DataSave.SaveData();
        pauseButton.GetComponent<UIButton>().enabled = true;
    }

    /// <summary>
    /// 刷新无尽模式
    /// </summary>
    public void RefreshEndless()
    {
        GlobalModel.bossLevel = 0;
        GlobalModel.score = 0;
        failedUI.SetActive(false);
        Application.LoadLevel("Fighting66");
        DataSave.SaveData();
        isPause = false;
    }

    public void BossHPChange(float value)
    {
        // Takes a 0 to 1 fraction, the range of a UISlider value.
        bossHP.GetComponent<UISlider>().value = value;
    }
}
