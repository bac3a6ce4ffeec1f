/*
 * Runs the shop screen, which has two tabs (ball skins and background skins), each a scroll list
 * of ShopItem children, plus a preview area at the top, a coin buy button and an ad reward button.
 * Init must run first: it finds every child object, adds the Button components that later methods
 * look up, and creates btnBgList. Clicks only dispatch string events. Whatever listens on the
 * dispatcher then calls back into methods such as ShowBallContent, InitBallContent, UpdatePrice,
 * BuyUnLockSucc and ChangeShowImg. After a purchase, BuyUnLockSucc picks a result at random and
 * then plays a timed border-highlight animation through Invoke, with input blocked until the
 * animation lands on that result.
 */
using System;
using System.Collections.Generic;
using MoreMountains.NiceVibrations;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;


public class ShopUIView : View
{
    /// <summary>
    /// Event names dispatched by this view. Each value equals its constant's name, so listeners
    /// must register with these exact strings.
    /// </summary>
    internal const string CloseShopUI = "CloseShopUI";
    internal const string OnClickBallsBtn = "OnClickBallsBtn";
    internal const string OnClickBackgroundBtn = "OnClickBackgroundBtn";
    internal const string Event_BallContent = "Event_BallContent";
    internal const string Event_InitBgContent = "Event_InitBgContent";
    internal const string Event_OnClickBuyBtn = "Event_OnClickBuyBtn";
    internal const string Event_OnClickADBtn = "Event_OnClickADBtn";
    internal const string Event_UpdatePriceLabel = "Event_UpdatePriceLabel";
    internal const string Event_BuySucc = "Event_BuySucc";
    internal const string Event_ChangeShopShowImg = "Event_ChangeShopShowImg";
    /// <summary>
    /// randomTimes counts the steps of the highlight animation, and item_index is the item whose
    /// border is lit now.
    /// </summary>
    private int randomTimes;
    private int item_index;
    /// <summary>
    /// The item that BuyUnLockSucc picked, where the highlight animation must end.
    /// </summary>
    private int index;
    /// <summary>
    /// Bounds the animation. With 1, the highlight hops at random about twice, 0.4 s apart, before
    /// StartRandomEffect forces it onto index.
    /// </summary>
    private int maxRandomTimes = 1;
    /// <summary>
    /// Holds "ball", "bg" or empty. SetCanClick and StartRandomEffect use it to choose which list
    /// they touch.
    /// </summary>
    public string curRandomType = "";
    [Inject] public IEventDispatcher dispatcher { get; set; }

    [Inject] public GameOptions GameOptions { get; set; }

    private GameObject closeBtn;
    /// <summary>
    /// The content is sized from rows of items, row_height tall and row_spacing apart.
    /// </summary>
    private float row_height = 190f;
    private float row_spacing = 10f;

    //切换按钮
    private GameObject ballsBtn;
    private GameObject bgBtn;

    //商店列表
    private GameObject ballsScroll;
    private GameObject ballContent;
    private GameObject bgScroll;
    private GameObject bgContent;
    private GameObject upShowBall;
    private GameObject upShowBg;

    //拥有的金币
    private GameObject leftShowNowCoin;
    private GameObject rightShowNowCoin;
    /// <summary>
    /// Holds at most one entry, the tab button now selected. ShowBallContent and ShowBgContent
    /// compare against it to decide whether to swap tabs.
    /// </summary>
    private List<GameObject> btnBgList;
    private Color normalBtnColor;
    private Color amberBtnColor;
    private Sprite bluBtnBG;
    private Sprite amberBtnBG;
    private GameObject skinItemPrefab;
    private List<GameObject> changeBorderList;
    private bool isFirstInit = true;

    internal void Init()
    {
        btnBgList = new List<GameObject>();

        // Both colors parse from the same white value, so the selected tab is visible only through
        // its sprite: bluBtnBG for the selected tab, amberBtnBG for the other.
        ColorUtility.TryParseHtmlString("#FFFFFF", out normalBtnColor);
        ColorUtility.TryParseHtmlString("#FFFFFF", out amberBtnColor);
        bluBtnBG = Util.GetSpritePrefabs("ShopUI_Bg2","MyImg/UI/ShopUI/ShopUI_Bg2");
        amberBtnBG = Util.GetSpritePrefabs("ShopUI_Bg3","MyImg/UI/ShopUI/ShopUI_Bg3");
        // Cloned once per skin entry by InitBallContent and InitBgContent.
        skinItemPrefab = Util.GetObjPrefabs("ShopSkinItem", "MyPrefabs/Shop/ShopSkinItem");

        // Each Find chain assumes the prefab hierarchy. A missing child makes Find return null,
        // and the following .gameObject access then throws.
        closeBtn = gameObject.transform.Find("ScreenAdaption_ShopUI_LeftUp").Find("CloseShopBtn").gameObject;

        //按钮
        ballsBtn = gameObject.transform.Find("ScreenAdaption_ShopUI_Down").Find("BallsSkinBtn").gameObject;
        bgBtn = gameObject.transform.Find("ScreenAdaption_ShopUI_Down").Find("BgSkinBtn").gameObject;
        //滑动框
        ballsScroll = gameObject.transform.Find("ScreenAdaption_ShopUI_Down").Find("BallsScroll").gameObject;
        ballContent = ballsScroll.transform.Find("Scroll View").Find("Viewport").Find("Content")
            .gameObject;
        bgScroll = gameObject.transform.Find("ScreenAdaption_ShopUI_Down").Find("BackgroundScroll")
            .gameObject;
        bgContent = bgScroll.transform.Find("Scroll View").Find("Viewport").Find("Content")
            .gameObject;

        //顶部
        upShowBall = gameObject.transform.Find("ScreenAdaption_ShopUI_Up").Find("UpShowCon").Find("BallShow")
            .gameObject;
        upShowBg = gameObject.transform.Find("ScreenAdaption_ShopUI_Up").Find("UpShowCon").Find("BgShow")
            .gameObject;

        leftShowNowCoin = gameObject.transform.Find("ScreenAdaption_ShopUI_Down").Find("LeftShowNowCoin")
            .gameObject;
        rightShowNowCoin = gameObject.transform.Find("ScreenAdaption_ShopUI_Down").Find("RightShowNowCoin")
            .gameObject;

        // The Buttons are created here at runtime. SetCanClick and UpdatePrice later fetch these
        // same components with GetComponent<Button>.
        closeBtn.AddComponent<Button>().onClick.AddListener(CloseShopUIClick);
        ballsBtn.AddComponent<Button>().onClick.AddListener(ChangeBallPage);
        bgBtn.AddComponent<Button>().onClick.AddListener(ChangeBgPage);
        leftShowNowCoin.AddComponent<Button>().onClick.AddListener(OnClickLeftBuyBtn);
        rightShowNowCoin.AddComponent<Button>().onClick.AddListener(OnClickRightADBtn);

        // Both tab buttons are shifted to fit the current screen aspect.
        initAdaptiveRender(ballsBtn);
        initAdaptiveRender(bgBtn);

        // The ad button shows the reward with a plus sign; a reward of 50 reads "+50".
        rightShowNowCoin.transform.Find("ShowNowCoinText").GetComponent<Text>().text =
            "+" +GameOptions.ShopAdBtnGetCoin;
    }

    /// <summary>
    /// Showing and hiding both reset to the ball tab through ShowBallContent. Hiding also asks
    /// ToponAdManager to show the banner again.
    /// </summary>
    public override void ShowVisible(bool visible)
    {
        base.ShowVisible(visible);
        // The preview balls get their textures only on the first show. Later shows keep whatever
        // UpdateNewSkinItem last set.
        if (visible && isFirstInit)
        {
            isFirstInit = false;
            initBallShowObj();
        }

        ShowBallContent();
        if (!visible)
        {
            ToponAdManager.Instance.reshowBannerAd();
        }
    }

    /// <summary>
    /// Preview child i shows skin id i+1. Material 1 gets ballSkins[i], and material 0 gets
    /// ballColors[i] plus the ballColorMeshSkins entry for the skin's 1-based meshImg. For example,
    /// child 0 with meshImg 3 uses ballSkins[0], ballColors[0] and ballColorMeshSkins[2]. It needs
    /// an object tagged ScriptsController with a GameMediator, and each renderer needs at least two
    /// materials.
    /// </summary>
    private void initBallShowObj()
    {
        for (int i = 0; i < upShowBall.transform.childCount; i++)
        {
            GameObject ballShowObj = upShowBall.transform.GetChild(i).Find("Ball_Gem_0").gameObject;
            int skinId = (i + 1);
            ballShowObj.GetComponent<MeshRenderer>().materials[1]
                .mainTexture = GameObject.FindGameObjectWithTag("ScriptsController").GetComponent<GameMediator>().
                view.ballSkins[skinId-1];
            Color ballColor = GameObject.FindGameObjectWithTag("ScriptsController").GetComponent<GameMediator>().
                view.ballColors[skinId-1];
            ballShowObj.GetComponent<MeshRenderer>().materials[0]
                .SetColor("_Color", ballColor);
            int meshImg = GameDefManager.INSTANCE.GetBallDef(skinId).meshImg;
            ballShowObj.GetComponent<MeshRenderer>().materials[0]
                .mainTexture = GameObject.FindGameObjectWithTag("ScriptsController").GetComponent<GameMediator>().
                view.ballColorMeshSkins[meshImg-1];
        }
    }
    /// <summary>
    /// When the screen is at least as wide, relative to the planned size, as it is tall, the scalar
    /// stays 1. Otherwise the top area moves down by 3.5% of the screen height and the scalar
    /// becomes the height ratio over the width ratio. renderObj then moves left by half of
    /// PlanScreenWidth*(ScreenXScale*scalar-1). For example, width 1080 and ScreenXScale*scalar =
    /// 1.2 shift it by 108. Init calls this once for each tab button, so on a tall screen the top
    /// area drops twice, 7% of the screen height in total.
    /// </summary>
    private void initAdaptiveRender(GameObject renderObj)
    {
        float tempScalar;
        if (Screen.width / ScreenManager.Instance.PlanScreenWidth >=
            Screen.height / ScreenManager.Instance.PlanScreenHeight)
        {
            tempScalar = 1.0f;
        }
        else
        {
            GameObject parentRenderObj =
                gameObject.transform.Find("ScreenAdaption_ShopUI_Up").gameObject;

            Vector3 parentPos = parentRenderObj.transform.localPosition;
            parentPos.y -= Screen.height * 0.035f;
            parentRenderObj.transform.localPosition = parentPos;

            tempScalar =
                (Screen.height / ScreenManager.Instance.PlanScreenHeight) /
                (Screen.width / ScreenManager.Instance.PlanScreenWidth);
        }

        Vector3 renderPos = renderObj.transform.localPosition;
        renderPos.x -= (ScreenManager.Instance.PlanScreenWidth *
                        (ScreenManager.Instance.ScreenXScale *
                         tempScalar - 1f)) / 2f;
        renderObj.transform.localPosition = renderPos;
    }

    /// <summary>
    /// These handlers only dispatch events. The tab swap happens when a listener calls
    /// ShowBallContent or ShowBgContent.
    /// </summary>
    private void CloseShopUIClick()
    {
        dispatcher.Dispatch(CloseShopUI);
    }

    private void ChangeBallPage()
    {
        dispatcher.Dispatch(OnClickBallsBtn);
    }

    private void ChangeBgPage()
    {
        dispatcher.Dispatch(OnClickBackgroundBtn);
    }

    internal void ShowBallContent()
    {
        // Cancels any pending StartRandomEffect, stopping a running highlight animation.
        base.CancelInvoke();
        dispatcher.Dispatch(Event_UpdatePriceLabel, "ball");
        // The list is requested only while it is empty, so switching tabs never builds the items
        // twice.
        if (ballContent.transform.childCount == 0)
        {
            dispatcher.Dispatch(Event_BallContent);
        }

        // On the first call ballsBtn is stored as selected and the swap below is skipped, so the
        // scroll lists keep the active states they had in the prefab.
        if (btnBgList.Count == 0)
        {
            btnBgList.Add(ballsBtn);
        }

        // The old tab gets the amber sprite and the ball tab gets the blue one. Only the newly
        // selected tab is resized to its native sprite size.
        if (btnBgList[0] != ballsBtn)
        {
            btnBgList[0].transform.Find("BtnBg").gameObject.GetComponent<Image>().color = amberBtnColor;
            ballsBtn.transform.Find("BtnBg").gameObject.GetComponent<Image>().color = normalBtnColor;
            btnBgList[0].transform.Find("BtnBg").gameObject.GetComponent<Image>().sprite = amberBtnBG;
            ballsBtn.transform.Find("BtnBg").gameObject.GetComponent<Image>().sprite = bluBtnBG;

            ballsBtn.transform.Find("BtnBg").gameObject.GetComponent<Image>().SetNativeSize();

            RefreshBallUpShow();
            ballsScroll.SetActive(true);
            bgScroll.SetActive(false);

            btnBgList.RemoveAt(0);
            btnBgList.Add(ballsBtn);
        }

        // Every item's state is refreshed, whether or not a tab swap happened.
        updateBallUnLockState();
    }

    internal void ShowBgContent()
    {
        // Same flow as ShowBallContent, but for the background tab.
        base.CancelInvoke();
        dispatcher.Dispatch(Event_UpdatePriceLabel, "bg");
        if (bgContent.transform.childCount == 0)
        {
            dispatcher.Dispatch(Event_InitBgContent);
        }

        if (btnBgList.Count == 0)
        {
            btnBgList.Add(bgBtn);
        }

        if (btnBgList[0] != bgBtn)
        {
            btnBgList[0].transform.Find("BtnBg").gameObject.GetComponent<Image>().color =
                amberBtnColor;
            bgBtn.transform.Find("BtnBg").gameObject.GetComponent<Image>().color = normalBtnColor;
            btnBgList[0].transform.Find("BtnBg").gameObject.GetComponent<Image>().sprite = amberBtnBG;
            bgBtn.transform.Find("BtnBg").gameObject.GetComponent<Image>().sprite = bluBtnBG;

            bgBtn.transform.Find("BtnBg").gameObject.GetComponent<Image>().SetNativeSize();
            RefreshBgUpShow();

            ballsScroll.SetActive(false);
            bgScroll.SetActive(true);

            btnBgList.RemoveAt(0);
            btnBgList.Add(bgBtn);
        }

        updateBgUnLockState();
    }

    private void RefreshBallUpShow()
    {
    }

    private void RefreshBgUpShow()
    {
    }

    /// <summary>
    /// The integer Random.Range overload excludes its maximum, so x is in -350..349 and y in
    /// 200..349, an upward kick with a random sideways part.
    /// </summary>
    internal void AddForceEffect()
    {
        Debug.Log("施加一个力");
        for (int i = 0; i < upShowBall.transform.childCount; i++)
        {
            upShowBall.transform.GetChild(i).transform.Find("Ball_Gem_0").gameObject.GetComponent<Rigidbody>().
                AddForce(
                   Random.Range(-350,350) ,
                    Random.Range(200, 350) , 0); 
        }
    }

  
    /// <summary>
    /// Appends one ShopItem child per buyBallSkinArr entry and does not clear existing children, so
    /// a second call duplicates the list. SetBallData runs before ResetState so that the state is
    /// drawn from the new data.
    /// </summary>
    internal void InitBallContent(SkinData skinData)
    {
        for (int i = 0; i < skinData.buyBallSkinArr.Count; i++)
        {
            GameObject item = Object.Instantiate(skinItemPrefab);

            item.transform.SetParent(ballContent.transform);
            item.transform.localPosition = Vector3.one;
            item.transform.localScale = Vector3.one;

            item.AddComponent<ShopItem>().SetBallData(skinData.buyBallSkinArr[i]);
            item.GetComponent<ShopItem>().ResetState();
        }

        // With six items or fewer, vertical scrolling is switched off and the content height is
        // left as it is.
        if (skinData.buyBallSkinArr.Count <= 6)
        {
            ballsScroll.transform.Find("Scroll View").GetComponent<ScrollRect>().vertical = false;
            return;
        }

        ballsScroll.transform.Find("Scroll View").GetComponent<ScrollRect>().vertical = true;
        // Three items per row. Example: 10 items give k=4 rows and a height of j=4*190+3*10=790.
        int k = Mathf.CeilToInt(skinData.buyBallSkinArr.Count / 3f);
        float j = k * row_height + (k - 1) * row_spacing;
        ballContent.GetComponent<RectTransform>().sizeDelta = new Vector2(0, j);
    }

    /// <summary>
    /// Mirrors InitBallContent for backgrounds. For example, 7 entries give k=3 rows and
    /// j=3*190+2*10=590.
    /// </summary>
    internal void InitBgContent(SkinData skinData)
    {
        for (int i = 0; i < skinData.buyBgSkinArr.Count; i++)
        {
            GameObject item = Object.Instantiate(skinItemPrefab);

            item.transform.SetParent(bgContent.transform);
            item.transform.localPosition = Vector3.one;
            item.transform.localScale = Vector3.one;

            item.AddComponent<ShopItem>().SetBgData(skinData.buyBgSkinArr[i]);
            item.GetComponent<ShopItem>().ResetState();
        }

        if (skinData.buyBgSkinArr.Count <= 6)
        {
            bgScroll.transform.Find("Scroll View").GetComponent<ScrollRect>().vertical = false;
            return;
        }

        bgScroll.transform.Find("Scroll View").GetComponent<ScrollRect>().vertical = true;
        int k = Mathf.CeilToInt(skinData.buyBgSkinArr.Count / 3f);
        float j = k * row_height + (k - 1) * row_spacing;
        bgContent.GetComponent<RectTransform>().sizeDelta = new Vector2(0, j);
    }


    /// <summary>
    /// Calls ResetState on every child, so each child must carry a ShopItem. The background version
    /// below does the same for bgContent.
    /// </summary>
    private void updateBallUnLockState()
    {
        for (int i = 0; i < ballContent.transform.childCount; i++)
        {
            ballContent.transform.GetChild(i).GetComponent<ShopItem>().ResetState();
        }
    }

    private void updateBgUnLockState()
    {
        for (int i = 0; i < bgContent.transform.childCount; i++)
        {
            bgContent.transform.GetChild(i).GetComponent<ShopItem>().ResetState();
        }
    }

    private void OnClickLeftBuyBtn()
    {
        dispatcher.Dispatch(Event_OnClickBuyBtn);
    }

    private void OnClickRightADBtn()
    {
        dispatcher.Dispatch(Event_OnClickADBtn);
    }

    /// <summary>
    /// The text "-1" hides the buy button, centres the ad button at x=0 and returns before any text
    /// or alpha is touched. Any other text shows the buy button, moves the ad button to x=149 and
    /// writes the text as the price. enabled then sets the background alpha to 1 or 0.3 and turns
    /// the Button on or off to match.
    /// </summary>
    internal void UpdatePrice(string text, bool enabled)
    {
        if (text == "-1")
        {
            leftShowNowCoin.SetActive(false);
            
            Vector3 tempPos = rightShowNowCoin.transform.localPosition;
            tempPos.x = 0;
            rightShowNowCoin.transform.localPosition = tempPos;
            return;
        }
        else
        {
            leftShowNowCoin.SetActive(true);
            
            Vector3 tempPos = rightShowNowCoin.transform.localPosition;
            tempPos.x = 149;
            rightShowNowCoin.transform.localPosition = tempPos;
        }
        
        leftShowNowCoin.transform.Find("ShowNowCoinText").GetComponent<Text>().text = text;

        GameObject currentObj = leftShowNowCoin.transform.Find("ShowNowCoinBg").gameObject;
        Color tempColor = currentObj.GetComponent<Image>().color;
        if (enabled)
        {
            tempColor.a = 1.0f;

            leftShowNowCoin.GetComponent<Button>().enabled = true;
        }
        else
        {
            tempColor.a = 0.3f;

            leftShowNowCoin.GetComponent<Button>().enabled = false;
        }

        currentObj.GetComponent<Image>().color = tempColor;
    }

    /// <summary>
    /// type must be "ball" or "bg", and at least one item must have GetLockInfo returning false.
    /// Otherwise changeBorderList is empty and the indexing at changeBorderList[index] fails. The
    /// result is fixed before any animation. Event_BuySucc carries the chosen item, all borders are
    /// cleared, and the item's lock info is set to true.
    /// </summary>
    internal void BuyUnLockSucc(string type)
    {
        // Stops a highlight animation that is still running from an earlier purchase.
        base.CancelInvoke();
        curRandomType = type;
        // Candidates are collected after the states are refreshed, so items whose state changed
        // are included.
        changeBorderList = new List<GameObject>();

        if (type == "ball")
        {
            updateBallUnLockState();
            for (int i = 0; i < ballContent.transform.childCount; i++)
            {
                if (!ballContent.transform.GetChild(i).GetComponent<ShopItem>().GetLockInfo())
                {
                    changeBorderList.Add(ballContent.transform.GetChild(i).gameObject);
                }
            }
        }
        else if (type == "bg")
        {
            updateBgUnLockState();

            for (int i = 0; i < bgContent.transform.childCount; i++)
            {
                if (!bgContent.transform.GetChild(i).GetComponent<ShopItem>().GetLockInfo())
                {
                    changeBorderList.Add(bgContent.transform.GetChild(i).gameObject);
                }
            }
        }

        // Blocks every button, including the items of curRandomType's list, until the result is
        // shown.
        SetCanClick(false);

        index = UnityEngine.Random.Range(0, changeBorderList.Count);
        dispatcher.Dispatch(Event_BuySucc, changeBorderList[index]);

        if (type == "ball")
        {
            cleanBallContentBorder();
        }
        else if (type == "bg")
        {
            cleanBgContentBorder();
        }

        changeBorderList[index].GetComponent<ShopItem>().SetLockInfo(true);

        // With a single candidate there is nothing to animate. The tab is refreshed, input comes
        // back and the preview update is requested at once.
        if (changeBorderList.Count == 1)
        {
            if (type == "ball")
            {
                ShowBallContent();
            }
            else if (type == "bg")
            {
                ShowBgContent();
            }

            SetCanClick(true);
            dispatcher.Dispatch(Event_ChangeShopShowImg, curRandomType);
        }
        else
        {
            // The first highlight is random and may already sit on index. StartRandomEffect then
            // takes a step every 0.4 s.
            randomTimes = 0;
            item_index = UnityEngine.Random.Range(0, changeBorderList.Count);
            changeBorderList[item_index].GetComponent<ShopItem>().ChangeBorder(true);
            base.Invoke("StartRandomEffect", 0.4f);
        }
    }

    /// <summary>
    /// Each step redraws until the pick differs from the lit item, which needs at least two
    /// candidates; BuyUnLockSucc handles a single candidate before getting here. Once randomTimes
    /// exceeds maxRandomTimes, the pick is replaced by index and the animation finishes.
    /// </summary>
    private void StartRandomEffect()
    {
        int temp = UnityEngine.Random.Range(0, changeBorderList.Count);
        if (temp != item_index)
        {
            changeBorderList[item_index].GetComponent<ShopItem>().ChangeBorder(false);
            item_index = temp;
            if (randomTimes > maxRandomTimes)
            {
                item_index = index;
            }

            changeBorderList[item_index].GetComponent<ShopItem>().ChangeBorder(true);
            if (randomTimes >= maxRandomTimes)
            {
                // If the step at exactly maxRandomTimes lands on index, it hops again at once
                // without waiting. That nested call runs before randomTimes += 1, so the counter
                // rises by two and the next step is the final one.
                if (randomTimes == maxRandomTimes)
                {
                    if (item_index == index)
                    {
                        StartRandomEffect();
                    }
                    else
                    {
                        Invoke("StartRandomEffect", 0.4f);
                    }
                }
                else
                {
                    // Final step: refresh the tab that was bought in, ask listeners to update the
                    // preview, then unblock input.
                    if (curRandomType == "ball")
                    {
                        ShowBallContent();
                    }
                    else if (curRandomType == "bg")
                    {
                        ShowBgContent();
                    }

                    dispatcher.Dispatch(Event_ChangeShopShowImg, curRandomType);

                    SetCanClick(true);
                }
            }
            else
            {
                base.Invoke("StartRandomEffect", 0.4f);
            }

            randomTimes += 1;
        }
        else
        {
            StartRandomEffect();
        }
    }

    /// <summary>
    /// Clears the border of every ball item. The background version below does the same for
    /// bgContent.
    /// </summary>
    private void cleanBallContentBorder()
    {
        for (int i = 0; i < ballContent.transform.childCount; i++)
        {
            ballContent.transform.GetChild(i).GetComponent<ShopItem>().ChangeBorder(false);
        }
    }

    private void cleanBgContentBorder()
    {
        for (int i = 0; i < bgContent.transform.childCount; i++)
        {
            bgContent.transform.GetChild(i).GetComponent<ShopItem>().ChangeBorder(false);
        }
    }

    /// <summary>
    /// Returns the type of the last purchase, or "" before any purchase.
    /// </summary>
    internal string GetWillBuyContent()
    {
        return curRandomType;
    }
    /// <summary>
    /// Linear search that returns the first ball item whose GetInfoID matches, or null. FindBgItem
    /// below does the same for backgrounds.
    /// </summary>
    internal GameObject FindBallItem(int SkinID)
    {
        for (int i = 0; i < ballContent.transform.childCount; i++)
        {
            if (ballContent.transform.GetChild(i).GetComponent<ShopItem>().GetInfoID() == SkinID)
            {
                return ballContent.transform.GetChild(i).gameObject;
            }
        }

        return null;
    }

    internal GameObject FindBgItem(int SkinID)
    {
        for (int i = 0; i < bgContent.transform.childCount; i++)
        {
            if (bgContent.transform.GetChild(i).GetComponent<ShopItem>().GetInfoID() == SkinID)
            {
                return bgContent.transform.GetChild(i).gameObject;
            }
        }

        return null;
    }

    /// <summary>
    /// Item Buttons are toggled only in the list named by curRandomType, so that list's children
    /// must each carry a Button. While curRandomType is "", only the five fixed buttons change.
    /// </summary>
    private void SetCanClick(bool value)
    {
        closeBtn.GetComponent<Button>().enabled = value;
        ballsBtn.GetComponent<Button>().enabled = value;
        bgBtn.GetComponent<Button>().enabled = value;
        leftShowNowCoin.GetComponent<Button>().enabled = value;
        rightShowNowCoin.GetComponent<Button>().enabled = value;
        if (curRandomType == "ball")
        {
            for (int i = 0; i < ballContent.transform.childCount; i++)
            {
                ballContent.transform.GetChild(i).GetComponent<Button>().enabled = value;
            }
        }
        else if (curRandomType == "bg")
        {
            for (int i = 0; i < bgContent.transform.childCount; i++)
            {
                bgContent.transform.GetChild(i).GetComponent<Button>().enabled = value;
            }
        }
    }

    /// <summary>
    /// Looks up ballId and bgId in the model's skin lists. The first match sets the preview, and an
    /// id with no match leaves that preview unchanged.
    /// </summary>
    internal void UpdateNewSkinItem(int ballId, int bgId, Model model)
    {
        for (int i = 0; i < model.skinData.buyBallSkinArr.Count; i++)
        {
            if (model.skinData.buyBallSkinArr[i].ID == ballId)
            {
                for (int j = 0; j < upShowBall.transform.childCount; j++)
                {
                    // The mesh is reloaded from "Mesh/Mesh/" plus the skin's Image for each
                    // preview ball. The MeshFilter and MeshCollider share it, so the physics shape
                    // matches the look.
                    string meshPath = "Mesh/Mesh/" + model.skinData.buyBallSkinArr[i].SkinDef.Image;
                    Mesh item =
                        Util.GetGameBallMesh(model.skinData.buyBallSkinArr[i].SkinDef.Image, meshPath);
                    upShowBall.transform.GetChild(j).transform.Find("Ball_Gem_0").GetComponent<MeshFilter>()
                        .mesh = item;
                    upShowBall.transform.GetChild(j).transform.Find("Ball_Gem_0").GetComponent<MeshCollider>()
                        .sharedMesh =
                        item;
                    Util.ChangeLightCircle(
                        upShowBall.transform.GetChild(j).transform.Find("Ball_Gem_0").gameObject);
                }
                break;
            }
        }

        for (int i = 0; i < model.skinData.buyBgSkinArr.Count; i++)
        {
            if (model.skinData.buyBgSkinArr[i].ID == bgId)
            {
                Sprite item = Util.GetSpritePrefabs(
                    model.skinData.buyBgSkinArr[i].SkinDef.Image + "_show",
                    "MyImg/UI/ShopUI/ShopShowBg/ShopShowConImg/" + model.skinData.buyBgSkinArr[i].SkinDef.Image +
                    "_show");
                // BgShowImg is found through upShowBg's parent, as a sibling of upShowBg rather
                // than a child.
                upShowBg.transform.parent.Find("BgShowImg").GetComponent<Image>().sprite = item;
                upShowBg.transform.parent.Find("BgShowImg").GetComponent<Image>().SetNativeSize();
                break;
            }
        }
    }

    /// <summary>
    /// Same preview update as UpdateNewSkinItem, but the image name comes from the item's
    /// GetShowImg. In the ball case the balls also get a random kick.
    /// </summary>
    internal void ChangeShowImg(string type, GameObject item, Model model)
    {
        if (type == "ball")
        {
            for (int i = 0; i < upShowBall.transform.childCount; i++)
            {
                string meshPath = "Mesh/Mesh/" + item.GetComponent<ShopItem>().GetShowImg();
                Mesh _tempData =
                    Util.GetGameBallMesh(item.GetComponent<ShopItem>().GetShowImg(), meshPath);
                upShowBall.transform.GetChild(i).transform.Find("Ball_Gem_0").GetComponent<MeshFilter>()
                    .mesh = _tempData;
                upShowBall.transform.GetChild(i).transform.Find("Ball_Gem_0").GetComponent<MeshCollider>()
                    .sharedMesh = _tempData;
                Util.ChangeLightCircle(
                    upShowBall.transform.GetChild(i).transform.Find("Ball_Gem_0").gameObject);
            }

            AddForceEffect();
        }
        else if (type == "bg")
        {
            Sprite item2 = Util.GetSpritePrefabs(
                item.GetComponent<ShopItem>().GetShowImg() + "_show",
                "MyImg/UI/ShopUI/ShopShowBg/ShopShowConImg/" + item.GetComponent<ShopItem>().GetShowImg() +
                "_show");
            upShowBg.transform.parent.Find("BgShowImg").GetComponent<Image>().sprite = item2;
            upShowBg.transform.parent.Find("BgShowImg").GetComponent<Image>().SetNativeSize();
        }
    }

    internal Vector3 GetAdBtnPos()
    {
        // Transform.position is in world space, so the icon's world position is returned.
        return rightShowNowCoin.transform.Find("ShowNowCoinIcon").position;
    }

    /// <summary>
    /// The selected tab is recognised by which button carries bluBtnBG, ball first. When neither
    /// does, it returns "".
    /// </summary>
    internal string GetCurContent()
    {
        if (ballsBtn.transform.Find("BtnBg").gameObject.GetComponent<Image>().sprite == bluBtnBG)
        {
            return "ball";
        }
        else if (bgBtn.transform.Find("BtnBg").gameObject.GetComponent<Image>().sprite == bluBtnBG)
        {
            return "bg";
        }

        return "";
    }
}
