/*
 * Draws the nine-box key panel and turns button clicks into dispatcher events for
 * KeyBoxUIMediator. Showing the panel builds the nine items once, resets the ad chances and asks
 * the mediator to refresh. The refresh renews the model's box list, sets each box open or closed,
 * and picks which button group is shown. Init must run before anything else here, because every
 * method uses the nodes it finds.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;

public class KeyBoxUIView : View
{
    /// <summary>
    /// Ad key grants left in this showing of the panel. The mediator lowers it after each ad.
    /// </summary>
    public int AdTimesLeft = 2;

    [Inject]
    public IEventDispatcher dispatcher { get; set; }

    //发送加载钥匙_钥匙盒UI事件
    internal const string Event_ReSetValueData = "Event_ReSetValueData";

    //发送点击加广告钥匙按钮事件
    internal const string Event_OnClick_AddAdKey = "Event_OnClick_AddAdKey";

    //发送点击关闭事件
    internal const string Event_OnClickCloseBtn = "OnClickCloseBtn";

    GameObject eachBox;
    GameObject boxCon;
    GameObject exitCon;
    GameObject exitBtn;
    GameObject adCon;
    GameObject adBtn;
    GameObject giveUpBtn;
    GameObject choiceCon;
    GameObject KeyBoxItemPrefab;

    internal void Init()
    {
        KeyBoxItemPrefab = Util.GetObjPrefabs("KeyBoxItem", "MyPrefabs/KeyBoxUI/KeyBoxItem");
        boxCon = this.gameObject.transform.Find("ScreenAdaption_OverUI_Center").Find("Center").Find("BoxCon").Find("Scroll View").Find("Viewport").Find("Content").gameObject;
        exitCon = this.gameObject.transform.Find("ScreenAdaption_OverUI_Center").Find("BtnCon").Find("ExitCon").gameObject;
        exitBtn = exitCon.transform.Find("ExitBtn").gameObject;

        adCon = this.gameObject.transform.Find("ScreenAdaption_OverUI_Center").Find("BtnCon").Find("AdCon").gameObject;
        adBtn = adCon.transform.Find("AdBtn").gameObject;
        giveUpBtn = adCon.transform.Find("GiveUpBtn").gameObject;
        choiceCon = this.gameObject.transform.Find("ScreenAdaption_OverUI_Center").Find("BtnCon").Find("ChoiceCon").gameObject;
        // AddComponent runs each time Init runs, so Init is meant to be called once for each
        // panel.
        adBtn.AddComponent<Button>().onClick.AddListener(this.OnClick_AddAdKey);
        giveUpBtn.AddComponent<Button>().onClick.AddListener(this.OnClickCloseBtn);
        exitBtn.AddComponent<Button>().onClick.AddListener(this.OnClickCloseBtn);
    }

    /// <summary>
    /// 显示UI
    /// </summary>
    /// <param name="visible"></param>
    public override void ShowVisible(bool visible)
    {
        base.ShowVisible(visible);

        if (visible)
        {
            
            // Items are built only while the content node is empty, so showing the panel again
            // reuses them.
            if (boxCon.transform.childCount == 0)
            {
                //生成九个子项
                CreateNineItem();
            }

            // The ad chances reset each time the panel opens.
            AdTimesLeft = 2;
            //通知
            ReSetValueData();
        }
    }


    /// <summary>
    /// 生成九个子项
    /// </summary>
    void CreateNineItem()
    {
        for (int i = 0; i < 9; i++)
        {
            GameObject eachBoxItem = GameObject.Instantiate(KeyBoxItemPrefab);
            eachBoxItem.transform.SetParent(boxCon.transform);
            eachBoxItem.transform.localScale = Vector3.one;
            Vector3 localPosition = eachBoxItem.transform.localPosition;
            localPosition.z = 0;
            eachBoxItem.transform.localPosition = localPosition;

            KeyBoxItemData itemData = eachBoxItem.AddComponent<KeyBoxItemData>();
            itemData.id = i;
        }
    }
    void ReSetValueData()
    {
        dispatcher.Dispatch(Event_ReSetValueData);
    }

    /// <summary>
    /// 更新子项的状态
    /// </summary>
    internal void ReSetValueData(Model model)
    {
        //初始化数据
        model.SetNewKeyBoxList();
        //赋值
        for (int i = 0; i < 9; i++)
        {
            //子项设置成钥匙盒
            if (model.GetKeyBoxList()[i].state == 0)
            {
                boxCon.transform.GetChild(i).Find("Bg").Find("ShowReward").gameObject.SetActive(false);
                boxCon.transform.GetChild(i).Find("Bg").Find("Box").gameObject.SetActive(true);
                // Closing the lid again undoes the rotation left by the opening animation.
                boxCon.transform.GetChild(i).Find("Bg").Find("Box").Find("Muxiang_moxing").Find("Muxiang_gaizi1").rotation = Quaternion.Euler(0, 0, 0);
            }
            else if (model.GetKeyBoxList()[i].state == 1)
            {
                boxCon.transform.GetChild(i).Find("Bg").Find("ShowReward").gameObject.SetActive(true);
                boxCon.transform.GetChild(i).Find("Bg").Find("Box").gameObject.SetActive(false);
                //重新设置子项顶上的图片和文本
                ReSetItemIconAndText(model, i);
            }
            //改变子项按钮的状态
            boxCon.transform.GetChild(i).GetComponent<KeyBoxItemData>().CheckBtnEnable();
        }

        ShowKeyCountShow(model);
    }

    private void ReSetItemIconAndText(Model model, int i)
    {
        if (i >= 9)
        {
            return;
        }
        // The icon is set only when both name and path are present, but the count is always shown.
        if (model.GetKeyBoxList()[i].iconName != "" && model.GetKeyBoxList()[i].iconPath != "")
        {
            boxCon.transform.GetChild(i).Find("Bg").Find("ShowReward").Find("Icon").GetComponent<Image>().sprite = Util.GetSpritePrefabs(model.GetKeyBoxList()[i].iconName, model.GetKeyBoxList()[i].iconPath);
            boxCon.transform.GetChild(i).Find("Bg").Find("ShowReward").Find("Icon").GetComponent<Image>().SetNativeSize();
        }

        boxCon.transform.GetChild(i).Find("Bg").Find("ShowReward").Find("NumText").GetComponent<Text>().text = "" + model.GetKeyBoxList()[i].num;
    }

    /// <summary>
    /// 获取奖励位置
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    internal Vector3 GetBoxItemPos(int id)
    {
        return boxCon.transform.GetChild(id).transform.position;
    }
    /// <summary>
    /// 按键状态变更
    /// </summary>
    internal void ShowKeyCountShow(Model model)
    {
        int countSum = 0;
        for (int i = 0; i < 9; i++)
        {
            if (model.GetKeyBoxList()[i].state == 1)
            {
                countSum++;
            }
        }
        // All nine boxes open shows exit. Keys left shows the key slots. With no keys, the ad
        // buttons show while ad chances remain, and exit shows once they are used up.
        if (countSum >= 9)
        {
            choiceCon.SetActive(false);
            exitCon.SetActive(true);
            adCon.SetActive(false);
        }
        else if (model.GetKeyBoxKeyNum() > 0)
        {
            choiceCon.SetActive(true);
            exitCon.SetActive(false);
            adCon.SetActive(false);
            // All three slots are reset to the empty image, then the first slots are filled, one
            // for each key. With 2 keys, slots 0 and 1 show as filled and slot 2 stays empty.
            for (int i = 0; i < 3; i++)
            {
                choiceCon.transform.Find("KeyListCon").GetChild(i).gameObject.GetComponent<Image>().sprite = Util.GetSpritePrefabs("KeyBoxUI_8", "MyImg/UI/KeyBoxUI/KeyBoxUI_8");
            }
            for (int i = 0; i < model.GetKeyBoxKeyNum(); i++)
            {
                choiceCon.transform.Find("KeyListCon").GetChild(i).gameObject.GetComponent<Image>().sprite = Util.GetSpritePrefabs("KeyBoxUI_7", "MyImg/UI/KeyBoxUI/KeyBoxUI_7");
            }
        }
        else
        {
            if (AdTimesLeft > 0)
            {
                choiceCon.SetActive(false);
                exitCon.SetActive(false);
                adCon.SetActive(true);
            }
            else
            {
                choiceCon.SetActive(false);
                exitCon.SetActive(true);
                adCon.SetActive(false);
            }
            
        }
    }

    void OnClick_AddAdKey()
    {
        dispatcher.Dispatch(Event_OnClick_AddAdKey);
    }
    void OnClickCloseBtn()
    {
        dispatcher.Dispatch(Event_OnClickCloseBtn);
    }

}
