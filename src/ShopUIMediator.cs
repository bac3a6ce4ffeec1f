/*
 * Connects the shop view to the model and the game definitions. In OnRegister it registers the
 * view, restores the saved ball and background selection, subscribes to the view's ten events, and
 * dispatches ShopUI_Command. UpdatePriceLabel works out and caches the next price for the active
 * tab. OnClickBuyBtn spends that cached price, and the view answers with Event_BuySucc, which
 * ResponseBuyResult handles by unlocking, selecting and saving the bought skin. The selected-item
 * objects and the cached prices are kept as fields between these calls.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

public class ShopUIMediator : EventMediator
{
    [Inject]
    public ShopUIView view
    {
        set;
        get;
    }
    [Inject]
    public Model model
    {
        set;
        get;
    }
    [Inject]
    public GameDefManager GameDefManager
    {
        set;
        get;
    }
    [Inject]
    public GameOptions GameOptions
    {
        set;
        get;
    }
    /// <summary>
    /// 当前球皮肤ID
    /// </summary>
    public int curBallSkinID = 0;
    /// <summary>
    /// 当前背景皮肤ID
    /// </summary>
    public int curBgSkinID = 0;
    /// <summary>
    /// 当前球皮肤购买次数
    /// </summary>
    public int curBallBuyTimes = 0;
    /// <summary>
    /// 当前背景皮肤购买次数
    /// </summary>
    public int curBgBuyTimes = 0;

    ShopLabelState curLabelState;
    int curBallNeedPrice = 0;
    int curBgNeedPrice = 0;
    /// <summary>
    /// 当前选择了皮肤
    /// </summary>
    GameObject curBallSkinChoice;
    GameObject curBgSkinChoice;

    public override void OnRegister()
    {
        view.Init();

        model.UI_View_Dic.Add(UIName.ShopUI, view);

        // The saved selection is read before the view builds its items, so the view can show the
        // current ball and background skins as chosen.
        curBallSkinID = model.GetChoiceBallSkin();
        curBgSkinID = model.GetChoiceBgSkin();
        view.UpdateNewSkinItem(curBallSkinID , curBgSkinID , model);

        view.dispatcher.AddListener(ShopUIView.CloseShopUI, OnClickCloseBtn);
        view.dispatcher.AddListener(ShopUIView.OnClickBallsBtn, OnClickBallBtn);
        view.dispatcher.AddListener(ShopUIView.OnClickBackgroundBtn, OnClickBackgroundBtn);
        view.dispatcher.AddListener(ShopUIView.Event_BallContent, BallContent);
        view.dispatcher.AddListener(ShopUIView.Event_InitBgContent, BackgroundContent);
        view.dispatcher.AddListener(ShopUIView.Event_OnClickBuyBtn, OnClickBuyBtn);
        view.dispatcher.AddListener(ShopUIView.Event_OnClickADBtn, OnClickGetAdBtn);
        view.dispatcher.AddListener(ShopUIView.Event_UpdatePriceLabel, UpdatePriceLabel);
        view.dispatcher.AddListener(ShopUIView.Event_BuySucc, ResponseBuyResult);
        view.dispatcher.AddListener(ShopUIView.Event_ChangeShopShowImg, ChangeShopShowImg);

        // The shop command is dispatched only after every listener is attached, so events it leads
        // the view to raise are not missed.
        dispatcher.Dispatch("ShopUI_Command");
    }

    /// <summary>
    /// 点击的关闭按钮
    /// </summary>
    private void OnClickCloseBtn()
    {
        view.ShowVisible(false);
    }
    /// <summary>
    /// 点击的球按钮
    /// </summary>
    private void OnClickBallBtn()
    {
        view.ShowBallContent();
    }
    /// <summary>
    /// 点击的背景按钮
    /// </summary>
    private void OnClickBackgroundBtn()
    {
        view.ShowBgContent();
    }
    /// <summary>
    /// 球按钮内容
    /// </summary>
    private void BallContent()
    {
        view.InitBallContent(model.skinData);
    }
    /// <summary>
    /// 背景按钮内容
    /// </summary>
    private void BackgroundContent()
    {
        view.InitBgContent(model.skinData);
    }
    /// <summary>
    /// 改变了皮肤
    /// </summary>
    /// <param name="ball"></param>
    public void ChoiceNewBallSkin(GameObject ball, bool IsChangeShowImg = false)
    {
        // The previously selected item is looked up from curBallSkinID only the first time. After
        // that the last chosen object is kept. Choosing the already selected item turns its border
        // off and then back on.
        if(curBallSkinChoice == null)
        {
            curBallSkinChoice = view.FindBallItem(curBallSkinID);
        }

        // The new ID is stored in the model before the border moves. The view only gets a redraw
        // request when IsChangeShowImg is true.
        model.SetChoiceBallSkin(ball.GetComponent<ShopItem>().GetInfoID()); 
        curBallSkinID = ball.GetComponent<ShopItem>().GetInfoID();

        curBallSkinChoice.GetComponent<ShopItem>().ChangeBorder(false);
        ball.GetComponent<ShopItem>().ChangeBorder(true);

        curBallSkinChoice = ball;
        if (IsChangeShowImg)
        {
            view.dispatcher.Dispatch(ShopUIView.Event_ChangeShopShowImg, "ball");
        }
    }
    /// <summary>
    /// 改变了背景
    /// </summary>
    /// <param name="bg"></param>
    public void ChoiceNewBgSkin(GameObject bg, bool IsChangeShowImg = false)
    {
        // This works like the ball version: the old background item is looked up once, its border
        // moves to the new item, and the ID is stored in the model.
        if (curBgSkinChoice == null)
        {
            curBgSkinChoice = view.FindBgItem(curBgSkinID);
        }

        model.SetChoiceBgSkin(bg.GetComponent<ShopItem>().GetInfoID());
        curBgSkinID = bg.GetComponent<ShopItem>().GetInfoID();

        curBgSkinChoice.GetComponent<ShopItem>().ChangeBorder(false);
        bg.GetComponent<ShopItem>().ChangeBorder(true);

        curBgSkinChoice = bg;

        if (IsChangeShowImg)
        {
            view.dispatcher.Dispatch(ShopUIView.Event_ChangeShopShowImg, "bg");
        }
    }
    /// <summary>
    /// 点击购买按钮
    /// </summary>
    public void OnClickBuyBtn()
    {
        // The price used here is the one cached by the last UpdatePriceLabel for the same tab. If
        // there are not enough coins, nothing happens and no coins are taken.
        if(curLabelState == ShopLabelState.Ball)
        {
            if (curBallNeedPrice <= model.GetCoin())
            {
                // The coins are deducted before the view confirms the unlock. The unlock itself is
                // recorded in ResponseBuyResult when the view sends Event_BuySucc.
                model.AddCoin(-curBallNeedPrice);
                view.BuyUnLockSucc("ball");
            }
        }
        else if(curLabelState == ShopLabelState.Bg)
        {
            if(curBgNeedPrice <= model.GetCoin())
            {
                model.AddCoin(-curBgNeedPrice);
                view.BuyUnLockSucc("bg");
            }
        }
       
    }
    /// <summary>
    /// 响应购买成功
    /// </summary>
    /// <param name="evt"></param>
    private void ResponseBuyResult(strange.extensions.dispatcher.eventdispatcher.api.IEvent evt)
    {
        GameObject go = evt.data as GameObject;
        int iD = go.GetComponent<ShopItem>().GetInfoID();
        // The bought item is matched by ID in the skin list for the tab the view was buying from.
        // The skin is unlocked and selected, and the data is saved only when a match is found.
        // ChoiceNewBallSkin is called without a redraw request.
        if (view.GetWillBuyContent() == "ball")
        {
            for (int i = 0; i < model.skinData.buyBallSkinArr.Count; i++)
            {
                if (model.skinData.buyBallSkinArr[i].ID == iD)
                {
                    model.skinData.buyBallSkinArr[i].ifUnlock = true;
                    ChoiceNewBallSkin(go);
                    model.SaveSkinData();
                    break;
                }
            }
        }
        else if(view.GetWillBuyContent() == "bg")
        {
            for (int i = 0; i < model.skinData.buyBgSkinArr.Count; i++)
            {
                if (model.skinData.buyBgSkinArr[i].ID == iD)
                {
                    model.skinData.buyBgSkinArr[i].ifUnlock = true;
                    ChoiceNewBgSkin(go);
                    model.SaveSkinData();
                    break;
                }
            }
        }
       
    }
    /// <summary>
    /// 更新价格标签
    /// </summary>
    /// <param name="evt"></param>
    public void UpdatePriceLabel(strange.extensions.dispatcher.eventdispatcher.api.IEvent evt)
    {
        int price = 0;
        if(evt.data.ToString() == "ball")
        {
            curLabelState = ShopLabelState.Ball;
            int free = 0;
            int forSale = 0;
            // This counts the type-1 (ball) definitions that unlock for free. Background skins
            // follow the same steps with type 2.
            foreach (var item in this.GameDefManager.GetShopItemDefs())
            {
                if (item.Type == 1 && item.freeUnlock == 1)
                {
                    free++;
                }
                else if (item.Type == 1 && item.freeUnlock == 0)
                {
                    forSale++;
                }
            }
            int unlocked = 0;
            for (int i = 0; i < model.skinData.buyBallSkinArr.Count; i++)
            {
                if (model.skinData.buyBallSkinArr[i].ifUnlock)
                {
                    unlocked++;
                }
            }
            // Unlocked skins minus the free ones gives the number already bought, and the price is
            // the definition for the next purchase. For example, with 3 free skins and 5 unlocked,
            // 2 have been bought, so the price for purchase 3 is looked up.
            int buyCurNum = unlocked - free;
            if (this.GameDefManager.GetShopPriceDefByTypeAndBuy(1, buyCurNum + 1) != null)
            {
                price = this.GameDefManager.GetShopPriceDefByTypeAndBuy(1, buyCurNum + 1).Price;
                curBallNeedPrice = price;
            }
            else
            {
                // If no price definition exists for the next purchase, -1 is shown, and the cached
                // price keeps its earlier value.
                price = -1;
            }
        }
        else if(evt.data.ToString() == "bg")
        {
            curLabelState = ShopLabelState.Bg;
            int free = 0;
            int forSale = 0;
            foreach (var item in this.GameDefManager.GetShopItemDefs())
            {
                if (item.Type == 2 && item.freeUnlock == 1)
                {
                    free++;
                }
                else if (item.Type == 2 && item.freeUnlock == 0)
                {
                    forSale++;
                }
            }
            {
                int unlocked = 0;
                for (int i = 0; i < model.skinData.buyBgSkinArr.Count; i++)
                {
                    if (model.skinData.buyBgSkinArr[i].ifUnlock)
                    {
                        unlocked++;
                    }
                }
                {
                    int buyCurNum = unlocked - free;
                    if (this.GameDefManager.GetShopPriceDefByTypeAndBuy(2, buyCurNum + 1) != null)
                    {
                        price = this.GameDefManager.GetShopPriceDefByTypeAndBuy(2, buyCurNum + 1).Price;
                        curBgNeedPrice = price;
                    }
                    else
                    {
                        price = -1;
                    }
                }
            }
        }
       

        bool flag = false;
        // The flag tells the view whether the current coins cover the price.
        if(price<= model.GetCoin())
        {
            flag = true;
        }
        view.UpdatePrice(price.ToString(), flag);
    }
    /// <summary>
    /// 改变显示的图片
    /// </summary>
    /// <param name="evt"></param>
    public void ChangeShopShowImg(strange.extensions.dispatcher.eventdispatcher.api.IEvent evt)
    {
        string str = evt.data as string;
        if (str == "ball")
        {
            // The selection kept by ChoiceNewBallSkin is shown in the view. Its show image goes
            // out in MainGame_ChangeBallSkin, and GlobalChangeGlobalLight is dispatched after it.
            // A background change only sends MainGame_ReplaceBgSkin.
            view.ChangeShowImg("ball" , curBallSkinChoice,model);
            dispatcher.Dispatch("MainGame_ChangeBallSkin", curBallSkinChoice.GetComponent<ShopItem>().GetShowImg());
            dispatcher.Dispatch("GlobalChangeGlobalLight");
        }
        else if (str == "bg")
        {
            view.ChangeShowImg("bg", curBgSkinChoice,model);
            dispatcher.Dispatch("MainGame_ReplaceBgSkin");
        }
    }

    #region ADVerity
    /// <summary>
    /// 点击获取金币按钮
    /// </summary>
    private void OnClickGetAdBtn()
    {
        // This passes this mediator's GameObject and the method name ADBtnVideoComplete. Nothing
        // in this class calls that method directly.
        ToponAdManager.Instance.ShowVideo(EventSource.GetShopAdBtnCoin, gameObject, "ADBtnVideoComplete");
    }
    /// <summary>
    /// 视频播放完成
    /// </summary>
    private void ADBtnVideoComplete()
    {
        // The reward amount comes from GameOptions.ShopAdBtnGetCoin. After the coins are added,
        // the open tab is shown again, then a coin fly effect starts from the ad button's
        // position.
        model.AddCoin(this.GameOptions.ShopAdBtnGetCoin);
        if(view.GetCurContent() == "ball")
        {
            view.ShowBallContent();
        }
        else if(view.GetCurContent() == "bg")
        {
            view.ShowBgContent();
        }
        // 进行图标的飞行
        
        FlyEffectData fed = new FlyEffectData(10, view.GetAdBtnPos() , "coin", 100, 1f);
        fed.SetImg("Coin", "MyImg/UI/MenuUI/Coin");
        dispatcher.Dispatch("TopUI_Command_FlyEffect", fed);
    }

    #endregion
}
