/*
 * Drives the withdrawal panel: a row of amount options, a rule-agreement toggle, an info form, a
 * success screen, a history list and floating tips. Init must run first; the mediator calls it on
 * registration, and it finds every child object by path, loads prefabs and adds Buttons with click
 * handlers. Clicks become string events on the injected dispatcher, and the mediator answers by
 * calling the internal methods back with model data. choiceNumInt holds the selected option index,
 * which the mediator reads to pick the amount.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine.UI;
using Mmo;
using Tower;
using strange.extensions.dispatcher.api;

public class BoxTxUIView : View
{
    [Inject]
    public IEventDispatcher dispatcher { get; set; }


    /// <summary>
    /// Event names raised on this view's dispatcher; the mediator registers one handler for each of
    /// these six.
    /// </summary>
    internal const string Event_OnClickCloseBtn = "Event_OnClickCloseBtn";
    internal const string Event_ResetInfo = "Event_ResetInfo";
    internal const string Event_OnClickHistoryBtn = "Event_OnClickHistoryBtn";
    internal const string Event_OnClickGetNowCoinBtn = "Event_OnClickGetNowCoinBtn";
    internal const string Event_OnClickLookUserRule = "Event_OnClickLookUserRule";

    internal const string Event_OnClickSendOrderBtn = "Event_OnClickSendOrderBtn";
    

    /// <summary>
    /// 返回到当前Canvans页面
    /// </summary>
    GameObject CloseBtnObj;
    /// <summary>
    /// 顶部CurTriangleNumText对象
    /// </summary>
    GameObject CurTriangleNumTextObj;
    /// <summary>
    /// 滑动选择数值父物体对象
    /// </summary>
    GameObject ContentObj;
    /// <summary>
    /// 滑动数值的物体预制体对象
    /// </summary>
    GameObject TriangleItemFabs;
    /// <summary>
    /// Prefab for one row of the history list, loaded in Init.
    /// </summary>
    GameObject TriangleHistoryItemFabs;
    /// <summary>
    /// 用户协议展开 收起 对象
    /// </summary>
    GameObject UserRuleSmallBgObj;
    /// <summary>
    /// 历史提现点击对象
    /// </summary>
    GameObject TriangleHistoryObj;
    /// <summary>
    /// 立即提现按钮对象
    /// </summary>
    GameObject GetBtnObj;

    /// <summary>
    /// Tips的Fabs
    /// </summary>
    GameObject TipsFabs;

    /// <summary>
    /// Tips的Back Con
    /// </summary>
    GameObject TipsCon;

    /// <summary>
    /// 点击用户协议按钮打开用户协议yy
    /// </summary>
    GameObject UserRuleBtnObj;

    /// <summary>
    /// 填写信息父物体
    /// </summary>
    GameObject InfoCon;
    /// <summary>
    /// 显示提示信息
    /// </summary>
    GameObject InfoConNameText;

    /// <summary>
    /// 支付宝账户
    /// </summary>
    public  GameObject alipayAccountInput;
    /// <summary>
    /// 真实姓名
    /// </summary>
    public GameObject nameInput;
    /// <summary>
    /// 手机
    /// </summary>
    public GameObject phoneNumInput;
    /// <summary>
    /// 確定按鈕 點擊
    /// </summary>
    GameObject SureBtn;



    /// <summary>
    /// 请求成功,显示请用户联系方式
    /// </summary>
    GameObject GetSuccCon;
    /// <summary>
    /// 请求成功 订单号文本
    /// </summary>
    GameObject YourOderNumText;
    /// <summary>
    /// 请求成功 账户文本
    /// </summary>
    GameObject SmallNumNumText;


    /// <summary>
    /// 历史记录列表
    /// </summary>
    GameObject HistoryMaskCon;
    /// <summary>
    /// Backdrop that is shown and hidden together with HistoryMaskCon.
    /// </summary>
    GameObject HistoryBg;


    /// <summary>
    /// 历史子界面关闭物体
    /// </summary>
    GameObject CloseHistoryObj;
    /// <summary>
    /// 没历史记录了的物体
    /// </summary>
    GameObject NoHistoryObj;
    /// <summary>
    /// 滑动界面 物体
    /// </summary>
    GameObject ScollRectObj;
    /// <summary>
    /// 滑动界面的Content
    /// </summary>
    GameObject ScollRectContentObj;

    /// <summary>
    /// Text color of the chosen item. It is public so BoxTxItem can read it on click, and it is
    /// only set once Init has run.
    /// </summary>
    public Color choiceTextUIColor;
    /// <summary>
    /// Text color of items that are not chosen.
    /// </summary>
    Color outTextUIColor;


 
    /// <summary>
    /// Index into wallet.withdrawalOpts of the chosen amount. It matches child order, because items
    /// are built in list order and each gets id = i.
    /// </summary>
    public int choiceNumInt;
    //初始化
    internal void Init()
    {
        ColorUtility.TryParseHtmlString("#F57D20", out choiceTextUIColor);
        ColorUtility.TryParseHtmlString("#87501A", out outTextUIColor);

        TipsFabs = Util.GetObjPrefabs("TipsText", "MyPrefabs/TopUI/TipsText");
        TriangleHistoryItemFabs = Util.GetObjPrefabs("TriangleHistoryItem", "MyPrefabs/TriangleUI/TriangleHistoryItem");

        // Transform.Find returns null for a path that does not exist, so a renamed child makes the
        // .gameObject access here throw.
        CloseBtnObj = gameObject.transform.Find("ScreenAdaption_Triangle_LeftUp").Find("BackBtn").gameObject;
        GameObject ScreenAdaption_Triangle_CenterObj = gameObject.transform.Find("ScreenAdaption_Triangle_Center").gameObject;
        CurTriangleNumTextObj = ScreenAdaption_Triangle_CenterObj.transform.Find("TriangleNumCon").Find("CurTriangleNumText").gameObject;
        ContentObj = ScreenAdaption_Triangle_CenterObj.transform.Find("Scroll View").Find("Viewport").Find("Content").gameObject;
        UserRuleSmallBgObj = ScreenAdaption_Triangle_CenterObj.transform.Find("UserRuleCon").Find("RightBg").gameObject;

        TriangleHistoryObj = ScreenAdaption_Triangle_CenterObj.transform.Find("TriangleNumCon").Find("TriangleHistory").gameObject;
        GetBtnObj = ScreenAdaption_Triangle_CenterObj.transform.Find("GetBtn").gameObject;
        TipsCon = ScreenAdaption_Triangle_CenterObj.transform.Find("TipsCon").gameObject;
        UserRuleBtnObj = ScreenAdaption_Triangle_CenterObj.transform.Find("UserRuleCon").Find("RuleBtn").gameObject;
        //填写用户信息
        InfoCon = ScreenAdaption_Triangle_CenterObj.transform.Find("InfoCon").gameObject;
        InfoConNameText = InfoCon.transform.Find("Name").gameObject;
        alipayAccountInput = InfoCon.transform.Find("DownBg").Find("NumNum").gameObject;
        nameInput = InfoCon.transform.Find("DownBg").Find("TrueName").gameObject;
        phoneNumInput = InfoCon.transform.Find("DownBg").Find("PhoneNum").gameObject;
        SureBtn = InfoCon.transform.Find("SureBtn").gameObject;

        //用户申请成功背景对象
        GetSuccCon = ScreenAdaption_Triangle_CenterObj.transform.Find("GetSuccCon").gameObject;
        YourOderNumText = GetSuccCon.transform.Find("CenterBg").Find("YourOderNumText").gameObject;
        SmallNumNumText = GetSuccCon.transform.Find("CenterBg").Find("SmallNumNumText").gameObject;



        HistoryMaskCon= gameObject.transform.Find("ScreenAdaption_Triangle_Center_History").Find("HistooryCon").gameObject;
        HistoryBg = gameObject.transform.Find("HistoryBg").gameObject;
        CloseHistoryObj = HistoryMaskCon.transform.Find("CloseBtn").gameObject;
        NoHistoryObj = HistoryMaskCon.transform.Find("NoHistoryTipsText").gameObject;
        ScollRectObj = HistoryMaskCon.transform.Find("ValueBg").Find("Scroll View").gameObject;
       ScollRectContentObj = ScollRectObj.transform.Find("Viewport").Find("Content").gameObject;

    
 
        TriangleItemFabs = Util.GetObjPrefabs("TriangleItem", "MyPrefabs/TriangleUI/TriangleItem");

            // Click wiring exists only from here on, so none of these objects reacts to clicks
            // before Init.
            CloseBtnObj.AddComponent<Button>().onClick.AddListener(OnClickCloseBtn);
          UserRuleSmallBgObj.AddComponent<Button>().onClick.AddListener(OnClickUserRuleSmallBgBtn);
            TriangleHistoryObj.AddComponent<Button>().onClick.AddListener(OnClickTriangleHistoryBtn);
            GetBtnObj.AddComponent<Button>().onClick.AddListener(OnClickGetBtn);
            UserRuleBtnObj.AddComponent<Button>().onClick.AddListener(OnClickUserRuleBtn);
        SureBtn.AddComponent<Button>().onClick.AddListener(OnClickInfoConSureOrderBtn);
        CloseHistoryObj.AddComponent<Button>().onClick.AddListener(OnClickCloseHistoryBtn);


    }
    public override void ShowVisible(bool value)
    {
        base.ShowVisible(value);
        if (value)
        {
            // Showing the panel raises Event_ResetInfo. The mediator answers by calling
            // SetTriangleValue with model.myEat, so each time the panel opens the values are
            // refilled and the choice goes back to the first item.
            dispatcher.Dispatch(BoxTxUIView.Event_ResetInfo);
        }
        if (value)
        {
            // While the panel is shown, the native ad view is cleared. On hide, if BoxGiftUI is
            // active, its native ad is shown again.
            ToponAdManager.Instance.CleanNativeAdView();
        }
        else
        {
            if (GameObject.FindGameObjectWithTag("CanvasUI").transform.Find("BoxGiftUI").gameObject.activeSelf)
            {
                GameObject adBg = GameObject.FindGameObjectWithTag("CanvasUI").transform.Find("BoxGiftUI").Find("BoxGiftUICenter").Find("DownCon").Find("ADCon").Find("bg").Find("adBg").gameObject;


                Canvas canvas = GameObject.FindGameObjectWithTag("CanvasUI").GetComponent<Canvas>();
                // The adBg rect is converted into Android screen space using the main camera, so
                // the native ad is placed over that slot.
                var rect = GuiUtils.GetRectInCanvas(adBg.GetComponent<RectTransform>(), canvas, UnityEngine.Camera.main,
                    GuiUtils.SpaceType.AndroidScreen
                );

                ToponAdManager.Instance.ShowNativeAd(EventSource.BoxConNative, rect);


            }


        }

    }//re end

 
    /// <summary>
    /// 
    /// 展开收起规则
    /// </summary>
    void OnClickUserRuleSmallBgBtn()
    {
        // Flips the Right child. Its active state stands for the user's agreement to the rules,
        // which OnClickGetBtn checks before a request.
        UserRuleSmallBgObj.transform.Find("Right").gameObject.SetActive(!UserRuleSmallBgObj.transform.Find("Right").gameObject.activeSelf);
    }

    void OnClickCloseBtn()
    {

        // Back closes the innermost open layer first: the success screen, then the info form. Only
        // when neither is open does it ask the mediator to hide the whole panel.
        if (GetSuccCon.activeSelf)
        {
            GetSuccCon.SetActive(false);
            return;
        }

        if (InfoCon.activeSelf)
        {
            InfoCon.SetActive(false);
            return;
        }

        dispatcher.Dispatch(BoxTxUIView.Event_OnClickCloseBtn);
    }
    //初始化数值内容
    internal void SetTriangleValue(ScBallGetMyEat myeat)
    {

        // The wallet balance is passed as a parameter to the localized header text.
        CurTriangleNumTextObj.GetComponent<I18nedText>().SetParams(myeat.wallet.balance.ToString());

        //初始化数值
        // A list of another length than the items built before is built anew; the old items leave
        // Content at once, as the first item is chosen below.
        if (ContentObj.transform.childCount != myeat.wallet.withdrawalOpts.Count)
        {
            // Destroy only takes effect at frame end. Detaching each item first makes childCount
            // drop at once, which lets this loop end.
            while (ContentObj.transform.childCount > 0)
            {
                GameObject oldItem = ContentObj.transform.GetChild(0).gameObject;
                oldItem.transform.SetParent(null);
                Destroy(oldItem);
            }
            for (int i = 0; i < myeat.wallet.withdrawalOpts.Count; i++)
            {
                PsBallKnapsackOpt opt = myeat.wallet.withdrawalOpts[i];
                GameObject obj = GameObject.Instantiate(TriangleItemFabs);
                obj.transform.Find("TriangleLevelText").GetComponent<I18nedText>().SetParams(opt.amount.ToString());

                // Type 0 is a plain option. Type 1 also shows NewUserTips, its Bg and the chosen
                // color. Any other type keeps the prefab's look.
                if (opt.type ==0)
                { 
                    obj.transform.Find("NewUserTips").gameObject.SetActive(false);
                    obj.transform.Find("Bg").gameObject.SetActive(false);
                    obj.transform.Find("TriangleLevelText").GetComponent<Text>().color = outTextUIColor;
                    obj.transform.Find("ChoiceImg").gameObject.SetActive(false);
                }
                else if (opt.type ==1)
                {
                    obj.transform.Find("NewUserTips").gameObject.SetActive(true);
                    obj.transform.Find("Bg").gameObject.SetActive(true);
                    obj.transform.Find("TriangleLevelText").GetComponent<Text>().color = choiceTextUIColor;
                    obj.transform.Find("ChoiceImg").gameObject.SetActive(false);
                }
           



                // Scale is reset after parenting, because SetParent keeps world scale by default.
                obj.transform.SetParent(ContentObj.transform);
                obj.transform.localScale = Vector3.one;
                // id is the option index i, the value ResetChoiceItem compares and choiceNumInt
                // later holds.
                obj.AddComponent<BoxTxItem>().id = i;
              
            }
        }
        else
        {
            //二次刷新数值
            for (int i = 0; i < ContentObj.transform.childCount; i++)
            {
                // When the count is unchanged, the items are reused: each is set to unchosen, then
                // its amount and NewUserTips are refreshed by index from the new data.
                ContentObj.transform.GetChild(i).transform.Find("Bg").gameObject.SetActive(false);
                ContentObj.transform.GetChild(i).transform.Find("TriangleLevelText").GetComponent<I18nedText>().SetParams(myeat.wallet.withdrawalOpts[i].amount.ToString());
                ContentObj.transform.GetChild(i).transform.Find("TriangleLevelText").GetComponent<Text>().color = outTextUIColor;
                ContentObj.transform.GetChild(i).transform.Find("ChoiceImg").gameObject.SetActive(false);
                if (myeat.wallet.withdrawalOpts[i].type == 0)
                {
                    ContentObj.transform.GetChild(i).transform.Find("NewUserTips").gameObject.SetActive(false);
                }
                else if (myeat.wallet.withdrawalOpts[i].type == 1)
                {
                    ContentObj.transform.GetChild(i).transform.Find("NewUserTips").gameObject.SetActive(true);
                }
                
            }
        }

        //重新刷选择
        ContentObj.transform.GetChild(0).transform.Find("Bg").gameObject.SetActive(true);
        // The first item is always selected here, which needs at least one option, since an empty
        // list leaves no child 0.
        ContentObj.transform.GetChild(0).transform.Find("TriangleLevelText").GetComponent<Text>().color = choiceTextUIColor;
        ContentObj.transform.GetChild(0).transform.Find("ChoiceImg").gameObject.SetActive(true);
        choiceNumInt = 0;


    }

    /// <summary>
    /// Clears the highlight on every item whose id differs; the clicked item has already
    /// highlighted itself. Example: with three items and id 2, items 0 and 1 are cleared and
    /// choiceNumInt becomes 2.
    /// </summary>
    public void ResetChoiceItem(int id)
    {
        for (int i = 0; i < ContentObj.transform.childCount; i++)
        {
                // Every child must carry BoxTxItem, which SetTriangleValue adds when it builds the
                // items.
                if (ContentObj.transform.GetChild(i).GetComponent<BoxTxItem>().id != id)
            {
              
                    ContentObj.transform.GetChild(i).transform.Find("Bg").gameObject.SetActive(false);
                    ContentObj.transform.GetChild(i).transform.Find("TriangleLevelText").GetComponent<Text>().color = outTextUIColor;
                    ContentObj.transform.GetChild(i).transform.Find("ChoiceImg").gameObject.SetActive(false);
                
            }
        }

        choiceNumInt = id;
    }



    void OnClickTriangleHistoryBtn()
    {
        dispatcher.Dispatch(BoxTxUIView.Event_OnClickHistoryBtn);
    }

    void OnClickGetBtn()
    {


        //如果是打开了状态，就请求
        if (UserRuleSmallBgObj.transform.Find("Right").gameObject.activeSelf)
        {
          
            // The request goes on only while the rules panel is expanded; otherwise a tip asks the
            // user to agree.
            dispatcher.Dispatch(BoxTxUIView.Event_OnClickGetNowCoinBtn);
            return;
        }
      
       

        DoTips("Triangle_Agree");

    }
 

   /// <summary>
   /// Spawns a tip from the prefab under TipsCon and starts its Animation. iTween moves it to
   /// position (0, 1, 0) over 1.2 s.
   /// </summary>
   internal void DoTips(string value)
    {
        GameObject TipsObj = GameObject.Instantiate(TipsFabs);
        TipsObj.GetComponent<I18nedText>().SetMessage(value);
        TipsObj.transform.SetParent(TipsCon.transform);
        TipsObj.transform.localScale = Vector3.one;
        TipsObj.transform.localPosition = Vector3.zero;
        // oncompletetarget is this view's gameObject, so iTween calls TipsOver by name on it with
        // the tip as parameter. Renaming TipsOver stops tips from being destroyed.
        iTween.MoveTo(TipsObj, iTween.Hash("position", new Vector3(0f, 1f, 0f), "easetype", iTween.EaseType.easeInQuad, "time", 1.2f, "oncomplete", "TipsOver", "oncompleteparams", TipsObj, "oncompletetarget", gameObject));

        TipsObj.GetComponent<Animation>().Play();
    }


    //设定个位移到0f,1.0f,0f的 移动时间为1.2秒的 移动消失动画（渐现渐隐）
    private void TipsOver(GameObject g)
    {
        GameObject.Destroy(g);
    }

    void OnClickUserRuleBtn()
    {
        dispatcher.Dispatch(BoxTxUIView.Event_OnClickLookUserRule);
    }

    internal void OnSureClickGetNowCoin(Model model)
    {
      

        InfoCon.SetActive(true);
        // Puts the chosen amount into the form header. It then empties the three fields and
        // enables their placeholders, so the form opens blank each time.
        InfoConNameText.GetComponent<I18nedText>().SetParams(model.myEat.wallet.withdrawalOpts[choiceNumInt].amount);

        alipayAccountInput.transform.Find("Placeholder").GetComponent<Text>().enabled = true;
        alipayAccountInput.GetComponent<InputField>().text = "";
        nameInput.transform.Find("Placeholder").GetComponent<Text>().enabled = true;
        nameInput.GetComponent<InputField>().text = "";
        phoneNumInput.transform.Find("Placeholder").GetComponent<Text>().enabled = true;
        phoneNumInput.GetComponent<InputField>().text = "";
        
    }
    void OnClickInfoConSureOrderBtn()
    {
        // Checks run in order and stop at the first failure, each with its own tip: account empty,
        // name empty, phone empty, then phone shorter than 11 characters. Only the length of the
        // phone text is tested.
        if (alipayAccountInput.GetComponent<InputField>().text == "")
        {
            DoTips("Triangle_PleaseInputNumNum");
            return;
        }
        if (nameInput.GetComponent<InputField>().text == "")
        {
            DoTips("Triangle_PleaseInputName");
            return;
        }
        if (phoneNumInput.GetComponent<InputField>().text == "")
        {
            DoTips("Triangle_PleaseInputPhoneNum");
            return;
        }
        if (phoneNumInput.GetComponent<InputField>().text.Length < 11)
        {
            DoTips("Triangle_TruePhoneNum");
            return;
        }


      

        dispatcher.Dispatch(BoxTxUIView.Event_OnClickSendOrderBtn);
    }

    internal void GetNowCoinBackSuccEndReset(PsKnapsackOrder data, Model model)
    {
        // After a successful order, the success screen replaces the form. The list is then
        // refreshed from model.myEat, which moves the choice back to the first item, and the order
        // id and account are filled in.
        GetSuccCon.SetActive(true);
        InfoCon.SetActive(false);
        SetTriangleValue(model.myEat);
        
        YourOderNumText.GetComponent<Text>().text = data.id.ToString();
        SmallNumNumText.GetComponent<I18nedText>().SetParams(data.alipayAccount);

    }


    /// <summary>
    /// 显示历史记录界面
    /// </summary>
    internal void SetGetNowCoinBackHistoryInfo(ScKnapsackOrdersHistory historydata)
    {
        HistoryBg.SetActive(true);
        HistoryMaskCon.SetActive(true);
        // The history overlay is shown in every case. An empty orders list shows the no-history
        // text and hides the scroll view.
        if (historydata.orders.Count == 0)
        {
            NoHistoryObj.SetActive(true);
            ScollRectObj.SetActive(false);
            return;
        }

        NoHistoryObj.SetActive(false);
        ScollRectObj.SetActive(true);
        // Zeroing y scrolls the content back to the top.
        Vector3 vector3 = ScollRectContentObj.GetComponent<RectTransform>().localPosition;
        vector3.y = 0;
        ScollRectContentObj.GetComponent<RectTransform>().localPosition = vector3;



        Vector2 v2d = ScollRectContentObj.GetComponent<RectTransform>().sizeDelta;

        //Content的总高度等于Item数量乘以Item的高度+item之间的间距
        v2d.y = historydata.orders.Count * 170 + (historydata.orders.Count - 1) * 20; ;

        // Example: 4 orders give 4*170 + 3*20 = 740 as the content height.
        ScollRectContentObj.GetComponent<RectTransform>().sizeDelta = v2d;

        //当数量小于3的时候 关闭滑动
        if (historydata.orders.Count < 3)
        {
            // With fewer than 3 orders, vertical scrolling is turned off.
            ScollRectObj.GetComponent<ScrollRect>().vertical = false;
        }
        else
        {
            ScollRectObj.GetComponent<ScrollRect>().vertical = true;
        }




        //清空Content下所有item
        for (int i = 0; i < ScollRectContentObj.transform.childCount; i++)
        {
            // Destroy is deferred to frame end, so childCount and indexes stay stable in this
            // loop, and every old row is removed.
            Destroy(ScollRectContentObj.transform.GetChild(i).gameObject);
        }
      


        for (int i = 0; i < historydata.orders.Count; i++)
        {
            GameObject historyObj = GameObject.Instantiate(TriangleHistoryItemFabs);

            // 上
            // 订单号
            // 下
            // 日期 当前余额
            historyObj.transform.parent = ScollRectContentObj.transform;
            // Each row shows the order id, creation time and amount as parameters of its localized
            // texts.
            historyObj.transform.Find("BgUp").Find("OrderNumText").GetComponent<I18nedText>().SetParams(historydata.orders[i].id.ToString());
            historyObj.transform.Find("BgDown").Find("DateText").GetComponent<I18nedText>().SetParams(historydata.orders[i].createdAt.ToString());
            historyObj.transform.Find("BgDown").Find("NowCoinNumText").GetComponent<I18nedText>().SetParams(historydata.orders[i].amount.ToString());
            historyObj.transform.localScale = Vector3.one;
        }


    }

    void OnClickCloseHistoryBtn()
    {
        // Hides the backdrop and the list together, as they were shown together.
        HistoryBg.SetActive(false);
        HistoryMaskCon.SetActive(false);


    }

}//class END
