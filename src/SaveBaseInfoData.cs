/*
 * Defines the plain data types kept with the player's saves. SaveDataDeal holds a table of default
 * values and can patch a JSON-like string by appending any table key it does not contain. SkinData
 * keeps ball and background skin entries built from shop definitions and finds a skin's image name
 * by ID. R.strings gathers string keys, and AccessTokenHolder keeps one token in a static field
 * shared by all callers.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 本地存储信息
/// </summary>
public class SaveBaseInfoData
{
    /// <summary>
    /// These public fields mirror the keys in SaveDataDeal.BaseInitData, apart from CurExp.
    /// </summary>
    public int Coin;

    public int Gem;

    public int ChoiceSkin;

    public int HighestScore;

    public int Level;

    public bool IsVibrate;

    public int Score;

}

public static class SaveDataDeal
{
    /// <summary>
    /// Scans BaseInitData for the first entry with this name, so "Level" gives 1 and an unknown
    /// name gives 0. The flag entry IsVibrate gives its Value of 0, so its flag is read through the
    /// method below.
    /// </summary>
    public static float GetBaseInfoInitData(string name)
    {
        for (int i = 0; i < BaseInitData.Length; i++)
        {
            if (BaseInitData[i].Name == name)
            {
                return BaseInitData[i].Value;
            }
        }

        return 0;
    }

    public static bool GetBaseInfoInitDataBool(string name)
    {
        for (int i = 0; i < BaseInitData.Length; i++)
        {
            if (BaseInitData[i].Name == name)
            {
                return BaseInitData[i].boolValue;
            }
        }

        return false;
    }

    /// <summary>
    /// Missing keys are added one at a time in table order, each addition rebuilding the whole
    /// string.
    /// </summary>
    public static string DealGetBaseInfo(string baseStr)
    {
        //本地备份代码
        for (int i = 0; i < BaseInitData.Length; i++)
        {
            // The key is looked up with its quotes, so "Score" is not found inside "HighestScore".
            if (baseStr.IndexOf("\"" + BaseInitData[i].Name + "\"") == -1)
            {
                // Keeps only the text before the first closing brace, so the new pair can be
                // appended and the brace put back.
                string str1 = baseStr.Split('}')[0];
                if (!BaseInitData[i].isBool)
                {
                    // The float default is written through string concatenation, so 1 becomes "1"
                    // and 0 becomes "0".
                    baseStr = str1 + ",\\\"" + BaseInitData[i].Name + "\\\":" + BaseInitData[i].Value + "}";
                }
                else
                {
                    string value = "false";
                    if (BaseInitData[i].boolValue)
                    {
                        value = "true";
                    }
                    else
                    {
                        value = "false";
                    }

                    baseStr = str1 + ",\\\"" + BaseInitData[i].Name + "\\\":" + value + "}";
                }
                // Splitting on backslashes and joining the first three parts drops the two
                // backslashes added above: {"Coin":5} missing Gem becomes {"Coin":5,\"Gem\":0} and
                // then {"Coin":5,"Gem":0}.
                baseStr = baseStr.Split('\\')[0] + baseStr.Split('\\')[1] + baseStr.Split('\\')[2];


            }
        }


        return baseStr;
    }

    //基本初始化参数
    public static BaseInfoData[] BaseInitData = new BaseInfoData[]
    {
        new BaseInfoData("Coin", 0),
        new BaseInfoData("Gem", 0),
        new BaseInfoData("ChoiceSkin", 0),
        new BaseInfoData("HighestScore", 0),
        new BaseInfoData("Level", 1),
        new BaseInfoData("IsVibrate", 0,true,true),
        new BaseInfoData("Score", 0),
        new BaseInfoData("CurExp", 0)
    };
}

public class BaseInfoData
{
    public string Name;

    public float Value;

    public bool isBool;

    public bool boolValue;

    public BaseInfoData(string _n, float _v, bool _isbool = false, bool _bv = false)
    {
        Name = _n;
        Value = _v;
        isBool = _isbool;
        // For entries that are not flags, boolValue keeps its default of false.
        if (_isbool)
        {
            boolValue = _bv;
        }
    }
}

public class BaseInfoData1
{
    public string name;

    public float value;

    public bool isbool;

    public BaseInfoData1()
    {
        UnityEngine.Debug.Log("");
    }
}

/**
 * 玩家购买皮肤等信息
 * */
public class SkinData
{

    /**
     * 购买的背景皮肤列表
     * */
    public List<BuyBgSkinData> buyBgSkinArr;

    /**
    * 购买的球放皮肤列表
    * */
    public List<BuyBallSkinData> buyBallSkinArr;



    public SkinData()
    {
        // Both lists start empty, so a new SkinData has no entries until Model fills them from the
        // shop definitions.
        this.buyBgSkinArr = new List<BuyBgSkinData>();
        this.buyBallSkinArr = new List<BuyBallSkinData>();
    }


    public void InitBallData(ShopItemDef shopItemDef)
    {
        BuyBallSkinData data = new BuyBallSkinData();
        data.ID = shopItemDef.Id;
        // A freeUnlock of 1 marks the skin unlocked from the start; any other value leaves it
        // locked.
        data.ifUnlock = shopItemDef.freeUnlock == 1 ? true : false;
        data.SkinDef = shopItemDef.SkinDef;
        buyBallSkinArr.Add(data);
    }
    /**
	 * 创建背景
	 * */
    public void InitBgData(ShopItemDef shopItemDef)
    {
        BuyBgSkinData data = new BuyBgSkinData();
        data.ID = shopItemDef.Id;
        data.ifUnlock = shopItemDef.freeUnlock == 1 ? true : false;
        data.SkinDef = shopItemDef.SkinDef;
        buyBgSkinArr.Add(data);

    }


    /**
	 * 获取当前球背景名字
	 * @param id 嘎目前选择的皮肤ID
	 * */
    public string GetCurBallName(int id)
    {
        //取得目前已选中皮肤名字
        for (int i = 0; i < this.buyBallSkinArr.Count; i++)
        {
            // The first entry with the ID wins and its SkinDef's Image is returned; when none
            // matches, an empty string is returned.
            if (this.buyBallSkinArr[i].ID == id)
            {
                return this.buyBallSkinArr[i].SkinDef.Image;
            }
        }
        return "";
    }

    /**
	 * 获取当前环境背景名子
	 * @param id 取得目前已选中皮肤名字
	 * */
    public string GetCurBgname(int id)
    {
        //取得目前已选中皮肤名字
        for (int i = 0; i < this.buyBgSkinArr.Count; i++)
        {
            // Same lookup as for balls, over the background list.
            if (this.buyBgSkinArr[i].ID == id)
            {
                return this.buyBgSkinArr[i].SkinDef.Image;
            }
        }
        return "";
    }
}


/**
 * 购买的背景皮肤列表
 * */
public class BuyBgSkinData
{
    public int ID;//皮肤ID

    public bool ifUnlock;//是否解锁

    public SkinDef SkinDef;//皮肤情报
}

/**
* 购买的球放皮肤列表
* */
public class BuyBallSkinData
{
    public int ID;//皮肤ID

    public bool ifUnlock;//是否解锁

    public SkinDef SkinDef;//皮肤情报
}

public class R
{
    /// <summary>
    /// Strings lookup helpers.
    /// </summary>
    public static class strings
    {
        /// <summary>
        /// Each key's value equals its own name.
        /// </summary>
        public static readonly string common_oxygen = "common_oxygen";
        public static readonly string common_sec_short = "common_sec_short";
        public static readonly string common_collect = "common_collect";
        public static readonly string common_collect_ad = "common_collect_ad";
        public static readonly string common_start = "common_start";
    }
}

/**
 * 访问令牌
 * */
public class AccessTokenHolder
{
    //访问令牌
    private static string AccessToken_;

    public static string AccessToken
    {
        // The field is static, so one token is shared across the process; it stays null until
        // first set.
        get { return AccessToken_; }
        set { AccessToken_ = value; }
    }
}
