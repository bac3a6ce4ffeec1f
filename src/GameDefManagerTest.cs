/*
 * Debug harness for a scene: Start fetches GameDefManager, GSLogReportTests and the context
 * dispatcher from the container and can wire a TestMission button. OnGUI draws a column of buttons
 * that log definition lookups, fire ad and settings events, switch locales and try BeanUtils
 * copies. Results go to the Unity console through Debug.Log.
 */
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;
using UnityEngine.UI;

public class GameDefManagerTest : MonoBehaviour
{
	public GameObject Canvas;
	public Button TestMissionButton;

	GameDefManager _gameDefManager;
	IEventDispatcher _eventDispatcher;

	public GSLogReportTests GSLogReportTests { get; set; }

	void Start()
	{
		var go = GameObject.FindWithTag("MainCamera");
		// These fields are filled by container lookups, not by Inject, so Start must run after the
		// context holding these bindings exists.
		_gameDefManager = StrangeIocUtils.GetInstance<GameDefManager>();
		GSLogReportTests = StrangeIocUtils.GetInstance<GSLogReportTests>();
		_eventDispatcher = StrangeIocUtils.GetInstance<IEventDispatcher>(ContextKeys.CONTEXT_DISPATCHER);

		if (Canvas != null)
		{
			// Builds a button at runtime under Canvas from Button, RectTransform and Image, plus a
			// child named Text that is found again by that name to set its label.
			var btnGo = new GameObject("TestMissionButton",
				typeof(Button), typeof(RectTransform), typeof(Image));
			btnGo.GetComponent<RectTransform>().localScale = Vector3.one;
			btnGo.transform.localScale = Vector3.one;
			btnGo.transform.SetParent(Canvas.transform);
			var btn = btnGo.GetComponent<Button>();
			new GameObject("Text", typeof(RectTransform), typeof(Text)).transform.SetParent(btnGo.transform);
			btn.transform.Find("Text").GetComponent<Text>().text = "TestMission";
			btn.onClick.AddListener(BtnTestMission);
		}
		if (TestMissionButton != null)
		{
			// An inspector-assigned button gets the same handler, so both buttons can exist
			// together.
			TestMissionButton.onClick.AddListener(BtnTestMission);
		}
	}
	
	

	void OnGUI()
	{
		const int window_x = 100;
		const int window_y = 100;
		const int x = 0;
		const int y = 60;
		const int width = 150;
		const int hight = 50;
		// curx and cury restart at 100 on every OnGUI call, and cury grows by 60 before each
		// button, so buttons stack at y 160, 220, 280 and so on, with x fixed at 100.
		var curx = window_x;
		var cury = window_y;
		
		//关卡-获取球尺寸
		if (GUI.Button(new Rect(curx+=x,cury+=y,width,hight), "关卡-获取球尺寸")) {
			BtnTestMission();
		}
		
		if (GUI.Button(new Rect(curx+=x,cury+=y,width,hight), "玩家等级")) {
			BtnTestPlayerLevel();
		}
		
		if (GUI.Button(new Rect(curx+=x,cury+=y,width,hight), "商店")) {
			BtnTestShop();
		}
		
		if (GUI.Button(new Rect(curx+=x,cury+=y,width,hight), "Test Ads Event")) {
			GSLogReportTests.TestAds();
		}

		if (GUI.Button(new Rect(curx += x, cury += y, width, hight), "Show Ads"))
		{
			// nameof keeps the callback name string in step with onAdRewared if that method is
			// renamed.
			ToponAdManager.Instance.ShowVideo(EventSource.ShopBuy, gameObject, nameof(onAdRewared));
		}
		
		if (GUI.Button(new Rect(curx+=x,cury+=y,width,hight), "设置-获取选项列表")) {
			_eventDispatcher.Dispatch("Setting_GetItemValues");
		}
		
		if (GUI.Button(new Rect(curx+=x,cury+=y,width,hight), "设置-local-zhcn")) {
			_eventDispatcher.Dispatch("Setting_SetItemValueReq", new object[] { SettingItemType.SettingLocale, Locale.SIMPLIFIED_CHINESE });
		}
		
		if (GUI.Button(new Rect(curx+=x,cury+=y,width,hight), "设置-local-en")) {
			_eventDispatcher.Dispatch("Setting_SetItemValueReq", new object[] { SettingItemType.SettingLocale, Locale.ENGLISH });
		}
		
		if (GUI.Button(new Rect(curx+=x,cury+=y,width,hight), "设置-sound")) {
			// Random.Range with float bounds gives a value from 0 to 1, cast to double before
			// dispatch; SoundMusic and SoundEffect each get their own draw.
			_eventDispatcher.Dispatch("Setting_SetItemValueReq", new object[] { SettingItemType.SoundMusic, (double)Random.Range(0f, 1f) });
			_eventDispatcher.Dispatch("Setting_SetItemValueReq", new object[] { SettingItemType.SoundEffect, (double)Random.Range(0f, 1f) });
		}
		
		if (GUI.Button(new Rect(curx+=x,cury+=y,width,hight), "I18n")) {
			var messageSourceAccessor = StrangeIocUtils.GetInstance<MessageSourceAccessor>();
			var locales = new[]{Locale.SIMPLIFIED_CHINESE, Locale.TRADITIONAL_CHINESE, Locale.ENGLISH};
			var codes = new[]{R.strings.common_collect, R.strings.common_collect_ad};
			foreach (var code in codes)
			{
				foreach (var locale in locales)
				{
					// SetLocale changes the current locale for the next lookup, and after both
					// loops the last one set, English, stays in effect.
					LocaleContextHolder.SetLocale(locale);
					var message = messageSourceAccessor.GetMessage(code);
					Debug.Log($"[i18n] {locale} -- {code} -- {message}");
				}
				
			}
		}
		
		if (GUI.Button(new Rect(curx+=x,cury+=y,width,hight), "BeanUtils")) {
			RawDefMission raw = new RawDefMission();
			raw.id = 66;
			raw.goalBallId = 88;
			MissionDef source = new MissionDef();
			
			// Hands the RawDefMission with id 66 and goalBallId 88 and an empty MissionDef to
			// BeanUtils.CopyProperties, then logs the MissionDef to show the result.
			BeanUtils.CopyProperties(raw, source, true);
			Debug.Log("[TEST] BeanUtils"+source);

		}
		
		if (GUI.Button(new Rect(curx+=x,cury+=y,width,hight), "BeanUtils2")) {
			var jsonObject = LitJson.JsonMapper.ToObject("{\"id\":1}");
			MissionDef raw = new MissionDef();
			
			// Same check, with a LitJson JsonData holding only id 1 as the first argument.
			BeanUtils.CopyProperties(jsonObject, raw, true);
			Debug.Log("[TEST] BeanUtils2"+raw);
		}
	}

	/// <summary>
	/// Its name is passed as a string to ShowVideo in OnGUI, and no shown code calls it directly.
	/// </summary>
	void onAdRewared()
	{
		Debug.Log("[TEST] onAdRewared");
	}

	void BtnTestMission()
	{
		// The int overload of Random.Range excludes its upper bound, so missionId runs from 1 to
		// 19.
		var missionId = Random.Range(1,20);
		var missionDef = _gameDefManager.GetMissionDef(missionId);
		
		
		// Builds a weighted pick from StartBalls here and logs it beside RandomMissionStartBall
		// for comparison; both picks are random, so they need not match.
		var tmpRandom = new IntWeightGroupRandom<int>();
		foreach (var startBall in missionDef.StartBalls)
		{
			tmpRandom.AddItem(startBall.Weight, startBall.BallId);
		}
		var startBall1 = tmpRandom.Next();
		var startBall2 = _gameDefManager.RandomMissionStartBall(missionId);
		
		var sb = new System.Text.StringBuilder();
		sb.Append($"missionId = {missionId}");
		sb.Append($"\n\tmissionDef = {missionDef}");
		sb.Append($"\n\tstartBall1 = {startBall1}, startBall2 = {startBall2}");
		// Logs GetBallSizeRatio for ball ids 1 through 19.
		for (int ballId = 1; ballId < 20; ballId++)
		{
			var sizeRatio = missionDef.GetBallSizeRatio(ballId);
			sb.Append($"\n\tballId = {ballId}, sizeRatio = {sizeRatio}");
		}
		
		Debug.Log(sb);
	}
	
	void BtnTestShop()
	{
		var sb = new System.Text.StringBuilder();
		sb.Append($"\nGetShopItemDefById = {_gameDefManager.GetShopItemDefById(1001)}, ");
		sb.Append($"\nGetShopPriceDefByTypeAndBuy = {_gameDefManager.GetShopPriceDefByTypeAndBuy(1,3)}, ");
		sb.Append($"\nGetSkinDefById = {_gameDefManager.GetSkinDefById(1003)}, ");
		Debug.Log(sb);
	}
	
	void BtnTestPlayerLevel()
	{
		// The list mixes a negative value with values up to 1000, so the log shows what
		// GetPlayerLevelDef returns across that spread.
		var levelArr = new[]{-100, 1,10,100,1000};
		var sb = new System.Text.StringBuilder();
		for (var i = 0; i < levelArr.Length; i++)
		{
			var level = levelArr[i];
			var levelDef = _gameDefManager.GetPlayerLevelDef(level);
			sb.Append($"\n\tlevel = {level}, levelDef = {levelDef}");
		}
		Debug.Log(sb);
	}
}
