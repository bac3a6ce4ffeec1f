/*
 * Component that fills the nearest Text on its own or a parent GameObject with a localized message
 * for MessageCode. Start resolves its dependencies and subscribes to Setting_LocaleChanged.
 * SetParams and SetMessage store new values and render at once, and OnDestroy unsubscribes.
 */
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;
using UnityEngine.UI;

public class I18nedText : MonoBehaviour
{
	[Inject]
	private MessageSourceAccessor MessageSourceAccessor { get; set; }

	[Inject(ContextKeys.CONTEXT_DISPATCHER)]
	public IEventDispatcher EventDispatcher { get; set; }

	public string MessageCode;

	public bool isParamText;

	public object[] MessageArgs;

	void Start()
	{
		// Falls back to container lookups when injection has left these properties null.
		if (MessageSourceAccessor == null)
		{
			MessageSourceAccessor = StrangeIocUtils.GetInstance<MessageSourceAccessor>();
		}
		
		if(EventDispatcher == null)
		{
			EventDispatcher = StrangeIocUtils.GetContextDispatcher();
		}

		if (EventDispatcher != null)
		{
			EventDispatcher.AddListener("Setting_LocaleChanged", OnMessageArgsChanged);
		}
		

		SetMessage();
	}

	void OnDestroy()
	{
		if (EventDispatcher != null)
		{
			EventDispatcher.RemoveListener("Setting_LocaleChanged", OnMessageArgsChanged);
		}
	}

	/// <summary>
	/// If this is called before Start on an uninjected object, the accessor is still null, so
	/// nothing renders until Start calls SetMessage.
	/// </summary>
	public void SetParams(params object[] args)
	{
		MessageArgs = args;
		OnMessageArgsChanged();
	}
	
	public void SetMessage(string msg, params object[] args)
	{
		MessageCode = msg;
		MessageArgs = args;
		OnMessageArgsChanged();
	}

	void OnMessageArgsChanged()
	{
		SetMessage();
	}

	void SetMessage()
	{
		var message = GetMessage();
		if (message != null)
		{
			// GetComponentInParent checks this GameObject first, then its ancestors.
			var text = GetComponentInParent<Text>();
			if (text != null)
			{
				text.text = message;
			}
		}
	}

	string GetMessage()
	{
		if (StringUtils.HasText(MessageCode) && MessageSourceAccessor != null)
		{
			// Arguments take precedence; otherwise isParamText passes a single space as the
			// argument, and a plain code is looked up with no arguments.
			if (MessageArgs != null)
			{
				return MessageSourceAccessor.GetMessage(MessageCode, MessageArgs);
			}
			if (isParamText)
			{
				return MessageSourceAccessor.GetMessage(MessageCode, " ");
			}
			return MessageSourceAccessor.GetMessage(MessageCode);
		}

		return null;
	}
}
