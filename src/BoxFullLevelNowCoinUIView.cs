/*
 * View for the full-level coin panel: Init finds three children, attaches Buttons that re-dispatch
 * clicks as the two event names on the injected dispatcher, and sets the coin text parameter.
 */
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

public class BoxFullLevelNowCoinUIView : View
{
    internal const string Event_OnClickGetBtn = "Event_OnClickGetBtn";
    internal const string Event_OnClickGoOnBtn = "Event_OnClickGoOnBtn";
    [Inject]
    public IEventDispatcher dispatcher { get; set; }
    
    private GameObject GetBtn;
    private GameObject GoOnBtn;
    
    private GameObject NowCoinText;

    internal void Init()
    {
        // All three children must sit under ScreenAdaption_FullLevelNowCoinUI_Center, because Find
        // returns null for a missing name and the chained call then throws.
        NowCoinText = gameObject.transform.Find("ScreenAdaption_FullLevelNowCoinUI_Center").Find("NowCoinText").gameObject; 
        
        GetBtn = gameObject.transform.Find("ScreenAdaption_FullLevelNowCoinUI_Center").Find("GetBtn").gameObject;
        GoOnBtn = gameObject.transform.Find("ScreenAdaption_FullLevelNowCoinUI_Center").Find("GoOnBtn").gameObject;
        
        // AddComponent creates a new Button on each call, so every Init call adds another Button
        // and listener.
        GetBtn.AddComponent<Button>().onClick.AddListener(OnClickGetBtn);
        GoOnBtn.AddComponent<Button>().onClick.AddListener(OnClickGoOnBtn);
        
        // Passes a fixed argument to I18nedText, which renders it into the localized message
        // straight away.
        NowCoinText.GetComponent<I18nedText>().SetParams("1000");
    }

    private void OnClickGetBtn()
    {
        dispatcher.Dispatch(Event_OnClickGetBtn);
    }
    
    private void OnClickGoOnBtn()
    {
        dispatcher.Dispatch(Event_OnClickGoOnBtn);
    }
}
