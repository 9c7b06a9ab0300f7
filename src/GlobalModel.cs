/*
 * Keeps game-wide state in static fields: player stats, currency, skill damage and levels, pause,
 * death and timer flags, audio switches, level progress and score. Any script reads and writes the
 * same values without an instance, and nothing here resets them.
 */
using UnityEngine;
using System;

public class GlobalModel
{
    /// <summary>
    /// Fields without initializers, such as playerHP, coinCount and highGrade, start at 0.
    /// </summary>
    public static int playerHP;
    public static int playerMP;
    public static bool    isPauseGame = false;
    public static bool    isContinueGame = false ;
    public static int coinCount;
    public static int diamond;
    public static bool isPlayerDeath = false;
    public static bool isBeginTime = false;
    public static int       s1Damage = 0;
    public static int s2Damage = 0;
    public static int s3Damage = 0;
    public static int s1Level = 0, s2Level = 0, s3Level = 0;
    public static int       playerLevel;
    /// <summary>
    /// Holds DateTime.MinValue until something assigns it.
    /// </summary>
    public static DateTime beginTime;
    public static int bossLevel;
    public static bool isPlayMusic = true;
    public static bool isPlayeVoice = true;
    public static int playerAttack = 10;			//玩家攻击力
    public static String playerClothses = "Player1";		//玩家角色
    public static int playerStrength = 15;		//玩家生命上限
    public static int needPlayerLevelMoney = 100;	//玩家升级所需金币
    public static int needPlayerLevelDiamond = 3;	//玩家升级所需钻石
    public static int currentLevels = -1; 	//当前所打关卡
    public static int haveFinishLevels = 0;		//已经完成关卡
    public static float	speed = 0.33f;						//跑动速度

    public static int score = 0;
    public static int highGrade;
}
