/*
 * Holds the game's configuration tables and answers lookups into them from one shared instance.
 * getInstance creates that instance on its first call and returns the same object afterwards, so
 * every caller reads the same allData. allData is an AllData object with fifteen lists, each
 * holding one of the nested record types declared below. Every Get method except GetLevelsData
 * walks one list and returns the first record whose key field equals the argument, or null when
 * none does. GetLevelsData copies the levels list into a dictionary on its first call and answers
 * from that cache afterwards. Init calls loadConfigByJson, which reads the text of the
 * Config/metadata resource.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 全局数据
/// </summary>
public class GameData
{
    /// <summary>
    /// Root of all configuration tables. Each Get method dereferences this field and one of its
    /// lists without a null check. So allData, and the list a getter searches, must be assigned
    /// before that getter runs, or a NullReferenceException is thrown.
    /// </summary>
    public AllData allData;

    /// <summary>
    /// Shared instance, null until the first getInstance call.
    /// </summary>
    private static GameData instance;
    /// <summary>
    /// Lazy singleton accessor. The first call constructs the instance and every later call returns
    /// that same object. State such as allData and the levels cache is therefore shared by all
    /// callers rather than held per caller.
    /// </summary>
    public static GameData getInstance()
    {
        if (instance == null)
        {
            instance = new GameData();
        }

        return instance;
    }
    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        loadConfigByJson();
    }
    /// <summary>
    /// 加载json配置
    /// </summary>
    private void loadConfigByJson()
    {
        // Resources.Load takes a path relative to a Resources folder, without the file extension.
        // If no asset exists there, or the asset is not a TextAsset, the as cast yields null and
        // the ToString call on the next line throws a NullReferenceException.
        var assetText = Resources.Load("Config/metadata") as TextAsset;
        // For a TextAsset, ToString returns the asset's text, so jsonData holds the raw contents
        // of the metadata file.
        string jsonData = assetText.ToString();
    }
    /// <summary>
    /// 取运营设置配置
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public Options GetOptionsData(int id)
    {
        // A foreach over a null list throws. An empty list skips the loop and reaches the null
        // return.
        foreach (Options item in allData.options)
        {
            if (item.id ==id)
            {
                return item;               
            }
        }
        // Reached only when no entry matched, which includes an empty list.
        return null;
    }
    /// <summary>
    /// 取子弹配置
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public Bullets GetBulletsData(int level)
    {
        foreach (Bullets item in allData.bullets)
        {
            if (item.level == level)
            {
                return item;
            }
        }
        return null;
    }
    /// <summary>
    /// 玩家等级配置
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public UserLevels GetUserLevelsData(int level)
    {
        foreach (UserLevels item in allData.userLevels)
        {
            if (item.level == level)
            {
                return item;
            }
        }
        return null;
    }
    /// <summary>
    /// 方块上的金币数量配置
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public BlockGoldCoin GetBlockGoldCoinData(int level)
    {
        foreach (BlockGoldCoin item in allData.blockGoldCoin)
        {
            if (item.level == level)
            {
                return item;
            }
        }
        return null;
    }
    /// <summary>
    /// 每分钟掉落金币数配置
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public OffLineGoldCoin GetOffLineGoldCoinData(int level)
    {
        foreach (OffLineGoldCoin item in allData.offLineGoldCoin)
        {
            if (item.level == level)
            {
                return item;
            }
        }
        return null;
    }
    /// <summary>
    /// 方块配置
    /// </summary>
    /// <param name="ID"></param>
    /// <returns></returns>
    public Block GetBlockData(int ID)
    {
        foreach (Block item in allData.block)
        {
            if (item.ID == ID)
            {
                return item;
            }
        }
        return null;
    }
    /// <summary>
    /// 障碍物配置
    /// </summary>
    /// <param name="ID"></param>
    /// <returns></returns>
    public Obstacle GetObstacleData(int ID)
    {
        foreach (Obstacle item in allData.obstacle)
        {
            if (item.ID == ID)
            {
                return item;
            }
        }
        return null;
    }
    /// <summary>
    /// 方块颜色配置
    /// </summary>
    /// <param name="ID"></param>
    /// <returns></returns>
    public BlockBlood GetBlockBloodData(int ID)
    {
        foreach (BlockBlood item in allData.blockBlood)
        {
            if (item.ID == ID)
            {
                return item;
            }
        }
        return null;
    }

    /// <summary>
    /// Cache for GetLevelsData, mapping Levels.level to its record. It stays null until the first
    /// GetLevelsData call and is never rebuilt. Assigning a new allData or editing allData.levels
    /// afterwards does not change what GetLevelsData returns.
    /// </summary>
    private Dictionary<int, Levels> dictionaryLevels;
    /// <summary>
    /// 关卡配置
    /// </summary>
    /// <param name="ID"></param>
    /// <returns></returns>
    public Levels GetLevelsData(int ID)
    {
        if (dictionaryLevels == null)
        {
            // The cache is assigned before it is filled. If the loop below throws, for example
            // because allData.levels is null, later calls find a non-null, partly filled
            // dictionary and return null for missing levels instead of trying to build it again.
            dictionaryLevels = new Dictionary<int, Levels>();
            foreach (Levels item in allData.levels)
            {
                // Uses indexer assignment, not Add, so a repeated level does not throw; the later
                // record overwrites the earlier one. Example: entries with levels 1, 2, 2 leave
                // two keys, and key 2 maps to the third entry. That is the opposite of the
                // first-match rule in the scanning getters.
                dictionaryLevels[item.level] = item;
            }
        }

        // The ContainsKey guard turns a missing level into null instead of the
        // KeyNotFoundException the indexer would throw.
        if (dictionaryLevels.ContainsKey(ID))
        {
            return dictionaryLevels[ID];
        }

        return null;
    }
    /// <summary>
    /// Buff配置
    /// </summary>
    /// <param name="ID"></param>
    /// <returns></returns>
    public Buff GetBuffData(int ID)
    {
        foreach (Buff item in allData.buff)
        {
            if (item.ID == ID)
            {
                return item;
            }
        }
        return null;
    }

    /// <summary>
    /// 球的类型相关配置
    /// </summary>
    /// <param name="ID"></param>
    /// <returns></returns>
    public BallType GetBallTypeData(int ID)
    {
        foreach (BallType item in allData.ballType)
        {
            if (item.ID == ID)
            {
                return item;
            }
        }
        return null;
    }

    /// <summary>
    /// 通关描述
    /// </summary>
    /// <param name="ID"></param>
    /// <returns></returns>
    public PassDes GetPassDesc(int ID)
    {
        foreach (PassDes item in allData.text)
        {
            if (item.ID == ID)
            {
                return item;
            }
        }
        return null;
    }
    /// <summary>
    /// 皮肤配置
    /// </summary>
    /// <param name="ID"></param>
    /// <returns></returns>
    public Skin GetSkinData(int ID)
    {
        foreach (Skin item in allData.skin)
        {
            if (item.ID == ID)
            {
                return item;
            }
        }
        return null;
    }
    /// <summary>
    /// boss相关配置
    /// </summary>
    /// <param name="ID"></param>
    /// <returns></returns>
    public Boss GetBossData(int ID)
    {
        foreach (Boss item in allData.boss)
        {
            if (item.ID == ID)
            {
                return item;
            }
        }
        return null;
    }
    /// <summary>
    /// 每日签到配置
    /// </summary>
    /// <param name="day"></param>
    /// <returns></returns>
    public Sign GetDailyData(int day)
    {
        foreach (Sign item in allData.sign)
        {
            if (item.day == day)
            {
                return item;
            }
        }
        return null;
    }
    //数据类
    public class AllData
    {
        private List<GameData.Options> _options;
        private List<GameData.Bullets> _bullets;
        private List<GameData.UserLevels> _userLevels;
        private List<GameData.BlockGoldCoin> _blockGoldCoin;
        private List<GameData.OffLineGoldCoin> _offLineGoldCoin;
        private List<GameData.Block> _block;
        private List<GameData.Obstacle> _obstacle;
        private List<GameData.BlockBlood> _blockBlood;
        private List<GameData.Levels> _levels;
        private List<GameData.Buff> _buff;
        private List<GameData.BallType> _ballType;
        /// <summary>
        /// Holds PassDes records even though the field is named text. GetPassDesc is the only
        /// getter that reads it.
        /// </summary>
        private List<GameData.PassDes> _text;
        private List<GameData.Skin> _skin;
        private List<GameData.Boss> _boss;
        private List<GameData.Sign> _sign;

        /// <summary>
        /// Returns the stored reference itself, so adding to the list it returns changes what
        /// GetOptionsData can find.
        /// </summary>
        public List<GameData.Options> options
        {
            get
            {
                return _options;
            }

            set
            {
                _options = value;
            }
        }

        public List<GameData.Bullets> bullets
        {
            get
            {
                return _bullets;
            }

            set
            {
                _bullets = value;
            }
        }

        public List<GameData.UserLevels> userLevels
        {
            get
            {
                return _userLevels;
            }

            set
            {
                _userLevels = value;
            }
        }

        public List<GameData.BlockGoldCoin> blockGoldCoin
        {
            get
            {
                return _blockGoldCoin;
            }

            set
            {
                _blockGoldCoin = value;
            }
        }

        public List<GameData.OffLineGoldCoin> offLineGoldCoin
        {
            get
            {
                return _offLineGoldCoin;
            }

            set
            {
                _offLineGoldCoin = value;
            }
        }

        public List<GameData.Block> block
        {
            get
            {
                return _block;
            }

            set
            {
                _block = value;
            }
        }

        public List<GameData.Obstacle> obstacle
        {
            get
            {
                return _obstacle;
            }

            set
            {
                _obstacle = value;
            }
        }

        public List<GameData.BlockBlood> blockBlood
        {
            get
            {
                return _blockBlood;
            }

            set
            {
                _blockBlood = value;
            }
        }

        /// <summary>
        /// The only list that is copied into a cache. Replacing it after the first GetLevelsData
        /// call has no effect on that getter.
        /// </summary>
        public List<GameData.Levels> levels
        {
            get
            {
                return _levels;
            }

            set
            {
                _levels = value;
            }
        }

        public List<GameData.Buff> buff
        {
            get
            {
                return _buff;
            }

            set
            {
                _buff = value;
            }
        }

        public List<GameData.BallType> ballType
        {
            get
            {
                return _ballType;
            }

            set
            {
                _ballType = value;
            }
        }

        public List<GameData.PassDes> text
        {
            get
            {
                return _text;
            }

            set
            {
                _text = value;
            }
        }

        public List<GameData.Skin> skin
        {
            get
            {
                return _skin;
            }

            set
            {
                _skin = value;
            }
        }

        public List<GameData.Boss> boss
        {
            get
            {
                return _boss;
            }

            set
            {
                _boss = value;
            }
        }

        

        /// <summary>
        /// Daily sign-in rows, searched by GetDailyData on day.
        /// </summary>
        public List<GameData.Sign> sign
        {
            get
            {
                return _sign;
            }

            set
            {
                _sign = value;
            }
        }
    }

    /// <summary>
    /// One row of the options table: an integer id used as the lookup key, a double value and a
    /// tips string.
    /// </summary>
    public class Options
    {
        private int _id;
        private double _value;
        private string _tips;

        public int id
        {
            get
            {
                return _id;
            }

            set
            {
                _id = value;
            }
        }

        public double value
        {
            get
            {
                return _value;
            }

            set
            {
                _value = value;
            }
        }

        public string tips
        {
            get
            {
                return _tips;
            }

            set
            {
                _tips = value;
            }
        }
    }

    /// <summary>
    /// Row keyed by level for GetBulletsData. hurt is a double while costCoin is an int.
    /// </summary>
    public class Bullets
    {
        private int _level;
        private double _hurt;
        private string _desc;
        private int _costCoin;

        public int level
        {
            get
            {
                return _level;
            }

            set
            {
                _level = value;
            }
        }

        public double hurt
        {
            get
            {
                return _hurt;
            }

            set
            {
                _hurt = value;
            }
        }

        public string desc
        {
            get
            {
                return _desc;
            }

            set
            {
                _desc = value;
            }
        }

        public int costCoin
        {
            get
            {
                return _costCoin;
            }

            set
            {
                _costCoin = value;
            }
        }
    }
    /// <summary>
    /// Same four fields and types as Bullets, kept as a separate type for allData.userLevels.
    /// </summary>
    public class UserLevels
    {
        private int _level;
        private double _hurt;
        private string _desc;
        private int _costCoin;

        public int level
        {
            get
            {
                return _level;
            }

            set
            {
                _level = value;
            }
        }

        public double hurt
        {
            get
            {
                return _hurt;
            }

            set
            {
                _hurt = value;
            }
        }

        public string desc
        {
            get
            {
                return _desc;
            }

            set
            {
                _desc = value;
            }
        }

        public int costCoin
        {
            get
            {
                return _costCoin;
            }

            set
            {
                _costCoin = value;
            }
        }
    }
    /// <summary>
    /// Row keyed by level for GetBlockGoldCoinData. getCoin and upCoin are ints and desc is free
    /// text.
    /// </summary>
    public class BlockGoldCoin
    {
        private int _level;
        private int _getCoin;
        private string _desc;
        private int _upCoin;

        public int level
        {
            get
            {
                return _level;
            }

            set
            {
                _level = value;
            }
        }

        public int getCoin
        {
            get
            {
                return _getCoin;
            }

            set
            {
                _getCoin = value;
            }
        }

        public string desc
        {
            get
            {
                return _desc;
            }

            set
            {
                _desc = value;
            }
        }

        public int upCoin
        {
            get
            {
                return _upCoin;
            }

            set
            {
                _upCoin = value;
            }
        }
    }
    /// <summary>
    /// Row keyed by level for GetOffLineGoldCoinData. It has the same layout as BlockGoldCoin
    /// except that its coin field is named getCoinM.
    /// </summary>
    public class OffLineGoldCoin
    {
        private int _level;
        private int _getCoinM;
        private string _desc;
        private int _upCoin;

        public int level
        {
            get
            {
                return _level;
            }

            set
            {
                _level = value;
            }
        }

        public int getCoinM
        {
            get
            {
                return _getCoinM;
            }

            set
            {
                _getCoinM = value;
            }
        }

        public string desc
        {
            get
            {
                return _desc;
            }

            set
            {
                _desc = value;
            }
        }

        public int upCoin
        {
            get
            {
                return _upCoin;
            }

            set
            {
                _upCoin = value;
            }
        }
    }
    /// <summary>
    /// Row keyed by ID with a name string and two ints, type and parameter. No code in this class
    /// interprets type or parameter.
    /// </summary>
    public class Block
    {
        private int _ID;
        private string _name;
        private int _type;
        private int _parameter;

        public int ID
        {
            get
            {
                return _ID;
            }

            set
            {
                _ID = value;
            }
        }

        public string name
        {
            get
            {
                return _name;
            }

            set
            {
                _name = value;
            }
        }

        public int type
        {
            get
            {
                return _type;
            }

            set
            {
                _type = value;
            }
        }

        public int parameter
        {
            get
            {
                return _parameter;
            }

            set
            {
                _parameter = value;
            }
        }
    }
    /// <summary>
    /// Same four fields and types as Block, kept in its own list and searched by GetObstacleData.
    /// </summary>
    public class Obstacle
    {
        private int _ID;
        private string _name;
        private int _type;
        private int _parameter;

        public int ID
        {
            get
            {
                return _ID;
            }

            set
            {
                _ID = value;
            }
        }

        public string name
        {
            get
            {
                return _name;
            }

            set
            {
                _name = value;
            }
        }

        public int type
        {
            get
            {
                return _type;
            }

            set
            {
                _type = value;
            }
        }

        public int parameter
        {
            get
            {
                return _parameter;
            }

            set
            {
                _parameter = value;
            }
        }
    }
    /// <summary>
    /// Row keyed by ID. bloodRange and blockColor are held as raw strings, and no code here splits
    /// or parses them.
    /// </summary>
    public class BlockBlood
    {
        private int _ID;
        private string _name;
        private string _bloodRange;
        private string _blockColor;

        public int ID
        {
            get
            {
                return _ID;
            }

            set
            {
                _ID = value;
            }
        }

        public string name
        {
            get
            {
                return _name;
            }

            set
            {
                _name = value;
            }
        }

        public string bloodRange
        {
            get
            {
                return _bloodRange;
            }

            set
            {
                _bloodRange = value;
            }
        }

        public string blockColor
        {
            get
            {
                return _blockColor;
            }

            set
            {
                _blockColor = value;
            }
        }
    }
    /// <summary>
    /// The widest record type, keyed by level in the GetLevelsData cache. npcType, npcWeight,
    /// blockId, blockWeight, blockNumWeight, obstacleId and obstacleWeight are strings that no code
    /// here parses; every other field is an int.
    /// </summary>
    public class Levels
    {
        /// <summary>
        /// Serves as the dictionary key. Two rows with the same level collapse to the later one.
        /// </summary>
        private int _level;
        private int _levelType;
        private int _row;
        private int _bossId;
        private int _bossBlood;
        private string _npcType;
        private string _npcWeight;
        private string _blockId;
        private string _blockWeight;
        private string _blockNumWeight;
        private string _obstacleId;
        private string _obstacleWeight;
        private int _blockBaseBlood;
        private int _buffType;
        private int _buffNum;
        private int _buffNum2;
        private int _blockReward;
        private int _endReward;
        private int _endDiamondReward;
        private int _backgroundImg;

        public int level
        {
            get
            {
                return _level;
            }

            set
            {
                _level = value;
            }
        }

        public int levelType
        {
            get
            {
                return _levelType;
            }

            set
            {
                _levelType = value;
            }
        }

        public int row
        {
            get
            {
                return _row;
            }

            set
            {
                _row = value;
            }
        }

        public int bossId
        {
            get
            {
                return _bossId;
            }

            set
            {
                _bossId = value;
            }
        }

        public int bossBlood
        {
            get
            {
                return _bossBlood;
            }

            set
            {
                _bossBlood = value;
            }
        }

        public string npcType
        {
            get
            {
                return _npcType;
            }

            set
            {
                _npcType = value;
            }
        }

        public string npcWeight
        {
            get
            {
                return _npcWeight;
            }

            set
            {
                _npcWeight = value;
            }
        }

        public string blockId
        {
            get
            {
                return _blockId;
            }

            set
            {
                _blockId = value;
            }
        }

        public string blockWeight
        {
            get
            {
                return _blockWeight;
            }

            set
            {
                _blockWeight = value;
            }
        }

        public string blockNumWeight
        {
            get
            {
                return _blockNumWeight;
            }

            set
            {
                _blockNumWeight = value;
            }
        }

        public string obstacleId
        {
            get
            {
                return _obstacleId;
            }

            set
            {
                _obstacleId = value;
            }
        }

        public string obstacleWeight
        {
            get
            {
                return _obstacleWeight;
            }

            set
            {
                _obstacleWeight = value;
            }
        }

        public int blockBaseBlood
        {
            get
            {
                return _blockBaseBlood;
            }

            set
            {
                _blockBaseBlood = value;
            }
        }

        public int buffType
        {
            get
            {
                return _buffType;
            }

            set
            {
                _buffType = value;
            }
        }

        public int buffNum
        {
            get
            {
                return _buffNum;
            }

            set
            {
                _buffNum = value;
            }
        }

        public int buffNum2
        {
            get
            {
                return _buffNum2;
            }

            set
            {
                _buffNum2 = value;
            }
        }

        public int blockReward
        {
            get
            {
                return _blockReward;
            }

            set
            {
                _blockReward = value;
            }
        }

        public int endReward
        {
            get
            {
                return _endReward;
            }

            set
            {
                _endReward = value;
            }
        }

        public int endDiamondReward
        {
            get
            {
                return _endDiamondReward;
            }

            set
            {
                _endDiamondReward = value;
            }
        }

        public int backgroundImg
        {
            get
            {
                return _backgroundImg;
            }

            set
            {
                _backgroundImg = value;
            }
        }
    }
    /// <summary>
    /// Row keyed by ID. The integer type-like field is spelled tyep, and code reading it must use
    /// that exact name. parameter1, parameter2 and keepTime are doubles.
    /// </summary>
    public class Buff
    {
        private int _ID;
        private string _name;
        private int _tyep;
        private double _parameter1;
        private double _parameter2;
        private double _keepTime;

        public int ID
        {
            get
            {
                return _ID;
            }

            set
            {
                _ID = value;
            }
        }

        public string name
        {
            get
            {
                return _name;
            }

            set
            {
                _name = value;
            }
        }

        public int tyep
        {
            get
            {
                return _tyep;
            }

            set
            {
                _tyep = value;
            }
        }

        public double parameter1
        {
            get
            {
                return _parameter1;
            }

            set
            {
                _parameter1 = value;
            }
        }

        public double parameter2
        {
            get
            {
                return _parameter2;
            }

            set
            {
                _parameter2 = value;
            }
        }

        public double keepTime
        {
            get
            {
                return _keepTime;
            }

            set
            {
                _keepTime = value;
            }
        }
    }
    /// <summary>
    /// Row keyed by ID, with int fields ballNum and bulletNum and double fields attackCoefficient
    /// and blockBlood.
    /// </summary>
    public class BallType
    {
        private int _ID;
        private int _ballNum;
        private double _attackCoefficient;
        private double _blockBlood;
        private int _bulletNum;

        public int ID
        {
            get
            {
                return _ID;
            }

            set
            {
                _ID = value;
            }
        }

        public int ballNum
        {
            get
            {
                return _ballNum;
            }

            set
            {
                _ballNum = value;
            }
        }

        public double attackCoefficient
        {
            get
            {
                return _attackCoefficient;
            }

            set
            {
                _attackCoefficient = value;
            }
        }

        public double blockBlood
        {
            get
            {
                return _blockBlood;
            }

            set
            {
                _blockBlood = value;
            }
        }

        public int bulletNum
        {
            get
            {
                return _bulletNum;
            }

            set
            {
                _bulletNum = value;
            }
        }
    }
    /// <summary>
    /// Minimal ID-to-desc pair, stored in allData.text and returned by GetPassDesc.
    /// </summary>
    public class PassDes
    {
        private int _ID;
        private string _desc;

        public int ID
        {
            get
            {
                return _ID;
            }

            set
            {
                _ID = value;
            }
        }

        public string desc
        {
            get
            {
                return _desc;
            }

            set
            {
                _desc = value;
            }
        }
    }
    /// <summary>
    /// Row keyed by ID. Every field except name is an int, including ifOverAdReward, bulletImg,
    /// sort and discolor.
    /// </summary>
    public class Skin
    {
        private int _ID;
        private string _name;
        private int _type;
        private int _parameter;
        private int _ifOverAdReward;
        private int _bulletImg;
        private int _sort;
        private int _discolor;

        public int ID
        {
            get
            {
                return _ID;
            }

            set
            {
                _ID = value;
            }
        }

        public string name
        {
            get
            {
                return _name;
            }

            set
            {
                _name = value;
            }
        }

        public int type
        {
            get
            {
                return _type;
            }

            set
            {
                _type = value;
            }
        }

        public int parameter
        {
            get
            {
                return _parameter;
            }

            set
            {
                _parameter = value;
            }
        }

        public int ifOverAdReward
        {
            get
            {
                return _ifOverAdReward;
            }

            set
            {
                _ifOverAdReward = value;
            }
        }

        public int bulletImg
        {
            get
            {
                return _bulletImg;
            }

            set
            {
                _bulletImg = value;
            }
        }

        public int sort
        {
            get
            {
                return _sort;
            }

            set
            {
                _sort = value;
            }
        }

        public int discolor
        {
            get
            {
                return _discolor;
            }

            set
            {
                _discolor = value;
            }
        }
    }
    /// <summary>
    /// Row keyed by ID for GetBossData. atkFrequency, moveSpeed and appearanceTime are doubles,
    /// while type and parameter are ints.
    /// </summary>
    public class Boss
    {
        private int _ID;
        private string _name;
        private int _type;
        private int _parameter;
        private double _atkFrequency;
        private double _moveSpeed;
        private double _appearanceTime;

        public int ID
        {
            get
            {
                return _ID;
            }

            set
            {
                _ID = value;
            }
        }

        public string name
        {
            get
            {
                return _name;
            }

            set
            {
                _name = value;
            }
        }

        public int type
        {
            get
            {
                return _type;
            }

            set
            {
                _type = value;
            }
        }

        public int parameter
        {
            get
            {
                return _parameter;
            }

            set
            {
                _parameter = value;
            }
        }

        public double atkFrequency
        {
            get
            {
                return _atkFrequency;
            }

            set
            {
                _atkFrequency = value;
            }
        }

        public double moveSpeed
        {
            get
            {
                return _moveSpeed;
            }

            set
            {
                _moveSpeed = value;
            }
        }

        public double appearanceTime
        {
            get
            {
                return _appearanceTime;
            }

            set
            {
                _appearanceTime = value;
            }
        }
    }
    /// <summary>
    /// Row keyed by day rather than ID. rewardType and rewardNum are ints, and GetDailyData returns
    /// the first row for a given day.
    /// </summary>
    public class Sign
    {
        private int _day;
        private int _rewardType;
        private int _rewardNum;

        public int day
        {
            get
            {
                return _day;
            }

            set
            {
                _day = value;
            }
        }

        public int rewardType
        {
            get
            {
                return _rewardType;
            }

            set
            {
                _rewardType = value;
            }
        }

        public int rewardNum
        {
            get
            {
                return _rewardNum;
            }

            set
            {
                _rewardNum = value;
            }
        }
    }
}
