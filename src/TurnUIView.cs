/*
 * Drives a six-slot prize wheel screen. Init caches child objects by fixed hierarchy paths and
 * wires the buttons, so it must run before any other member. Clicks only raise dispatcher events.
 * Other code answers through PlayAnimationTurn, SetGiftBoxImg, SetYetTimesTxt and SetBtnAdState.
 * Update steps the glowing border every half second. While a draw is active, Update also turns the
 * wheel with falling speed and dispatches Event_TurnComplete once the wheel stops.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using System;
using UnityEngine.UI;

public class TurnUIView:View
{
	[Inject] public IEventDispatcher dispatcher{ get; set; }
	[Inject] public GameDefManager GameDefManager { get; set; }
	[Inject] public GameOptions GameOptions { get; set; }

	/// <summary>
	/// Dispatched with a payload of "free" or "ad", chosen by which button label is currently
	/// active.
	/// </summary>
	internal const string Event_OnClickDrawBtn = "Event_OnClickDrawBtn";
	internal const string Event_TurnComplete = "Event_TurnComplete";
	internal const string Event_OnClickGiftBtn = "Event_OnClickGiftBtn";
	internal const string Event_CheckTurnTimes = "Event_CheckTurnTimes";
	internal const string Event_CheckTurnAdBtnState = "Event_CheckTurnAdBtnState";
	internal const string Event_CloseTurnUI = "Event_CloseTurnUI";
	/// <summary>
	/// changeTime, timer and turnCount only drive the border glow, not the wheel spin.
	/// </summary>
	float changeTime = 0.5f;//变化的时间间隔
	float timer ;
	int turnCount = 0;//转动次数
	/// <summary>
	/// PlayAnimationTurn overwrites this before a spin starts, so it never shapes a real draw.
	/// </summary>
	float turnSpeed = Mathf.Sqrt(1980.0001f) - 0.15f;//初始速度
	/// <summary>
	/// Set by PlayAnimationTurn and cleared in Update. While it is true, draw clicks are ignored.
	/// </summary>
	bool isDraw = false;	
	/// <summary>
	/// Speed lost per frame, in degrees, so the length of a spin is counted in frames, not seconds.
	/// </summary>
	float acceSpeed = 0.3f;
	GameObject borderObj;
	GameObject clickBtnObj;
	GameObject turnObj;
	GameObject turnValueConObj;
	GameObject turnValueItemPrefabs;
	GameObject turnTimesBarValueObj;
	GameObject giftBtnObj;
	GameObject turnGiftIconObj;
	GameObject turnTimesTextObj;
	GameObject turnTimesEnoughTextObj;
	GameObject closeBtn;
	GameObject timesExplainText;
	internal void Init()
	{
		borderObj = this.gameObject.transform.Find ("ScreenAdaption_TurnUI_Center/TurnLightBg/TurnBorder").gameObject;
		clickBtnObj = this.gameObject.transform.Find ("ScreenAdaption_TurnUI_Center/TurnLightBg/TurnBtn").gameObject;
		turnObj = this.gameObject.transform.Find ("ScreenAdaption_TurnUI_Center/TurnLightBg/Turn").gameObject;
		turnValueConObj = this.gameObject.transform.Find ("ScreenAdaption_TurnUI_Center/TurnLightBg/TurnValueCon").gameObject;
		turnValueItemPrefabs = Util.GetObjPrefabs ("TurnValueItem","MyPrefabs/TurnUI/TurnValueItem");
		turnTimesBarValueObj = this.gameObject.transform.Find ("ScreenAdaption_TurnUI_Center/TurnLightBg/TurnTimesBar/BarBg/BarValue").gameObject;
		giftBtnObj = this.gameObject.transform.Find ("ScreenAdaption_TurnUI_Center/TurnLightBg/ReceiveBtn/TurnBtnBg").gameObject;
		turnGiftIconObj = this.gameObject.transform.Find ("ScreenAdaption_TurnUI_Center/TurnLightBg/TurnTimesBar/TurnGiftIcon").gameObject;
		turnTimesTextObj = this.gameObject.transform.Find ("ScreenAdaption_TurnUI_Center/TurnLightBg/TurnTimesBar/TimesText").gameObject;
		turnTimesEnoughTextObj =this.gameObject.transform.Find ("ScreenAdaption_TurnUI_Center/TurnLightBg/TurnTimesBar/TimesEnoughText").gameObject;
		closeBtn =  this.gameObject.transform.Find ("ScreenAdaption_TurnUI_LeftUp/CloseTurnUIBtn").gameObject;
		this.timesExplainText =  this.gameObject.transform.Find ("ScreenAdaption_TurnUI_Center/TurnLightBg/TimesExplainText").gameObject;
		// The draw and close buttons get a Button added here, while the gift button must already
		// carry one, since it is fetched with GetComponent.
		clickBtnObj.AddComponent<Button> ().onClick.AddListener (OnClickDrawButton);
		this.giftBtnObj.GetComponent<Button> ().onClick.AddListener (OnGiftClickBtn);
		// Starts the counter text at the full box count; SetGiftBoxImg later replaces it with the
		// number of spins still needed.
		this.turnTimesTextObj.GetComponent<I18nedText>().SetParams(GameOptions.Turn_GiftBoxMaxTimes);
		closeBtn.AddComponent<Button> ().onClick.AddListener (OnClickCloseBtn);
	}
	public override void ShowVisible (bool isOn)
	{
		// Showing the screen asks listeners to push the spin count and the free or ad state back
		// into SetYetTimesTxt and SetBtnAdState.
		base.ShowVisible (isOn);
		if (isOn)
		{
			dispatcher.Dispatch (Event_CheckTurnTimes);
			dispatcher.Dispatch (Event_CheckTurnAdBtnState);
		}
		if (!isOn)
		{
			//打开banner 广告
			ToponAdManager.Instance.reshowBannerAd ();
		}
	}
	void OnClickCloseBtn()
	{
		dispatcher.Dispatch (Event_CloseTurnUI);
	}
	void Update()
	{
		if (Time.time - timer >= changeTime)
		{
			timer = Time.time;
			// turnCount runs 0, 1, 2, 3, so the border turns to 0, 15, 30 and 45 degrees and then
			// wraps.
			LightBorderChange(turnCount * 15);
			turnCount ++;
			if (turnCount >= 4) {
				turnCount = 0;
			}
		}
		if (isDraw) {
			turnObj.transform.Rotate (Vector3.back * turnSpeed);
			// The zero check comes before the decrement. After the speed clamps to 0, the next
			// frame rotates by nothing and then ends the draw, so Event_TurnComplete fires once,
			// one frame after the wheel halts.
			if (turnSpeed == 0)
			{
				isDraw = false;
				dispatcher.Dispatch (Event_TurnComplete);
			}
			turnSpeed -= acceSpeed;
			if (turnSpeed < 0)
			{
				turnSpeed = 0;
			}
		}
	}
	///初始化转盘文字
	internal void InitTurnValueItems()
	{
		// Items take ids 1 to 6 and child indexes 0 to 5, 60 degrees apart. GetTurnItemPos
		// relies on the container holding only these children, in this order.
		int count = 6; 
		for (int i = 0; i < count; i++) 
		{
			///读取道具ID
			TurnTableDef tabledef = this.GameDefManager.GetTurnItemValueById (i+1);
			GameObject itemObj = UnityEngine.Object.Instantiate<GameObject> (turnValueItemPrefabs);
			///item图标
			Sprite icon = Util.GetPrefabSprite (tabledef.ShowImg, "Sprite/" + tabledef.ShowImg);
			itemObj.transform.Find ("ItemIcon").GetComponent<Image> ().sprite = icon;
			itemObj.transform.Find ("ItemIcon").GetComponent<Image>().SetNativeSize();
			///item数量
			itemObj.transform.Find ("ItemNumText").GetComponent<Text> ().text = tabledef.Number.ToString();
			// The plain number written above is replaced by localized parameter text for this
			// type.
			if (tabledef.Type == 4) //适配关卡特殊处理 
			{
				itemObj.transform.Find ("ItemNumText").gameObject.AddComponent<I18nedText> ().MessageCode = "TriangleUI_TriangleLevel";
				itemObj.transform.Find ("ItemNumText").gameObject.GetComponent<I18nedText> ().isParamText = true;
				itemObj.transform.Find ("ItemNumText").gameObject.GetComponent<I18nedText> ().SetParams (tabledef.Number.ToString ());
			}
			itemObj.transform.SetParent (turnValueConObj.transform);
			itemObj.transform.localScale = Vector3.one;
			itemObj.transform.localPosition = Vector3.zero;
			itemObj.transform.localEulerAngles = new Vector3 (0, 0, i * 60);
		}
	}
	#region  领取次数礼物
	///领取礼盒次数
	internal void SetGiftBoxImg(int count)
	{

		// count is cast to float so the ratio is not cut off by integer division. For example, a
		// max of 10 and a count of 4 give a fill of 0.4 and show 6 spins still needed.
		float curprecent = (float)count / this.GameOptions.Turn_GiftBoxMaxTimes;
		///足量时候隐藏 继续抽取文本提示
		if (count >= this.GameOptions.Turn_GiftBoxMaxTimes) {
			this.turnTimesEnoughTextObj.SetActive (true);
			this.turnTimesTextObj.SetActive (false);
		} else {
			this.turnTimesEnoughTextObj.SetActive (false);
			this.turnTimesTextObj.SetActive (true);
			this.turnTimesTextObj.GetComponent<I18nedText>().SetParams(this.GameOptions.Turn_GiftBoxMaxTimes - count);
		}
		// Counts above the max would overfill the bar. For example, 12 out of 10 gives 1.2, which
		// is clamped to 1.
		if (curprecent > 1) {
			curprecent = 1;
		}
		turnTimesBarValueObj.GetComponent<Image> ().fillAmount = curprecent;
		///领取礼盒按钮
		if (count >= this.GameOptions.Turn_GiftBoxMaxTimes) {
			this.giftBtnObj.GetComponent<Button> ().enabled = true;
			this.giftBtnObj.GetComponent<Image> ().color = Color.white;
		} else {
			this.giftBtnObj.GetComponent<Button> ().enabled = false;
			this.giftBtnObj.GetComponent<Image> ().color = Color.gray;
		}
	}
	void OnGiftClickBtn()
	{
		dispatcher.Dispatch (Event_OnClickGiftBtn);
	}
	#endregion
	///外框发光
	void LightBorderChange(float MiddleAng)
	{
		borderObj.transform.localEulerAngles = new Vector3 (0,0,MiddleAng);
	}
	///点击抽奖按钮
	void OnClickDrawButton()
	{
		if (!isDraw) {
			// The active label, set by SetBtnAdState, decides whether the draw is sent as free or
			// ad.
			if(clickBtnObj.transform.Find ("TurnBtnFreeText").gameObject.activeSelf)
			{
				dispatcher.Dispatch (Event_OnClickDrawBtn,"free");
			}else
			{
				dispatcher.Dispatch (Event_OnClickDrawBtn,"ad");
			}
		}
	}
	///设置转动结果
	internal void PlayAnimationTurn(int result)
	{
		Debug.Log ("当前转盘转到的ID:"+result);
		// Result runs from 1 to 6. The wheel stops at z = (result - 1) * 60, the same angle
		// InitTurnValueItems gives that item.
		turnSpeed = GetNeedSpeed((result - 1) * 60);
		isDraw = true;
	}
	float GetNeedSpeed(float needAngle)
	{
		float currAngle = turnObj.transform.localEulerAngles.z;
		// The launch speed comes from the angle still to turn. That is 360 minus the gap from the
		// current z to the target, times twice acceSpeed, plus a fixed 360*6. Half of acceSpeed is
		// then subtracted. For example, z = 0 and a target of 60 give sqrt(2160 + 300 * 0.6) -
		// 0.15, about 48.2 degrees per frame.
		return Mathf.Sqrt(360*6 + (360 - (needAngle - currAngle)) * acceSpeed*2) - acceSpeed / 2;
	}
	///获取特定转盘结果的坐标  id 1 -6
	internal Vector3 GetTurnItemPos(int idOrder)
	{
		// Child index is the id minus one, so id 1 reads child 0. An id outside 1 to 6 throws.
		return turnValueConObj.transform.GetChild (idOrder-1).Find ("ItemIcon").position;
	}
	///获取礼品盒坐标
	internal Vector3 GetGiftBoxPos()
	{
		return this.turnGiftIconObj.transform.position;
	}
	#region  每日抽奖次数
	///设置按钮状态
	internal void SetYetTimesTxt(int clickTimes)
	{
		// Disabled once the count reaches Turn_DailyTimes, so a day has at most that many spins.
		if(clickTimes >= this.GameOptions.Turn_DailyTimes)
		{
			this.clickBtnObj.GetComponent<Button> ().enabled = false;
			this.clickBtnObj.transform.Find ("TurnBtnBg").GetComponent<Image> ().color = Color.gray;
			this.timesExplainText.SetActive (true);
		}else
		{
			this.clickBtnObj.GetComponent<Button> ().enabled = true;
			this.clickBtnObj.transform.Find ("TurnBtnBg").GetComponent<Image> ().color = Color.white;
			this.timesExplainText.SetActive (false);
		}
	}
	///设置按钮广告 还是 免费状态
	internal void SetBtnAdState(int timestamp)
	{
		// The free label shows only when the elapsed time is strictly greater than Turn_FreeMin *
		// 60. For example, with Turn_FreeMin 5, a gap of exactly 300 still shows the ad label.
		if (Util.GetTimeStamp () - timestamp > (this.GameOptions.Turn_FreeMin * 60)) {
			this.clickBtnObj.transform.Find ("TurnBtnText").gameObject.SetActive (false);
			this.clickBtnObj.transform.Find ("TurnBtnFreeText").gameObject.SetActive (true);
		} else {
			this.clickBtnObj.transform.Find ("TurnBtnText").gameObject.SetActive (true);
			this.clickBtnObj.transform.Find ("TurnBtnFreeText").gameObject.SetActive (false);
		}
	}
	#endregion
}
