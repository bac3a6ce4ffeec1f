/*
 * Owns the player's data for the session. The constructor loads base info and purchased-skin data
 * from PlayerPrefs as LitJson text, falling back to fresh defaults, and the rest of the class
 * wraps baseInfo in Set, Add and Get methods. Base info is written back by SaveBaseInfo, which
 * BaseInfo's setters request, while skin data is written by SaveSkinData. Coin, level and mission
 * changes also dispatch events through the injected ContextDispatcher, which is assigned only
 * after construction, so those methods must not run from InitData. The cached skin image names
 * follow the chosen skin IDs and are refreshed when those IDs are set through this class.
 */
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using LitJson;
using UnityEngine;
using System.Collections.Generic;
using System;

public class Model
{
    /// <summary>
    /// Set at the end of base-info loading. Any SaveBaseInfo call on this Model before then writes
    /// nothing, so a partly built baseInfo is not stored.
    /// </summary>
    private bool _isLoaded;

    public string curBallSkinName; // 目前正在使用的球🏀名
    public string curBgSkinName;//目前正在使用的背景🖼环境名

    public int redGift_RemoveBall_OnBatterNum;//0=未开始状态，1=未达到给红包条件，2=红包状态，3=已领取
    public int redGiftState;//红包状态
    public string redGiftUI_OpenState;//红包界面打开状态

    public string redGiftToke_StayTime = "";//记录红包持续时间
    public string redGiftToke_RemoveBall = "";//记录红包移除球时间

    public bool isCanFirstGetMyEatInfo = true;//是否可以游戏第一次请求是谁进了我的口袋

    public bool isShowMenuTipsUI = true;//是否弹出今日任务已完成，可领取main

    public ScBall_openBall TriangleInfo;//高版砖块星星N连对象
    public ScBallGetMyEat myEat;//是谁进了我的口袋大脑对象
    public bool isGameOverToOverUI;//防止游戏结束状态后，处于结束面板打开状态，再到overUI面板

    public double curLevelMaxExp = 100;
    public float victoryFallDistance = 2233.3335f;

    public Dictionary<int, View> UI_View_Dic = new Dictionary<int, View>();

    private IEventDispatcher contextDispatcher;
    /// <summary>
    /// Filled by StrangeIoC injection after the constructor has run. It is therefore null during
    /// InitData, and every method that dispatches needs injection to have happened first.
    /// </summary>
    [Inject(ContextKeys.CONTEXT_DISPATCHER)]
    public IEventDispatcher ContextDispatcher
    {
        get
        {
            return contextDispatcher;
        }
        set
        {
            contextDispatcher = value;
        }
    }

    public BaseInfo baseInfo;//游戏基本情报

    public SaveBaseInfoData Save_BaseInfo_Data;

    public SkinData skinData;//购买了的皮肤情报

    /**
     * 初始化数据
     * */
    public Model()
    {
        // Loading runs in the constructor, before StrangeIoC injects anything.
        InitData();
    }

    /**
     * 游戏基本情报
     * */
    public BaseInfo GetBaseInfo()
    {
        return baseInfo;
    }

    /**
     * 初始化玩家游戏基础情报
     * */
    public void BaseInfoInit()
    {
        // new BaseInfo runs its field initializers first, and each assignment below then overrides
        // one of them, each setter also calling CheckReadySave.
        baseInfo = new BaseInfo();
        baseInfo.ChoiceBallSkin = GameDefManager.INSTANCE.GameOptions.DefaultBallSkin;
        baseInfo.ChoiceBgSkin = GameDefManager.INSTANCE.GameOptions.DefaultBgSkin;
        baseInfo.Coin = GameDefManager.INSTANCE.GameOptions.FirstCoin;//初始化金币数量
        baseInfo.Gem = GameDefManager.INSTANCE.GameOptions.FirstGem;//初始化宝石数量
        baseInfo.HighestScore = 0;//初始化最高分数
        baseInfo.Level = 1;//初始化用户等级
        baseInfo.IsVibrate = true;//初始化震动
        baseInfo.Score = 0;//初始化分数
        baseInfo.CurExp = 0;//初始化变身进度
        baseInfo.TargetPow = 1;//初始化目标道具
        baseInfo.CurBallsInfo = "";//初始化目前球列表
        baseInfo.Mission = 1;//初始化玩了N对局
        baseInfo.TurnGiftBoxYetTimes = 0;//已抽取转盘礼盒次数
        baseInfo.TurnYetTimes = 0;//已抽取几次转盘
        baseInfo.TurnLastFreeTurnTime = 0;//初始化上次免费转盘时间
        baseInfo.PropBall_Bomb = GameDefManager.INSTANCE.GameOptions.BombNum;//初始化猛爆球
        baseInfo.PropBall_Fuse = GameDefManager.INSTANCE.GameOptions.FuseBallNum;//初始化引信球
        baseInfo.LastLoginDate = 0;//初始化登录时间
        baseInfo.IsDroping = false;//初始化是否掉落
        baseInfo.KeyBoxLevelNumCount = 0;//初始化 钥匙箱子 等级计数
        baseInfo.KeyBoxKeyNum = 0; //初始化 钥匙箱子 钥匙数量
        baseInfo.KeyBoxList = new List<KeyBoxItem>(); //初始化 钥匙箱子 箱子列表
        // The int overload of Random.Range excludes its upper bound, so the stored value is 0 to
        // 99.
        baseInfo.IsReYunRange = UnityEngine.Random.Range(0, 100); //初始化 锐云分流
    }

    /**
     * 游戏数据初始化
     * */
    public void InitData()
    {
        // 初始化玩家数据
        String baseInfoStr = PlayerPrefs.GetString("BASE_INFO", "null");

        // The default "null" stands for a missing key, so a first run, or a stored value that is
        // literally "null", starts from BaseInfoInit.
        if (baseInfoStr.Equals("null"))
        {
            BaseInfoInit();
        }
        else
        {
            // 覆盖为存畅的金币信息
            try
            {
                // LitJson builds a BaseInfo through its parameterless constructor and sets only
                // the keys present in the text, so keys absent from an older save keep BaseInfo's
                // field initializers.
                baseInfo = JsonMapper.ToObject<BaseInfo>(baseInfoStr);
            }
            catch (Exception e)
            {
                // If parsing fails, the player starts from the initial base info, as on a first run.
                Console.WriteLine(e);
                BaseInfoInit();
            }
        }
        Debug.Log(string.Format("[Model] Load BASE_INFO \nRaw:{0}\n Decoded:{1}", baseInfoStr, baseInfo));
        // Marked loaded only once either path has set baseInfo, which enables SaveBaseInfo for the
        // rest of the session.
        _isLoaded = true;
        // 购买皮肤
        String skinDataStr = PlayerPrefs.GetString("BUY_SKIN_DATA", "null");

        if (skinDataStr.Equals("null"))
        {
            // With no saved skin data, entries are built from the shop definitions and written at
            // once, so the next launch takes the branch below.
            InitSkinDataAllData();
            SaveSkinData();
        }
        else
        {
            skinData = JsonMapper.ToObject<SkinData>(skinDataStr);
            // Saved entries keep their unlock state; only definitions added since the save are
            // appended before the data is written back.
            CheckChangeSkinConfigData();
            SaveSkinData();
        }

        // Needs both baseInfo and skinData loaded; an ID with no matching entry yields an empty
        // name.
        curBallSkinName = skinData.GetCurBallName(GetChoiceBallSkin());
        curBgSkinName = skinData.GetCurBgname(GetChoiceBgSkin());

        // When the number from Util.SpecificDateNum exceeds the stored one, the free turn count
        // goes back to 0 and the new number is stored; after BaseInfoInit the stored value is 0.
        if (Util.SpecificDateNum() > GetLastLoginDate())
        {
            //现将抽奖次数重置
            SetTurnYetTimes(0);
            //将上次登录时间更新至设备时间的数字标识
            SetLastLoginDate(Util.SpecificDateNum());
        }

        Debug.Log(string.Format("[Model] Load BUY_SKIN_DATA \nRaw:{0}\n Decoded:{1}", skinDataStr, skinData));
    }

    /**
     * 存储玩家游戏基本信息
     * */
    public void SaveBaseInfo()
    {
        if (_isLoaded)
        {
            Debug.Log("SaveBaseInfo >>>");
            // ToJson reads BaseInfo's getters, so Locale and the volumes are written in their
            // repaired form.
            String value = JsonMapper.ToJson(baseInfo);
            PlayerPrefs.SetString("BASE_INFO", value);
            Debug.Log(String.Format("[Model] BASE_INFO Saved \n{0} \n{1}", baseInfo, value));
        }
    }

    /**
     * 创建皮肤数据
     * */
    private void InitSkinDataAllData()
    {
        // Type 1 definitions become ball entries and type 2 definitions background entries, in the
        // order GetShopItemDefs returns them; other types are skipped.
        skinData = new SkinData();

        foreach (ShopItemDef shopItemDef in GameDefManager.INSTANCE.GetShopItemDefs())
        {
            if (shopItemDef.Type == 1)
            {
                skinData.InitBallData(shopItemDef);
            }
            else if (shopItemDef.Type == 2)
            {
                skinData.InitBgData(shopItemDef);
            }

        }
    }

    /**
     * 存储玩家皮肤信息
     * */
    public void SaveSkinData()
    {
        Debug.Log("皮肤保存成功");
        // Unlike SaveBaseInfo, this has no load guard and writes whenever it is called.
        String value = JsonMapper.ToJson(skinData);
        PlayerPrefs.SetString("BUY_SKIN_DATA", value);
    }

    /**
     * 检查皮肤配置变更
     * */
    private void CheckChangeSkinConfigData()
    {
        // Both lists hold every shop item of their type, in the order InitSkinDataAllData saved
        // them, so the definitions past the saved count are the ones to append.
        List<ShopItemDef> ballSkinDefList = new List<ShopItemDef>();
        List<ShopItemDef> bgSkinDefList = new List<ShopItemDef>();
        foreach (ShopItemDef shopItemDef in GameDefManager.INSTANCE.GetShopItemDefs())
        {
            if (shopItemDef.Type == 1)
            {
                ballSkinDefList.Add(shopItemDef);
            }
            else if (shopItemDef.Type == 2)
            {
                bgSkinDefList.Add(shopItemDef);
            }
        }

        // For example, with 5 saved ball entries and 7 ball definitions, definitions 5 and 6 are
        // appended. Saved entries are never updated or removed, and having fewer definitions than
        // entries changes nothing.
        if (ballSkinDefList.Count > skinData.buyBallSkinArr.Count)
        {
            for (int i = skinData.buyBallSkinArr.Count; i < ballSkinDefList.Count; i++)
            {
                //需要补充 球球皮肤
                skinData.InitBallData(ballSkinDefList[i]);
            }
        }

        if (bgSkinDefList.Count > skinData.buyBgSkinArr.Count)
        {
            //需要补充 背景环境皮肤
            for (int i = skinData.buyBgSkinArr.Count; i < bgSkinDefList.Count; i++)
            {
                skinData.InitBgData(bgSkinDefList[i]);
            }
        }
    }

    public String UserId
    {
        // Reads and writes go straight to baseInfo, whose UserId setter requests no save.
        get { return baseInfo.UserId; }
        set { baseInfo.UserId = value; }
    }

    public void SetCoin(int coin, string flag = "")
    {
        baseInfo.Coin = coin;
        // Listeners receive the new total, read back after the setter has run.
        ContextDispatcher.Dispatch("TopUI_UpdateCoinNum", baseInfo.Coin);
    }

    public void AddCoin(int dif, string flag = "")
    {
        baseInfo.Coin += dif;
        ContextDispatcher.Dispatch("TopUI_UpdateCoinNum", baseInfo.Coin);
    }

    public int GetCoin(string flag = "")
    {
        return baseInfo.Coin;
    }

    public void SetGem(int gem, string flag = "")
    {
        // Gem changes dispatch no event, unlike coin changes.
        baseInfo.Gem = gem;
    }

    public void AddGem(int dif, string flag = "")
    {
        baseInfo.Gem += dif;
    }

    public int GetGem(string flag = "")
    {
        return baseInfo.Gem;
    }

    public void SetHighestScore(int score, string flag = "")
    {
        baseInfo.HighestScore = score;
    }

    public void AddHighestScore(int score, string flag = "")
    {
        baseInfo.HighestScore += score;
    }

    public int GetHighestScore(string flag = "")
    {
        return baseInfo.HighestScore;
    }

    public void SetLevel(int lv, string flag = "")
    {
        // Listeners of the level event receive a reference to the live baseInfo object, not just
        // the level.
        baseInfo.Level = lv;

        //刷新玩家等级
        PlayerLevelChangeInfo();
    }

    public void AddLevel(int dif, string flag = "")
    {
        baseInfo.Level += dif;

        //刷新玩家等级
        PlayerLevelChangeInfo();
    }

    public void AddLevel()
    {
        // Raises the level by one and dispatches the level event through the overload above.
        AddLevel(1);
    }

    public int GetLevel(string flag = "")
    {
        return baseInfo.Level;
    }

    /// <summary>
    /// 刷新玩家等级 发出等级变化信号
    /// </summary>
    private void PlayerLevelChangeInfo()
    {
        ContextDispatcher.Dispatch("Player_PlayerLevelChanged", baseInfo);
    }

    public void SetIsVibrate(bool vibrate, string flag = "")
    {
        baseInfo.IsVibrate = vibrate;
    }

    public bool GetIsVibrate(string flag = "")
    {
        return baseInfo.IsVibrate;
    }

    public void SetScore(int score, string flag = "")
    {
        baseInfo.Score = score;
    }

    public void AddScore(int dif, string flag = "")
    {
        baseInfo.Score += dif;
    }

    public int GetScore(string flag = "")
    {
        return baseInfo.Score;
    }


    public void SetCurExp(double curexp, string flag = "")
    {
        baseInfo.CurExp = curexp;
    }

    public void AddCurExp(double curexp, string flag = "")
    {
        baseInfo.CurExp += curexp;
    }

    public double GetCurExp(string flag = "")
    {
        return baseInfo.CurExp;
    }

    public void SetTargetPow(int targetpow, string flag = "")
    {
        baseInfo.TargetPow = targetpow;
    }

    public void AddTargetPow(int targetpow, string flag = "")
    {
        baseInfo.TargetPow += targetpow;
    }

    public int GetTargetPow(string flag = "")
    {
        return baseInfo.TargetPow;
    }

    public void SetMission(int mission, string flag = "")
    {
        // Setting the mission directly dispatches no event; only AddMission does.
        baseInfo.Mission = mission;
    }

    /// <summary>
    /// Mission changes dispatch "Player_MissionLevelChanged" carrying the whole baseInfo object,
    /// as level changes do.
    /// </summary>
    public void AddMission(int mission, string flag = "")
    {
        baseInfo.Mission += mission;

        //刷新玩家关卡
        PlayerMissionChangeInfo();
    }

    public void AddMission()
    {
        AddMission(1);
    }

    /// <summary>
    /// 刷新玩家关卡 发出关卡变化信号
    /// </summary>
    private void PlayerMissionChangeInfo()
    {
        ContextDispatcher.Dispatch("Player_MissionLevelChanged", baseInfo);
    }

    public int GetMission(string flag = "")
    {
        return baseInfo.Mission;
    }

    public void SetCurBallsInfo(String curBallsInfo, string flag = "")
    {
        baseInfo.CurBallsInfo = curBallsInfo;
    }

    public String GetCurBallsInfo(string flag = "")
    {
        return baseInfo.CurBallsInfo;
    }

    public void SetChoiceBallSkin(int choiceSkin, string flag = "")
    {
        baseInfo.ChoiceBallSkin = choiceSkin;
        // The cached image name is refreshed right after the ID changes, so curBallSkinName
        // matches any choice made through this method.
        curBallSkinName = skinData.GetCurBallName(GetChoiceBallSkin());
    }

    public int GetChoiceBallSkin(string flag = "")
    {
        return baseInfo.ChoiceBallSkin;
    }

    public void SetChoiceBgSkin(int choiceSkin, string flag = "")
    {
        baseInfo.ChoiceBgSkin = choiceSkin;
        // Same refresh for the background; an ID missing from skinData leaves the cached name
        // empty.
        curBgSkinName = skinData.GetCurBgname(GetChoiceBgSkin());
    }

    public int GetChoiceBgSkin(string flag = "")
    {
        return baseInfo.ChoiceBgSkin;
    }

    public void SetLocale(String locale, string flag = "")
    {
        baseInfo.Locale = locale;
    }

    public String GetLocale(string flag = "")
    {
        // Returns the repaired locale, so a stored unknown value reads as SIMPLIFIED_CHINESE.
        return baseInfo.Locale;
    }

    public void SetSoundMusicVolume(double soundMusicVolume, string flag = "")
    {
        baseInfo.SoundMusicVolume = soundMusicVolume;
    }

    public double GetSoundMusicVolume(string flag = "")
    {
        return baseInfo.SoundMusicVolume;
    }

    public void SetSoundEffectVolume(double soundEffectVolume, string flag = "")
    {
        baseInfo.SoundEffectVolume = soundEffectVolume;
    }

    public double GetSoundEffectVolume(string flag = "")
    {
        return baseInfo.SoundEffectVolume;
    }

    //礼盒抽取次数配置
    public void SetTurnGiftBoxYetTimes(int turnGiftBoxYetTimes, string flag = "")
    {
        // Only the upper bound is enforced: with a maximum of 5, a request of 7 stores 5, while a
        // negative value is stored as given.
        if (turnGiftBoxYetTimes > GameDefManager.INSTANCE.GameOptions.Turn_GiftBoxMaxTimes)
        {
            turnGiftBoxYetTimes = GameDefManager.INSTANCE.GameOptions.Turn_GiftBoxMaxTimes;
        }
        baseInfo.TurnGiftBoxYetTimes = turnGiftBoxYetTimes;
    }

    public void AddTurnGiftBoxYetTimes(int turnGiftBoxYetTimes, string flag = "")
    {
        // A count that the amount would bring to the cap or past it is pinned at the cap.
        if (baseInfo.TurnGiftBoxYetTimes + turnGiftBoxYetTimes >= (GameDefManager.INSTANCE.GameOptions.Turn_GiftBoxMaxTimes))
        {
            baseInfo.TurnGiftBoxYetTimes = GameDefManager.INSTANCE.GameOptions.Turn_GiftBoxMaxTimes;
            return;
        }
        // For example, with a maximum of 5, a count of 2 plus 2 reaches this line and becomes 4,
        // whereas 3 plus 2 would have been pinned to 5 above.
        baseInfo.TurnGiftBoxYetTimes += turnGiftBoxYetTimes;
    }

    public int GetTurnGiftBoxYetTimes(string flag = "")
    {
        return baseInfo.TurnGiftBoxYetTimes;
    }

    //转盘免费次数配置
    public void SetTurnYetTimes(int turnYetTimes, string flag = "")
    {
        // InitData also resets this to 0 when a launch finds a newer date number.
        baseInfo.TurnYetTimes = turnYetTimes;
    }

    public void AddTurnYetTimes(int turnYetTimes, string flag = "")
    {
        baseInfo.TurnYetTimes += turnYetTimes;
    }

    public int GetTurnYetTimes(string flag = "")
    {
        return baseInfo.TurnYetTimes;
    }

    //上次免费转盘时间
    public void SetTurnLastFreeTurnTime(int turnLastFreeTurnTime, string flag = "")
    {
        baseInfo.TurnLastFreeTurnTime = turnLastFreeTurnTime;
    }

    public int GetTurnLastFreeTurnTime(string flag = "")
    {
        return baseInfo.TurnLastFreeTurnTime;
    }

    // 配置猛爆球的数量
    public void SetPropBall_Bomb(int propBallBomb, string flag = "")
    {
        baseInfo.PropBall_Bomb = propBallBomb;
    }

    public void AddPropBall_Bomb(int dif, string flag = "")
    {
        baseInfo.PropBall_Bomb += dif;
    }

    public int GetPropBall_Bomb(string flag = "")
    {
        return baseInfo.PropBall_Bomb;
    }

    // 配置引信球的数量
    public void SetPropBall_Fuse(int propBallFuse, string flag = "")
    {
        baseInfo.PropBall_Fuse = propBallFuse;
    }

    public void AddPropBall_Fuse(int dif, string flag = "")
    {
        baseInfo.PropBall_Fuse += dif;
    }

    public int GetPropBall_Fuse(string flag = "")
    {
        return baseInfo.PropBall_Fuse;
    }

    // 上次登录时间
    public void SetLastLoginDate(int date, string flag = "")
    {
        baseInfo.LastLoginDate = date;
    }

    public int GetLastLoginDate(string flag = "")
    {
        return baseInfo.LastLoginDate;

    }

    public void SetIsDroping(bool isDroping, string flag = "")
    {
        baseInfo.IsDroping = isDroping;
    }

    public bool GetIsDroping(string flag = "")
    {
        return baseInfo.IsDroping;
    }

    //玩家钥匙箱子 等级计数
    public void SetKeyBoxLevelNumCount(int keyBoxLevelNumCount, string flag = "")
    {
        baseInfo.KeyBoxLevelNumCount = keyBoxLevelNumCount;
    }

    public void AddKeyBoxLevelNumCount(int dif, string flag = "")
    {
        baseInfo.KeyBoxLevelNumCount += dif;
    }

    public int GetKeyBoxLevelNumCount(string flag = "")
    {
        return baseInfo.KeyBoxLevelNumCount;
    }

    //玩家钥匙箱子 钥匙数量
    public void SetKeyBoxKeyNum(int keyBoxKeyNum, string flag = "")
    {
        // Keys are capped at 3 here, so 5 stores 3; values below zero are not raised.
        if (keyBoxKeyNum > 3)
        {
            keyBoxKeyNum = 3;
        }
        baseInfo.KeyBoxKeyNum = keyBoxKeyNum;
    }

    public void AddKeyBoxKeyNum(int dif, string flag = "")
    {
        // Adding stops at the cap of 3 that the setter keeps, and subtracting stops at zero.
        if (dif > 0 && baseInfo.KeyBoxKeyNum + dif > 3)
        {
            // With 2 keys and dif 4, dif becomes 1 and the count ends at 3; with 1 key and dif -3,
            // the branch below makes dif -1 and the count ends at 0.
            dif = 3 - baseInfo.KeyBoxKeyNum;
        }
        else if (dif < 0 && baseInfo.KeyBoxKeyNum + dif < 0)
        {
            dif = -baseInfo.KeyBoxKeyNum;
        }
        baseInfo.KeyBoxKeyNum += dif;
    }

    public int GetKeyBoxKeyNum(string flag = "")
    {
        return baseInfo.KeyBoxKeyNum;
    }

    //玩家钥匙箱子 箱子列表
    public void SetKeyBoxList(int index, KeyBoxItem item, string flag = "")
    {

        //玩家 当前钥匙箱子列表 消息格式 【钥匙箱子】
        if (baseInfo.KeyBoxList.Count == 0)
        {
            // An empty list is filled with 9 default items before index is written, so index must be
            // between 0 and 8. On a list with items, index must be below the current count or an
            // ArgumentOutOfRangeException is thrown.
            for (int i = 0; i < 9; i++)
            {
                KeyBoxItem emptyItem = new KeyBoxItem();
                baseInfo.KeyBoxList.Add(emptyItem);
            }
        }
        // This writes into the list returned by the KeyBoxList getter, so no BaseInfo setter runs
        // and this call requests no save.
        baseInfo.KeyBoxList[index] = item;
    }

    //初始化 钥匙箱子 列表
    public void SetNewKeyBoxList(string flag = "")
    {
        // The setter's save request happens while the new list is still empty; the nine default
        // items added next are stored with a later save.
        baseInfo.KeyBoxList = new List<KeyBoxItem>();

        for (int i = 0; i < 9; i++)
        {
            KeyBoxItem emptyItem = new KeyBoxItem();
            baseInfo.KeyBoxList.Add(emptyItem);
        }
    }

    public List<KeyBoxItem> GetKeyBoxList(string flag = "")
    {
        // An empty list is filled in place with nine default items, and the stored list itself is
        // returned, so callers' changes affect baseInfo directly.
        if (baseInfo.KeyBoxList.Count == 0)
        {
            for (int i = 0; i < 9; i++)
            {
                KeyBoxItem emptyItem = new KeyBoxItem();
                baseInfo.KeyBoxList.Add(emptyItem);
            }
        }

        return baseInfo.KeyBoxList;
    }
}
