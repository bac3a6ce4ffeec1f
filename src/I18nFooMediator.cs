/*
 * Demo mediator for I18nFooView: on register it clones ExampleText once per message code. It
 * registers each clone, ExampleText, a button label and Text2 with the base class, so all of them
 * are retranslated when the locale changes. Its two buttons send a sign-in and a ball request
 * through Ball2kMessageSender.
 */
using UnityEngine;
using UnityEngine.UI;

public class I18nFooMediator : I18nSupportedMediator {
  [Inject]
  public I18nFooView View { get; set; }

  [Inject]
  public IGameHttpService HttpService { get; set; }

  [Inject]
  public Ball2kMessageSender MessageSender { get; set; }

  // This method is your 'constructor'
  public override void OnRegister() {
    // Init must run first, because the View fields used below stay null until it looks them up.
    View.Init();
    
    // Subscribes to Setting_LocaleChanged through the base setter, so registered texts refresh and
    // OnLocaleChanged runs.
    LocaleChangedSupport = true;
    var codes = new[]{R.strings.common_collect, R.strings.common_collect_ad, R.strings.common_oxygen};
    var x = 0;
    var y = 0;
    var textExampleTransform = View.transform.Find("ExampleText");
    foreach (var code in codes)
    {
	    // Each clone starts as a copy of ExampleText and then gets its own code; the clones are
	    // parented under the view, not under ExampleText.
	    var newTextGo = GameObject.Instantiate(textExampleTransform.gameObject);
	    newTextGo.transform.SetParent(View.transform);

	    var rectTransform = newTextGo.GetComponent<RectTransform>();
	    // y is incremented before use, so the copies sit at y 100, 200 and 300.
	    rectTransform.localPosition = new Vector3(x, y+=100, 0);
	    rectTransform.sizeDelta = new Vector2(100, 50);

	    var newText = newTextGo.GetComponent<Text>();
	    UpdateText(newText, code);
    }
    
    //手动指定国际化的Code进行管理,ExampleText
    UpdateText(View.ExampleText, R.strings.common_oxygen);
    
    // 子类 UIText
    UpdateChildrenText(View.ExampleButton, R.strings.common_sec_short);
    
    //子类 GameObjectText2
    UpdateGameObjectText(View.GameObjectText2, R.strings.common_start);

    View.LoginButton.onClick.AddListener(TestLogin);  
    View.BallButton.onClick.AddListener(TestBallApi);  
  }

  void TestBallApi()
  {
	  MessageSender.CsBallGetMyEat();
  }

  void TestLogin()
  {
	  MessageSender.CsAccountSignInSocial("1", "test002");
  }
  
  protected override void OnLocaleChanged(string locale)
  {
	  // The base callback has already refreshed the registered texts before this hook runs.
	  base.OnLocaleChanged(locale);
	  Debug.Log("I18nFooMediator.OnLocaleChanged you can do sth.");
	  GetMessage(R.strings.common_collect_ad);
  }
}
