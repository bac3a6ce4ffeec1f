/*
 * Loads game configuration from the "Config/metadata" text asset and serves lookups for options,
 * missions, balls, player levels, skins, shop items, prices, turn table entries and reward boxes.
 * Initialize parses the JSON text twice, once into typed raw records and once into a JsonData
 * tree, and ties each raw record to its JSON node. It then runs the Init steps, which copy those
 * records into definition objects held in the private fields. The order of the steps matters:
 * InitBallSizes must run before InitMission because every parsed mission keeps a reference to
 * ballSizeRatios_, and InitSkins must run before InitItems because shop items look up their skin
 * by id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text;
using System.Reflection;

using LitJson;
using UnityEngine;

public class GameDefManager
{
	private static GameDefManager INSTANCE_;

	private RawDefMetadataLib metadata_;
	private IList<MissionDef> nMissionDefs;
	
	private IDictionary<int, string> gameOptionsValues_;
	private GameOptions gameOptions_;
	private IList<BallDef> balls_;
	/// <summary>
	/// These default ratios are used only until InitBallSizes replaces the array with the ratios
	/// read from the file.
	/// </summary>
	private float[] ballSizeRatios_ = new float[] {0.5f, 0.6f, 0.7f, 0.8f, 0.9f, 1f};

	/// <summary>
	/// Smallest and largest configured player level ids; both stay 0 when the level table is empty.
	/// </summary>
	private int lowPlayerLevel_;
	private int hightPlayerLevel_;
	private IDictionary<int, PlayerLevelDef> playerLevelDef;

	private IDictionary<int, SkinDef> skins_;
	private IDictionary<int, ShopItemDef> shopItems_;
	private IEnumerable<ShopPriceDef> shopPrice_;

	private IDictionary<int, TurnTableDef> turnTable_;
	private IDictionary<int, KeyBoxDef> rewardBox_;
	public static GameDefManager
	    INSTANCE
	{
		get
		{
			if (INSTANCE_ == null)
			{
				// INSTANCE_ is assigned only after Initialize returns, so a failed load leaves it
				// null and the next access tries again.
				var instance = new GameDefManager();
				instance.Initialize();
				INSTANCE_ = instance;
			}
			return INSTANCE_;
		}
	}

	public GameOptions
	    GameOptions
	{
		get { return gameOptions_; }
	}

	public string
	    GetGameOptionString(
	        int id)
	{
		// An unknown id logs a warning and returns null instead of throwing.
		if (gameOptionsValues_.ContainsKey(id) == true)
		{
			return gameOptionsValues_[id];
		}
		else
		{
			Debug.LogWarning("[Metadata] Not found GameOption:" + id);
			return null;
		}
	}

	public int
	    GetGameOptionInt(
	        int id)
	{
		return ConvertUtils.ConvertTo<int>(GetGameOptionString(id));
	}

	public PlayerLevelDef
	    GetPlayerLevelDef(
	        int playerLevel)
	{
		// Levels are raised to the lowest configured level but never lowered. Levels above the
		// highest one, or in gaps, fall through to a definition built on the spot.
		if (playerLevel < lowPlayerLevel_)
		{
			playerLevel = lowPlayerLevel_;
		}
		if(playerLevelDef.ContainsKey(playerLevel))
		{
			return playerLevelDef[playerLevel];
		}else{
			
			var levelDef = new PlayerLevelDef ();
			levelDef.Id = playerLevel;
			// While the table has levels the power-of-two value is overwritten below, so every
			// unconfigured level uses level 1's LevelUpExp; only an empty table keeps it.
			var exp = (long)Mathf.Pow (2, playerLevel);
			// Mathf.Pow returns a float, and from level 63 upward 2^63 no longer fits in a long,
			// so the unchecked cast can come out negative; it is then pinned to long.MaxValue.
			// With an empty table, level 10 gives 1024.
			if (exp < 0) {
				exp = long.MaxValue;
			}
			// Recurses with 1, which is found or raised to lowPlayerLevel_ when the table has levels.
			if (playerLevelDef.Count > 0) {
				exp = GetPlayerLevelDef (1).LevelUpExp;
			}
			levelDef.LevelUpExp = exp;
			return levelDef;
		}
	}

	public MissionDef
	    GetMissionDef(
	        int missionId)
	{
		// Ids of zero or below are rejected before any lookup.
		if (missionId <= 0)
		{
			throw new ArgumentException("missionId:" + missionId);
		}

		var nMissionDef = CollectionUtils.Find(nMissionDefs,
		                                       def => def.Id == missionId);
		// The fallback is built fresh on every miss and is not stored. It has no LowBallId or
		// SizeRatiosAsc, so its GetBallSizeRatio returns 1 for every ball, and its four start
		// balls, ids 1 to 4 with weight 10 each, are picked with equal chance.
		if (nMissionDef == null)
		{
			Debug.LogWarning("[Metadata] Not found MissionDef:" + missionId + " use default.");
			nMissionDef =
				new MissionDef
			{
				GoalBallId = 10,
					Id = missionId,
					StartBalls = new List<MissionStartBall>()
				{
					new MissionStartBall(1, 10),
						new MissionStartBall(2, 10),
						new MissionStartBall(3, 10),
						new MissionStartBall(4, 10)
				},
			};
		}
		return nMissionDef;
	}

	public IList<MissionDef>
	    GetAllMissionDefList()
	{
		return nMissionDefs;
	}

	/// <summary>
	/// Weighted pickers keyed by mission id, built lazily by RandomMissionStartBall and kept for
	/// the manager's lifetime.
	/// </summary>
	private IDictionary<int, IntWeightGroupRandom<int>> missionBallWeights_ =
	    new Dictionary<int, IntWeightGroupRandom<int>>();

	public int
	    RandomMissionStartBall(
	        int level)
	{
		// The first call for a level builds a picker from that mission's StartBalls, including
		// those of a fallback mission. Later calls reuse it, so later edits to StartBalls are not
		// seen. A level of zero or less throws through GetMissionDef.
		if (missionBallWeights_.ContainsKey(level) == false)
		{
			var nMissionDef = GetMissionDef(level);
			var weights = new IntWeightGroupRandom<int>();
			foreach (var startBall in nMissionDef.StartBalls)
			{
				weights.AddItem(startBall.Weight, startBall.BallId);
			}
			missionBallWeights_[level] = weights;
		}
		return missionBallWeights_[level].Next();
	}

	public BallDef
	    GetBallDef(
	        int ballId)
	{
		// Linear search of the ball list by Id.
		return CollectionUtils.Find(balls_, def => def.Id == ballId);
	}

	public IList<BallDef>
	    GetBallDefList()
	{
		return balls_;
	}

	public float[]
	    BallSizeRatios
	{
		get { return ballSizeRatios_; }
	}

	public SkinDef GetSkinDefById(int skinId){
		if (skins_.ContainsKey (skinId)) {
			return skins_[skinId];
		}
		return null;
	}
	public ShopItemDef GetShopItemDefById(int itemId){
		if (shopItems_.ContainsKey (itemId)) {
			return shopItems_[itemId];
		}
		return null;
	}

	/// <summary>
	/// Returns the first price row that matches both type and buy count, found by a linear scan.
	/// </summary>
	public ShopPriceDef GetShopPriceDefByTypeAndBuy(int type, int buyCount){
		return CollectionUtils.Find(shopPrice_, def => def.Type == type && def.BuyCount == buyCount);
	}

	public TurnTableDef GetTurnItemValueById(int id_){
		if (turnTable_.ContainsKey (id_)) {
			return turnTable_[id_];
		} else {
			return null;
		}
	}

	/// <summary>
	/// The values come from a SortedDictionary, so items are enumerated in ascending Id order; the
	/// same holds for GetKeyBoxDefs.
	/// </summary>
	public IEnumerable<ShopItemDef> GetShopItemDefs(){
		return shopItems_.Values;
	}

	public IEnumerable<KeyBoxDef> GetKeyBoxDefs(){
		return rewardBox_.Values;
	}

	public IEnumerable<RawDefStrings> GetStringItems(){
		return metadata_.strings;
	}

	private String fileUrl_ = "Config/metadata";
	public void
	    Initialize()
	{
		// If the asset is absent or is not a TextAsset, the as-cast yields null and ToString
		// throws, so Initialize fails and the singleton stays unset.
		var jsonString = (Resources.Load (fileUrl_) as TextAsset).ToString();
		var metadata = ParseRawMetadataLib (jsonString);
		// Missions are read from this separately parsed tree rather than from the typed records.
		var root = JsonMapper.ToObject(jsonString);
		metadata_ = metadata;
		InitOparations (metadata.options);
		InitBallSizes (metadata.ballSizes);
		InitMission (root["missions"]);
		InitBalls (metadata.balls);
		
		InitPlayerLevels (metadata.playerLevels);
		InitSkins (metadata.skins);
		InitItems (metadata);
		InitTurnItems (metadata.turnTable);
		InitRedBoxItems (metadata.rewardBox);
		Dump();
	}

	private void
	    InitTurnItems(
	    List<RawDefBased> lst)
	{
		var nTurnTableDefs = CollectionUtils.Collect (lst, def => {
			var pointDef = new TurnTableDef();

			LitJsonUtils.CopyProperties(
				def.__SourceData__,
				pointDef,
				true);
			return pointDef;
		});
		// Add throws on a repeated Id, so a duplicate row aborts Initialize; the sorted dictionary
		// keeps entries in ascending Id order.
		var dicList = new SortedDictionary<int, TurnTableDef>();
		foreach(var n in nTurnTableDefs){
			dicList.Add(n.Id, n);
		}
		turnTable_ = dicList;

	}
	private void
	    InitItems(
	        RawDefMetadataLib metadata)
	{
		var nNShopItemDefs = CollectionUtils.Collect (metadata.shopItems, def => {
			var pointDef = new ShopItemDef();

			LitJsonUtils.CopyProperties(
				def.__SourceData__,
				pointDef,
				true);
			return pointDef;
		});

		foreach (var nNShopItemDef in nNShopItemDefs) {
			// A SkinId with no matching skin leaves SkinDef null instead of failing.
			nNShopItemDef.SkinDef = GetSkinDefById(nNShopItemDef.SkinId);
		}
		shopItems_ = ToIdDictionary(nNShopItemDefs);

		var nShopPrice = CollectionUtils.Collect (metadata.shopPrices, def => {
			var pointDef = new ShopPriceDef();
			
			LitJsonUtils.CopyProperties(
				def.__SourceData__,
				pointDef,
				true);
			return pointDef;
		});
		// Prices stay a plain collected sequence, which GetShopPriceDefByTypeAndBuy searches
		// linearly.
		shopPrice_ = nShopPrice;

	}
	private void
	    InitSkins(
	        List<RawDefBased> nNSkinDefs)
	{
		var nPointDefs = CollectionUtils.Collect(nNSkinDefs, def => {
			var pointDef = new SkinDef();
			LitJsonUtils.CopyProperties(def.__SourceData__,
			                            pointDef,
			                            true);
			return pointDef;
		});
		skins_ = ToIdDictionary(nPointDefs);
	}
	private void InitRedBoxItems(List<RawDefBased> nRedBoxDefs)
	{
		var nPointDefs = CollectionUtils.Collect (nRedBoxDefs, def => {
			var pointDef = new KeyBoxDef();
			
			LitJsonUtils.CopyProperties(
				def.__SourceData__,
				pointDef,
				true);
			return pointDef;
		});
		var dicList = new SortedDictionary<int, KeyBoxDef>();
		foreach(var n in nPointDefs){
			dicList.Add(n.Id, n);
		}
		rewardBox_ = dicList;
	}
	private void
	    InitPlayerLevels(
	        List<RawDefBased> nPlayerLevelDefs)
	{
		var nNPlayerLevelDefs = CollectionUtils.Collect(nPlayerLevelDefs, def => {
			var pointDef = new PlayerLevelDef();

			LitJsonUtils.CopyProperties(
				def.__SourceData__,
				pointDef,
				true);
			return pointDef;
		});
		
		var dicList = new SortedDictionary<int, PlayerLevelDef>();
		foreach(var n in nNPlayerLevelDefs){
			dicList.Add(n.Id, n);
		}
		playerLevelDef =dicList;

		// Because the dictionary is sorted, First and Last give the smallest and largest Ids; with
		// no rows both bounds keep their default of 0.
		if (playerLevelDef.Count > 0) {
			lowPlayerLevel_ = dicList.First().Key;
			hightPlayerLevel_ = dicList.Last().Key;
		}
	}

	private void
	    InitBallSizes(
	        List<RawDefBallSize> nBallSizeDefs)
	{
		// OrderedDictionary keeps insertion order, so the ratios follow file order rather than id
		// order, and a repeated id throws. Entries id 1 → 0.5 and id 2 → 0.6 give [0.5, 0.6].
		var idSizeMap = new OrderedDictionary();
		foreach (var ballSizeDef in nBallSizeDefs)
		{
			idSizeMap.Add(ballSizeDef.id, ballSizeDef.sizeRatio);
		}
		ballSizeRatios_ = (float[])CollectionUtils.ToArray(idSizeMap.Values,typeof(float));
	} 
	/// <summary>
	/// 初始化游戏中参数配置对象
	/// </summary>
	/// <param name="nOperations">Rawoperations数据</param>
	private void
	    InitOparations(
	        List<RawDefOption> nOperations)
	{
		IDictionary<int, string> gameOptions =
			new Dictionary<int, string>();
		foreach (var def in nOperations)
		{
			// A repeated option id overwrites the earlier value through the indexer instead of
			// throwing.
			gameOptions[def.id] = Convert.ToString(def.value);
		}
		
		var gameOptions2 = new GameOptions();
		// Each public field tagged with GameOptionAttr is matched to the metadata by the
		// attribute's Id; untagged fields are skipped.
		var gameOptionFields = typeof (GameOptions).GetFields();
		foreach (var field in gameOptionFields)
		{
			var attrArray = (GameOptionAttr[])
				field.GetCustomAttributes(typeof(GameOptionAttr), false);
			if (attrArray.Length == 0)
			{
				continue;
			}
			var metadataId = attrArray[0].Id;
			var codeValue = field.GetValue(gameOptions2);
			
			// A metadata value is converted to the field's type and written only when it differs
			// from the current value. For example, option 1003 with "5" changes FuseBallNum from 3
			// to 5. Without metadata, the field keeps its initializer and the gap is logged.
			if (gameOptions.ContainsKey(metadataId) )
			{
				var metadataValue = 
					ConvertUtils.ConvertTo(gameOptions[metadataId],
					                       field.FieldType);
				if (ObjectUtils.NullSafeEquals(codeValue, metadataValue) == false)
				{
					field.SetValue(gameOptions2,
					               metadataValue);
				}
			}
			else
			{
				Debug.Log(
					string.Format(
					"[Metadata] GameOption not exists metadata id = {0}, codeValue = {1}.",
					metadataId, codeValue));
			}
		}
		// Both fields are assigned only at the end. Option ids that have no tagged field can still
		// be read through GetGameOptionString.
		this.gameOptionsValues_ = gameOptions;
		this.gameOptions_ = gameOptions2;
	}

	// 初始化任务列表
	private void
	    InitMission(
	        LitJson.JsonData metadata)
	{
		nMissionDefs = CollectionUtils.Collect<LitJson.JsonData, MissionDef>(
			metadata,
			ParseRawMissionDef);
	}

	private void
	    InitBalls(
	        List<RawDefBall> nBallDefs)
	{
		TransformerFunc<RawDefBall, BallDef> transformer = def => {
			var ballDef = new BallDef();
			// Balls are copied from the typed raw objects themselves, not from a JSON node.
			BeanUtils.CopyProperties(def, ballDef, true);
			return ballDef;
		};

		balls_ = CollectionUtils.Collect(nBallDefs, transformer);
	}

	/// <summary>
	/// 解析配置文件
	/// </summary>
	/// <param name="jsonString">json字符串</param>
	private RawDefMetadataLib
	    ParseRawMetadataLib(
	        string jsonString)
	{
		var metadata = JsonMapper.ToObject(jsonString);
		// The typed library fills the raw lists, and the JsonData tree parsed from the same string
		// supplies each record's source node. Balls and ballSizes get no node and are read only
		// through their typed fields.
		var metadataLib = JsonMapper.ToObject<RawDefMetadataLib>(jsonString);
		metadataLib.__SourceData__ = metadata;

		this.BindingSourceArray(metadata["options"], metadataLib.options);
		this.BindingSourceArray(metadata["missions"], metadataLib.missions);
		this.BindingSourceArray(metadata["playerLevels"], metadataLib.playerLevels);
		this.BindingSourceArray(metadata["skins"], metadataLib.skins);
		this.BindingSourceArray(metadata["shopItems"], metadataLib.shopItems);
		this.BindingSourceArray(metadata["shopPrices"], metadataLib.shopPrices);
		this.BindingSourceArray(metadata["turnTable"], metadataLib.turnTable);
		this.BindingSourceArray(metadata["rewardBox"], metadataLib.rewardBox);


		return metadataLib;
	}

	private void
	    BindingSourceArray<T>(
	        LitJson.JsonData source,
	        IList<T> targetList)
		where T : RawDefBased
	{
		// Binding is by position: element i of the JSON array goes to record i, and only when both
		// counts match. Otherwise no record's __SourceData__ is set.
		if (source == null && targetList == null)
		{
			return;
		}
		if (source.Count != targetList.Count)
		{
			return;
		}
		for (var i=0; i<source.Count; ++i)
		{
			targetList[i].__SourceData__ = source[i];
		}
	}

	private IDictionary<int, A>
	    ToIdDictionary<A>(
	        IEnumerable<A> list)
		where A : BasedDef
	{
		// A duplicate Id makes Add throw; the sorted dictionary orders the values by Id.
		IDictionary<int, A> dict =
			new SortedDictionary<int, A>();
		foreach (var item in list)
		{
			dict.Add(item.Id, item);
		}
		return dict;
	}

	private MissionDef
	    ParseRawMissionDef(
	        LitJson.JsonData metadata)
	{
		var missionDef = new MissionDef();
		var startBalls = new List<MissionStartBall>();
		
		// Checks the key pairs ball_1 through ball_19 by substring search in the mission's
		// re-serialized JSON. Both keys must appear and both values must be positive. For example,
		// ball_2_id 3 with ball_2_weight 50 adds MissionStartBall(3, 50).
		for (var i = 1; i < 20; i++)
		{
			var ballId = "ball_" + i + "_id";
			var ballWeight = "ball_" + i + "_weight";
			var json = metadata.ToJson();
			if (json.Contains(ballId) == true &&
			    json.Contains(ballWeight) == true)
			{
				var id = LitJsonUtils.ToInt32(metadata[ballId]);
				var weight = LitJsonUtils.ToInt32(metadata[ballWeight]);
				if (id > 0 && weight > 0)
				{
					startBalls.Add(new MissionStartBall(id, weight));
				}
			}
		}

		missionDef.StartBalls = startBalls;
		missionDef.Id = LitJsonUtils.ToInt32(metadata["id"]);
		missionDef.GoalBallId = LitJsonUtils.ToInt32(metadata["goalBallId"]);
		missionDef.LowBallId = LitJsonUtils.ToInt32(metadata["lowBallId"]);
		// Every mission shares this one array instance, so it must already hold the file's ratios
		// when missions are parsed.
		missionDef.SizeRatiosAsc = ballSizeRatios_;
		return missionDef;
	}


	// 调试输出结果
	private void
	    Dump()
	{
		// Outside debug builds nothing is built or logged.
		if (Debug.isDebugBuild == false)
		{
			return;
		}
		var sb = new StringBuilder();
		sb.Append("[Metadata] Dump \n");

		
		sb.Append("#################  nMissionDefs ################# \n");
		sb.Append(CollectionUtils.ToString(nMissionDefs, "\n"));
		sb.Append("\n\n");

		sb.Append("#################  GameOptions Value ################# \n");
		sb.Append(CollectionUtils.ToString(gameOptionsValues_, "\n"));
		sb.Append("\n\n");

		sb.Append("#################  GameOptions Obj ################# \n");
		sb.Append(ObjectUtils.ToStringReflection(gameOptions_));
		sb.Append("\n\n");
		
		sb.Append("#################  Balls ################# \n");
		sb.Append(CollectionUtils.ToString(balls_, "\n"));
		sb.Append("\n\n");

		sb.Append("#################  BallSizes ################# \n");
		sb.Append(CollectionUtils.ToString(ballSizeRatios_, ","));
		sb.Append("\n\n");

		sb.Append("#################  PlayerLevelDefs ################# \n");
		sb.Append(string.Format("lowPlayerLevel = {0}, highPlayerLevel = {1}\n", lowPlayerLevel_, hightPlayerLevel_));
		sb.Append(CollectionUtils.ToString(playerLevelDef.Values, "\n"));
		sb.Append("\n\n");

		// The output goes out as two log messages; setting Length to 0 reuses the builder for the
		// second one.
		Debug.Log(sb);
		sb.Length = 0;

		sb.Append("#################  Skins ################# \n");
		sb.Append(CollectionUtils.ToString(skins_.Values, "\n"));
		sb.Append("\n\n");
		
		sb.Append("#################  ShopItems ################# \n");
		sb.Append(CollectionUtils.ToString(shopItems_.Values, "\n"));
		sb.Append("\n\n");

		sb.Append("#################  ShopPrices ################# \n");
		sb.Append(CollectionUtils.ToString(shopPrice_, "\n"));
		sb.Append("\n\n");

		sb.Append("#################  TurnTable ################# \n");
		sb.Append(CollectionUtils.ToString(turnTable_.Values, "\n"));
		sb.Append("\n\n");
		
		sb.Append("#################  keyBox ################# \n");
		sb.Append(CollectionUtils.ToString(rewardBox_.Values, "\n"));
		sb.Append("\n\n");
		Debug.Log(sb);
	}
}
