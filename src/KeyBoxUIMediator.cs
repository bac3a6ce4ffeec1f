/*
 * Connects the key-box panel to the model. It forwards the view's refresh, ad and close events,
 * applies rewards when a box is opened, and grants keys when an ad finishes. GetReward is called
 * directly by each box item and keeps the model, the fly effect and the key display in step.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine.SceneManagement;

public class KeyBoxUIMediator : EventMediator
{
    [Inject]
    public KeyBoxUIView view { get; set; }
    [Inject]
    public Model model { get; set; }

    public override void OnRegister()
    {
        //在这里执行你所感兴趣的事件
        view.Init();

        this.model.UI_View_Dic.Add(UIName.KeyBoxUI, view);
        view.dispatcher.AddListener(KeyBoxUIView.Event_ReSetValueData, ReSetValueData);
        view.dispatcher.AddListener(KeyBoxUIView.Event_OnClick_AddAdKey, OnClick_AddAdKey);
        view.dispatcher.AddListener(KeyBoxUIView.Event_OnClickCloseBtn, this.OnClickCloseBtn);

    }

    void ReSetValueData()
    {
        view.ReSetValueData(this.model);
    }

    public void GetReward(int keyBoxId, int type, int number)
    {
        KeyBoxItem item = new KeyBoxItem();
        item.state = 1;
        item.num = number;

        // Type 1 adds fuse balls, 2 adds bombs, 3 adds coins. Any other type grants nothing and
        // leaves the icon empty, so the panel shows only the number.
        if (type == 1)
        {
            item.iconName = "TurnUI_ColorBall";
            item.iconPath = "MyImg/UI/TurnUI/" + item.iconName;

            this.model.AddPropBall_Fuse(number);

        }
        else if (type == 2)
        {
            item.iconName = "TurnUI_Bomb";
            item.iconPath = "MyImg/UI/TurnUI/" + item.iconName;

            this.model.AddPropBall_Bomb(number);

        }
        else if (type == 3)
        {
            item.iconName = "TurnUI_Coin";
            item.iconPath = "MyImg/UI/TurnUI/" + item.iconName;

            this.model.AddCoin(number);

        }

        this.model.SetKeyBoxList(keyBoxId, item);


        //飞彩球动画返回出来
        FlyEffectData flyEffectData = new FlyEffectData(number > 10 ? 10 : number, view.GetBoxItemPos(keyBoxId), "coin", 100f, 0.8f);
        flyEffectData.SetImg(item.iconName, item.iconPath);
        dispatcher.Dispatch("TopUI_Command_FlyEffect", flyEffectData);

        // One key is spent for each reward, and the key display is refreshed after the model
        // changes.
        this.model.AddKeyBoxKeyNum(-1);

        view.ShowKeyCountShow(model);
    }
    void OnClick_AddAdKey()
    {
        // The success callback is passed by name, so renaming OnClick_AddAdKey_Succ breaks it
        // without any error.
        ToponAdManager.Instance.ShowVideo(EventSource.GetKeyBoxKey, this.gameObject, "OnClick_AddAdKey_Succ");
    }
    
    void OnClick_AddAdKey_Succ()
    {
        // Each watched ad uses one of the view's ad chances and grants 3 keys.
        view.AdTimesLeft--;
        this.model.AddKeyBoxKeyNum(3);
        view.ShowKeyCountShow(model);
    }
    
    void OnClickCloseBtn()
    {
        view.ShowVisible(false);
    }
}
