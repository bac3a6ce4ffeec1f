/*
 * Keeps the player's saved progress, currency, settings and key-box state as one object that Model
 * serializes to PlayerPrefs as JSON. Every property setter except UserId ends by calling
 * CheckReadySave. While ApplicationCmd.ifDisPatchSaveData is true, that call resolves the Model
 * through StrangeIocUtils and has it write the whole object again. The Locale and volume getters
 * repair their stored value on each read without saving, so serializing through the getters stores
 * the repaired form. Field initializers read GameDefManager.INSTANCE.GameOptions, so those options
 * must be loaded before any instance is created.
 */
using strange.extensions.context.api;
using System;
using System.Collections.Generic;
using UnityEngine;

public class BaseInfo
{
    public int Coin
    {
        get { return coin; }
        set
        {
            if (value > System.Int32.MaxValue)
            {
                value = System.Int32.MaxValue;
            }

            coin = value;

            CheckReadySave();
        }
    }

    public int Gem
    {
        get { return gem; }
        set
        {
            if (value > System.Int32.MaxValue)
            {
                value = System.Int32.MaxValue;
            }

            gem = value;
            CheckReadySave();
        }
    }

    public String UserId
    {
        get { return userId; }
        // Unlike every other setter this one does not call CheckReadySave, so a new id reaches
        // storage only when some other property's change triggers a save.
        set { userId = value; }
    }

    //锐云分流
    public int IsReYunRange
    {
        get { return isReYunRange; }
        set
        {
            this.isReYunRange = value;
            CheckReadySave();
        }
    }

    public int ChoiceBallSkin
    {
        get { return choiceBallSkin; }
        set { choiceBallSkin = value; CheckReadySave(); }
    }

    public int ChoiceBgSkin
    {
        get { return choiceBgSkin; }
        set { choiceBgSkin = value; CheckReadySave(); }
    }

    public int HighestScore
    {
        get { return highestScore; }
        set { highestScore = value; CheckReadySave(); }
    }

    public int Level
    {
        get { return level; }
        set { level = value; CheckReadySave(); }
    }

    public bool IsVibrate
    {
        get { return isVibrate; }
        set { isVibrate = value; CheckReadySave(); }
    }

    public int Score
    {
        get { return score; }
        set { score = value; CheckReadySave(); }
    }

    public double CurExp
    {
        get { return curExp; }
        set { curExp = value; CheckReadySave(); }
    }

    public int TargetPow
    {
        get { return targetPow; }
        set { targetPow = value; CheckReadySave(); }
    }

    public String CurBallsInfo
    {
        get { return curBallsInfo; }
        set { curBallsInfo = value; CheckReadySave(); }
    }

    public int Mission
    {
        get { return mission; }
        set { mission = value; CheckReadySave(); }
    }

    public int TurnGiftBoxYetTimes
    {
        get { return turnGiftBoxYetTimes; }
        set { turnGiftBoxYetTimes = value; CheckReadySave(); }
    }

    public int TurnYetTimes
    {
        get { return turnYetTimes; }
        set { turnYetTimes = value; CheckReadySave(); }
    }

    /**
     * 上次免费转盘时间
     * */
    public int TurnLastFreeTurnTime
    {
        get { return turnLastFreeTurnTime; }
        set { turnLastFreeTurnTime = value; CheckReadySave(); }
    }


    // 猛爆球数量
    public int PropBall_Bomb
    {
        get { return propBallBomb; }
        set { propBallBomb = value; CheckReadySave(); }
    }

    // 引信球数量
    public int PropBall_Fuse
    {
        get { return propBallFuse; }
        set { propBallFuse = value; CheckReadySave(); }
    }

    // 上次登录时间
    public int LastLoginDate
    {
        get { return lastLoginDate; }
        set { this.lastLoginDate = value; CheckReadySave(); }
    }

    public bool IsDroping
    {
        get { return isDroping; }
        set { isDroping = value; CheckReadySave(); }
    }

    //玩家钥匙箱子 等级计数器
    public int KeyBoxLevelNumCount
    {
        get { return keyBoxLevelNumCount; }
        set { keyBoxLevelNumCount = value; CheckReadySave(); }
    }

    //玩家钥匙箱子 钥匙数量
    public int KeyBoxKeyNum
    {
        get { return keyBoxKeyNum; }
        set { keyBoxKeyNum = value; CheckReadySave(); }
    }

    /**
    * 箱子列表
    * */
    public List<KeyBoxItem> KeyBoxList
    {
        // The getter hands out the stored list itself. Changes made through it, such as
        // Model.SetKeyBoxList's element writes, pass no setter and reach storage only with the
        // next save that another setter triggers.
        get { return keyBoxList; }
        set { keyBoxList = value; CheckReadySave(); }
    }

    public String Locale
    {
        // An out-of-range value is replaced in the field itself, so later reads see the repaired
        // value even though no save is requested here.
        get { locale = SanitizeLocale(locale); return locale; }
        set { locale = value; CheckReadySave(); }
    }

    public double SoundMusicVolume
    {
        get { soundMusicVolume = SanitizeVolume(soundMusicVolume); return soundMusicVolume; }
        set { soundMusicVolume = value; CheckReadySave(); }
    }

    public double SoundEffectVolume
    {
        get { soundEffectVolume = SanitizeVolume(soundEffectVolume); return soundEffectVolume; }
        set { soundEffectVolume = value; CheckReadySave(); }
    }

    /// <summary>
    /// Only ENGLISH and SIMPLIFIED_CHINESE pass through; any other value, including an unset
    /// locale, falls back to SIMPLIFIED_CHINESE.
    /// </summary>
    private string SanitizeLocale(string locale)
    {
        if (!global::Locale.ENGLISH.Equals(locale) && !global::Locale.SIMPLIFIED_CHINESE.Equals(locale))
        {
            return global::Locale.SIMPLIFIED_CHINESE;
        }
        else
        {
            return locale;
        }
    }

    private double SanitizeVolume(double volume)
    {
        // NaN is mapped to 0 first, and Clamp01 then limits the result to 0..1, so 1.7 reads as 1
        // and -0.2 as 0; the pass through float can shift a value slightly.
        if (Double.IsNaN(volume))
        {
            volume = 0;
        }
        volume = Mathf.Clamp01((float)volume);
        return volume;
    }

    private string userId;
    private int highestScore;
    private int score;//玩家当前分数
    private int turnGiftBoxYetTimes;
    private int turnYetTimes;
    private int turnLastFreeTurnTime;
    private int lastLoginDate;
    private bool isDroping;
    private int keyBoxLevelNumCount;
    private int keyBoxKeyNum;
    private string locale;

    /// <summary>
    /// Initializers last only when no later assignment replaces them. BaseInfoInit sets every
    /// property, and JSON loaded by Model replaces only the keys it contains, so an older save that
    /// lacks a key keeps the value given here.
    /// </summary>
    private int coin = GameDefManager.INSTANCE.GameOptions.FirstCoin;//用户携带的金币数量
    private int gem = GameDefManager.INSTANCE.GameOptions.FirstGem;//用户携带的宝石数量
    private int level = 1;//玩家等级，初始化1
    private bool isVibrate = true;//震动，初始化震动

    /// <summary>
    /// BaseInfoInit sets CurExp to 0 and TargetPow to 1, so these initial values of 100 and 4 apply
    /// only to objects read from JSON that lacks those keys.
    /// </summary>
    private double curExp = 100;//目前的变身进度
    private int targetPow = 4;//目标力度道具
    private int mission = 1;//玩了N局

    private string curBallsInfo = "";
    private int choiceBallSkin = GameDefManager.INSTANCE.GameOptions.DefaultBallSkin;//默认已选择皮肤
    private int choiceBgSkin = GameDefManager.INSTANCE.GameOptions.DefaultBgSkin;//默认已选择皮肤
    private int propBallBomb = GameDefManager.INSTANCE.GameOptions.BombNum;
    private int propBallFuse = GameDefManager.INSTANCE.GameOptions.FuseBallNum;


    //玩家钥匙箱子模拟列表
    private List<KeyBoxItem> keyBoxList = new List<KeyBoxItem>();

    private double soundMusicVolume = 0.5;
    private double soundEffectVolume = 0.5;

    /// <summary>
    /// Starts at -1; BaseInfoInit replaces it with a random value from 0 to 99.
    /// </summary>
    private int isReYunRange = -1;

    public override string ToString()
    {
        // Builds the text by reflection over the object; Model uses it in its load and save log
        // lines.
        return ObjectUtils.ToStringReflection(this);
    }


    public void CheckReadySave()
    {
        // While this flag is false, setters change only memory, and nothing is written until a
        // later save request runs with the flag on.
        if (ApplicationCmd.ifDisPatchSaveData)
        {
            StrangeIocUtils.GetInstance<Model>().SaveBaseInfo();
        }
    }
}
