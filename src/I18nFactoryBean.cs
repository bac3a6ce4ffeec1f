/*
 * Builds the localized message lookup from string definitions. Each RawDefStrings from
 * GameDefManager adds its simplified Chinese and English texts under its code, and the resulting
 * StaticMessageSource is wrapped in a MessageSourceAccessor. The object is set up either through
 * Create, which assigns both dependencies before calling Initialize, or through injection, where
 * PostConstruct runs Initialize after the properties are set. MessageSourceAccessor stays null
 * until Initialize has run.
 */
using UnityEngine;
using strange.extensions.context.impl;
using strange.extensions.context.api;

using DG.Tweening;


public class I18nFactoryBean 
{
	private GameProperties gameProperties;
	private GameDefManager gameDefManager;
	private StaticMessageSource messageSource;
	private MessageSourceAccessor messageSourceAccessor;
    
	public static I18nFactoryBean Create(GameProperties gameProperties, GameDefManager gameDefManager)
	{
		// The object initializer must set GameDefManager before Initialize reads it.
		I18nFactoryBean i18nFactoryBean = new I18nFactoryBean () { GameProperties = gameProperties, GameDefManager = gameDefManager };
		i18nFactoryBean.Initialize ();
		return i18nFactoryBean;
	}

	[Inject]
	public GameProperties GameProperties 
	{
		get { return gameProperties; }
		set { gameProperties = value; }
	}
	[Inject]
	public GameDefManager GameDefManager 
	{
		get { return gameDefManager; }
		set { gameDefManager = value; }
	}
	public MessageSourceAccessor MessageSourceAccessor 
	{
		get { return messageSourceAccessor; }
	}

	[PostConstruct]
	public void Initialize() 
	{
		// The source is built in a local variable and stored at the end, so if GetStringItems
		// throws, the fields keep their previous values.
		StaticMessageSource messageSource = new StaticMessageSource ();
		foreach (RawDefStrings def in GameDefManager.GetStringItems ()) {
			AddMessage (messageSource, def.code, Locale.SIMPLIFIED_CHINESE, def.zhcnValue);
			AddMessage (messageSource, def.code, Locale.ENGLISH, def.enValue);
		}

		this.messageSource = messageSource;
		this.messageSourceAccessor = new MessageSourceAccessor (messageSource, null);
	}

	private void AddMessage(StaticMessageSource messageSource, string key, string locale, string msgTemp) 
	{
		// An entry is skipped when StringUtils.HasText rejects either its code or its text. A
		// definition missing one language therefore still registers the other.
		if (StringUtils.HasText(key) && StringUtils.HasText(msgTemp)) 
		{
			messageSource.AddMessage(key, locale, msgTemp);
		}
	}

}
