/*
 * Base mediator that keeps a list of Text components paired with message codes and sets each text
 * from MessageSourceAccessor. Subclasses register texts through the UpdateText helpers and turn on
 * LocaleChangedSupport. A Setting_LocaleChanged event then rewrites every listed text and calls
 * the OnLocaleChanged hook, and OnRemove unsubscribes.
 */
using System.Collections.Generic;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

public class I18nSupportedMediator : EventMediator
{
	/// <summary>
	/// Entries are only ever added; registering the same Text twice keeps both entries, and both
	/// are refreshed.
	/// </summary>
	private IList<I18nTextInfo> _i18nTextList = new List<I18nTextInfo>();
	
    [Inject]
    public MessageSourceAccessor MessageSourceAccessor { get; set; }
    
    protected string GetMessage(string code, params object[] args)
    {
	    // Returns null when the accessor is not injected, so a registered text would then be set
	    // to null.
	    if (MessageSourceAccessor == null)
	    {
		    Debug.LogWarning("[I18nSupportedMediator] MessageSourceAccessor Null");
		    return null;
	    }
	    return MessageSourceAccessor.GetMessage(code, args);
    }

    private bool _localeChangedSupport;
    protected bool LocaleChangedSupport
    {
	    get { return _localeChangedSupport; }
	    set
	    {
		    // Skipping unchanged values keeps the listener from being added twice, or removed when
		    // it was never added.
		    if (value == _localeChangedSupport)
		    {
			    return;
		    }
		    _localeChangedSupport = value;
		    if (_localeChangedSupport)
		    {
			    this.dispatcher.AddListener("Setting_LocaleChanged", OnLocaleChangedCallback);
		    }
		    else
		    {
			    this.dispatcher.RemoveListener("Setting_LocaleChanged", OnLocaleChangedCallback);
		    }
	    }
    }

    public override void OnRemove()
    {
	    // Unsubscribes before base teardown, so a later locale event cannot reach a removed
	    // mediator.
	    LocaleChangedSupport = false;
	    base.OnRemove();
    }

    private void OnLocaleChangedCallback(IEvent evt)
    {
	    // Texts are refreshed before the hook runs, so overrides see the new language; evt.data
	    // must be a string or the cast throws.
	    UpdateTextList();
	    OnLocaleChanged((string) evt.data);
    }
    
    // override it
    protected virtual void OnLocaleChanged(string locale)
    {
    }

    protected void UpdateText(Text textObj, string code)
    {
	    if (textObj == null)
	    {
		    return;
	    }
	    
	    var textInfo = new I18nTextInfo(textObj, code);
	    _i18nTextList.Add(textInfo);
	    UpdateText(textInfo);
    }
    
    protected void UpdateGameObjectText(GameObject go, string code)
    {
	    if (go == null)
	    {
		    return;
	    }
	    var textObj = go.GetComponent<Text>();
	    if (textObj != null)
	    {
		    UpdateText(textObj, code);
		    return;
	    }
    }

    protected void UpdateChildrenText(Component component, string code)
    {
	    if (component == null)
	    {
		    return;
	    }
	    // Tries the component itself as a Text, then a Text on its GameObject, then the first Text
	    // that GetComponentInChildren finds; only one Text is registered.
	    var textObj = component as Text;
	    if (textObj != null)
	    {
		    UpdateText(textObj, code);
		    return;
	    }

	    textObj = component.GetComponent<Text>();
	    if (textObj != null)
	    {
		    UpdateText(textObj, code);
		    return;
	    }

	    textObj = component.GetComponentInChildren<Text>();
	    if (textObj != null)
	    {
		    UpdateText(textObj, code);
	    }
    }

    void UpdateTextList()
    {
	    foreach (var i18NTextInfo in this._i18nTextList)
	    {
		    UpdateText(i18NTextInfo);
	    }
    }

    void UpdateText(I18nTextInfo textInfo)
    {
	    // Skips entries whose Text has been destroyed, which Unity's null check reports, and
	    // entries whose code is empty.
	    if (textInfo != null && textInfo.TextObj != null && StringUtils.HasText(textInfo.Code))
	    {
		    textInfo.TextObj.text = GetMessage(textInfo.Code);
	    }
    }

    //国际化文本数据
    private class I18nTextInfo
    {
        public readonly Text TextObj;
        public readonly string Code;
        public I18nTextInfo(Text textObj, string code)
        {
            TextObj = textObj;
            Code = code;
        }
    }
}
