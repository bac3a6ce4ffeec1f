/*
 * Strange MVCS context that wires the game at startup. mapBindings registers the custom LitJson
 * importer and binds the model, game properties, game definitions and options, i18n messages and
 * the service. It then adds the network layer, the view-to-mediator and event-to-command pairs,
 * and the GM and log-reporter singletons. postBindings then resolves those two singletons so they
 * exist from startup. Order inside mapBindings matters: GameProperties must be bound before the
 * i18n setup and before NetworkConfiguration, because both read it through GetInstance.
 */
using System.Collections;using strange.extensions.context.api;using strange.extensions.context.impl;using strange.examples.signals;using strange.extensions.command.api;using strange.extensions.command.impl;using UnityEngine;using strange.extensions.context.impl;
public class SignalsContext : MVCSContext
{

	public SignalsContext(MonoBehaviour view) : base(view)
	{
	}

	public SignalsContext(MonoBehaviour view, ContextStartupFlags flags): base(view, flags)
	{
	}

	protected override void mapBindings()
	{
        // Registered before any other binding, so it is in place for all later JSON use.
        LitJsonUtils.RegisterCustomImporter();
		injectionBinder.Bind<Model>().ToSingleton();
        

        ScreenManager.Instance.CheckScale();

        injectionBinder.Bind<GameProperties>().ToValue(GamePropertiesFactoryBean.Create());

		// game-definition/game
		GameDefManager gameDefManager = GameDefManager.INSTANCE;
		injectionBinder.Bind<GameDefManager> ().ToValue(gameDefManager);
		// game-definition/game/option
		injectionBinder.Bind<GameOptions> ().ToValue (gameDefManager.GameOptions);

		// init i18n
		var i18nFactoryBean = I18nFactoryBean.Create (injectionBinder.GetInstance<GameProperties> (), injectionBinder.GetInstance<GameDefManager> ());
		injectionBinder.Bind<MessageSourceAccessor>().ToValue(i18nFactoryBean.MessageSourceAccessor).ToSingleton();

		injectionBinder.Bind<IService>().To<Service>().ToSingleton();

		new NetworkConfiguration ().DoContextConfig (this);

		mediationBinder.Bind<SystemUIView>().To<SystemUIMediator>();

		commandBinder.Bind("Meun_Command").To<MenuCommand> ();

		mediationBinder.Bind<MenuView>().To<MenuMediator>();

		mediationBinder.Bind<NewMenuView>().To<NewMenuMediator>();

		//overUI
		commandBinder.Bind("OverUI_Command").To<OverUICommand> ();

		mediationBinder.Bind<OverUIView>().To<OverUIMediator>();

		//topUI
		commandBinder.Bind("TopUI_Command").To<TopUICommand> ();

		mediationBinder.Bind<TopUIView>().To<TopUIMediator>();

		//UIController
		commandBinder.Bind("UIController_Command").To<UICommand> ();


		//ShopUI
		commandBinder.Bind("ShopUI_Command").To<ShopUICommand> ();

		mediationBinder.Bind<ShopUIView>().To<ShopUIMediator>();


		injectionBinder.Bind<SettingManager>().ToSingleton();

		commandBinder.Bind("Setting_Command").To<SettingCommand> ();

		mediationBinder.Bind<GameView>().To<GameMediator>();

		mediationBinder.Bind<TurnUIView>().To<TurnUIMediator>();

		// Once() makes StartCommand handle only the first START event; after that it is unbound.
		commandBinder.Bind(ContextEvent.START).To<StartCommand>().Once();


		mediationBinder.Bind<BoxGiftAdUIView>().To<BoxGiftAdUIMediator>();


		//BoxTxUI
		mediationBinder.Bind<BoxTxUIView>().To<BoxTxUIMediator>();

		//LevelUpUI
		commandBinder.Bind ("LevelUpUI_Command").To<LevelUpUICommand> ();

		mediationBinder.Bind<LevelUpUIView>().To<LevelUpUIMediator>();

		//boxfulllevelnowcoin
		mediationBinder.Bind<BoxFullLevelNowCoinUIView>().To<BoxFullLevelNowCoinUIMediator>();


		mediationBinder.Bind<TipsUIView>().To<TipsUIMediator>();

		mediationBinder.Bind<KeyBoxUIView>().To<KeyBoxUIMediator>();




		// These must stay bound: Ball2kGmManager injects both command classes, and postBindings
		// resolves it together with the log reporter.
		injectionBinder.Bind<Ball2kGmManager>().ToSingleton();
		injectionBinder.Bind<Ball2kPlayerGmCommands>().ToSingleton();
		injectionBinder.Bind<Ball2kMetadataGmCommands>().ToSingleton();
		injectionBinder.Bind<GameServerLogReporter>().ToSingleton();


	}

	protected override void postBindings()
	{
		// The base postBindings runs first. The two GetInstance calls below only create the
		// singletons, which runs Ball2kGmManager's PostConstruct shell setup.
		base.postBindings ();

		injectionBinder.GetInstance<Ball2kGmManager>();
		injectionBinder.GetInstance<GameServerLogReporter>();
	}
}
