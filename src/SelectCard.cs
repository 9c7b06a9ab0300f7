/*
 * Builds a fanned card carousel from every texture under Resources/Pictures. A tapped card rotates
 * to the centre, and its texture name is stored in GlobalModel.playerClothses. Each card's
 * GameObject name holds a signed slot number. Magnitude centerCardIndex is the centre, smaller
 * magnitudes sit further out, and the sign picks the side. SetPositionAndDepth turns a slot into a
 * tween target, NGUI depth and toggle state. The shift methods move every card one slot, and
 * OnToggleValueChange repeats the shift until the tapped card reaches the centre.
 */
using UnityEngine;
using System.Collections.Generic;

public class SelectCard : MonoBehaviour
{
    public GameObject cardManager;//牌控制器
    /// <summary>
    /// 选中卡牌名字
    /// </summary>
    [HideInInspector]
    public static string nameCard;
    public int centerCardIndex;//选中卡牌的ID
    private Texture[] cardTexture;//卡牌图片
    public static SelectCard _instance;
    private int index;//点击卡牌的序列
    private int moveX = 140;//x轴移动坐标
    private int moveY = 45;//y轴移动坐标
    /// <summary>
    /// Depth stride per slot: widget j of slot s gets depth s*3 + j. Higher slots draw above outer
    /// ones, and the centre draws highest, provided a card has at most three widgets.
    /// </summary>
    private int componetCount = 3;//每个卡牌的组件数目，widgets + 1

    //存卡牌
    private List<CardInfo> cardInfoList = new List<CardInfo>();

    // Use this for initialization
    void Start()
    {
        //单例
        _instance = this;
        //得到接卡图片
        cardTexture = Resources.LoadAll<Texture>("Pictures");
        //为第一张牌的ID最大值
        int maxCardIndex = cardTexture.Length / 2 + 1;
        centerCardIndex = maxCardIndex;
        //保证第一张牌为默认牌
        if (cardTexture[0].name != GlobalModel.playerClothses)
        {
            for (int i = 0; i < cardTexture.Length; i++)
            {
                if (cardTexture[i].name == GlobalModel.playerClothses)
                {
                    Texture texture = cardTexture[i];
                    cardTexture[i] = cardTexture[0];
                    cardTexture[0] = texture;
                    break;
                }
            }
        }
        for (int i = 0; i < cardTexture.Length; i++)
        {
            GameObject go = Instantiate<GameObject>(Resources.Load<GameObject>("Card"));
            go.transform.parent = cardManager.transform;
            go.transform.localScale = Vector3.one;
            //为卡牌单击事件
            EventDelegate.Add(go.GetComponent<UIToggle>().onChange, OnToggleValueChange);
            //存卡牌组件
            CardInfo cardInfo = go.GetComponent<CardInfo>();
            cardInfo.cardTexture.mainTexture = cardTexture[i];
            // Names alternate sides as i grows; with 5 textures they come out 3, 2, -2, 1, -1. Odd
            // i lowers the magnitude, and even i mirrors it on the negative side.
            go.name = maxCardIndex.ToString();
            if (i > 0)
            {
                if (i % 2 == 1)
                {
                    maxCardIndex--;
                    go.name = maxCardIndex.ToString();
                }
                else
                {
                    go.name = "-" + maxCardIndex.ToString();
                }
            }
            // Direction 0 places the card from its current name without renaming it.
            SetPositionAndDepth(cardInfo, 0, 0);
            cardInfoList.Add(cardInfo);
        }
    }

    void Update()
    {

    }

    private void SetPositionAndDepth(CardInfo cardInfo, int direction, int nextIndex)
    {
        int cardIndex = 0;
        if (direction == 0)
        {
            cardIndex = int.Parse(cardInfo.name);
        }
        else
        {
            // A card pushed past the centre wraps to magnitude centerCardIndex - 1 on the other
            // side. With centre 3 and direction 1, slot 3 becomes -2.
            if (nextIndex * direction > centerCardIndex)
            {
                cardIndex = -direction * (centerCardIndex - 1);
            }
            else if (nextIndex == 0)
            {
                cardIndex = (cardInfoList.Count % 2 == 1) ? direction : direction * 2;
            }
            else
            {
                cardIndex = nextIndex;
            }
            cardInfo.name = cardIndex.ToString();
        }
        //移动卡牌
        TweenPosition tweenPosition = cardInfo.GetComponent<TweenPosition>();
        // Positive slots go right and negative slots left, each step from the centre 140 out and
        // 45 up. With centre 3, slot 2 goes to (140, 45) and slot -1 to (-280, 90).
        int tox = (cardIndex > 0) ? (centerCardIndex - cardIndex) * moveX : -(centerCardIndex + cardIndex) * moveX;
        cardIndex = Mathf.Abs(cardIndex);
        tweenPosition.to = new Vector3(tox, (centerCardIndex - cardIndex) * moveY, 0);
        //设置卡牌组件的层级
        for (int j = 0; j < cardInfo.widgets.Length; j++)
        {
            cardInfo.widgets[j].depth = cardIndex * componetCount + j;
        }
        //选择卡牌组件
        cardInfo.GetComponent<UIToggle>().value = (cardIndex == centerCardIndex) ? true : false;
        //调用卡牌移动动画
        tweenPosition.PlayForward();
    }
    /// <summary>
    /// 接卡牌方法
    /// </summary>
    private void OnClickLeftButton()
    {
        foreach (CardInfo item in cardInfoList)
        {
            int cardIndex = int.Parse(item.name);
            // Names are rewritten in place, so each later shift starts from the updated slots.
            SetPositionAndDepth(item, 1, ++cardIndex);
        }
    }
    /// <summary>
    /// 向右接卡牌
    /// </summary>
    private void OnClickRightButton()
    {
        foreach (CardInfo item in cardInfoList)
        {
            int cardIndex = int.Parse(item.name);
            SetPositionAndDepth(item, -1, --cardIndex);
        }
    }

    /// <summary>
    /// 单机卡牌触发事件
    /// </summary>
    private void OnToggleValueChange()
    {
        //判断被选中的卡牌的ID
        if (UIToggle.current.value)
        {
            // The toggle's name is the card's current slot. k is how many shifts bring it to the
            // centre; with centre 3, slot 1 needs 2 left shifts.
            index = int.Parse(UIToggle.current.name);
            GlobalModel.playerClothses = UIToggle.current.transform.Find("Texture").GetComponent<UITexture>().mainTexture.name;
            int k = centerCardIndex - Mathf.Abs(index);
            for (int i = 0; i < k; i++)
            {
                if (index > 0)
                {
                    OnClickLeftButton();
                }
                else
                {
                    OnClickRightButton();
                }
            }
        }
    }
}
