/*
 * Sets up the client network layer inside a Strange MVCS context. DoContextConfig first builds the
 * two-way opcode table and binds it. It then binds the named message dispatcher, the HTTP service,
 * and the message handler and sender. Finally it calls InstantiateBeans, which resolves the HTTP
 * service, sets its URL from GameProperties and creates the message handler. The bindings must
 * come before InstantiateBeans, since it resolves instances through them.
 */
using UnityEngine;using System.Collections;using System.Collections.Generic;using System;using strange.extensions.context.impl;using strange.extensions.dispatcher.eventdispatcher.api;using strange.extensions.dispatcher.eventdispatcher.impl;
public class NetworkConfiguration
{
	private static readonly string SERVER_URL_TEST = "http://10.5.19.251:8080/api/messages";

	private static readonly string SERVER_URL_DEBUG = "https://test.gameserver.example/api/messages";

	private static readonly string SERVER_URL_RELEASE = "https://gameserver.example/api/messages";

	public void DoContextConfig(MVCSContext context)
	{
		var twoWayMessageMapping = CreateTwoWayMessageMapping ();
		context.injectionBinder.Bind<TwoWayMessageMapping>().ToValue(twoWayMessageMapping);
		// This is a named binding. Only injection points that ask for
		// Ball2kContextKeys.MESSAGE_DISPATCHER get this dispatcher, and both HTTP services publish
		// replies through it.
		context.injectionBinder.Bind<IEventDispatcher> ().To<EventDispatcher> ().ToSingleton ().ToName (Ball2kContextKeys.MESSAGE_DISPATCHER);
		// GameHttpService is the bound implementation. The cast in InstantiateBeans depends on
		// that and would fail for GameHttpService2.
		context.injectionBinder.Bind<IGameHttpService>().To<GameHttpService>().ToSingleton();
		context.injectionBinder.Bind<Ball2kMessageHandler>().ToSingleton();
		context.injectionBinder.Bind<Ball2kMessageSender>().ToSingleton();
		InstantiateBeans (context);
	}

	public void InstantiateBeans(MVCSContext context)
	{
		// Debug builds use the debug server; all others use release. SERVER_URL_TEST is never
		// chosen here. Config/Application's ServerUrl then replaces either choice.
		string serverUrl = SERVER_URL_RELEASE;
		if (Debug.isDebugBuild) {
			serverUrl = SERVER_URL_DEBUG;
		} else {
			serverUrl = SERVER_URL_RELEASE;
		}
		serverUrl = context.injectionBinder.GetInstance<GameProperties>().ServerUrl;

		GameHttpService gameHttpService = (GameHttpService)context.injectionBinder.GetInstance<IGameHttpService>();
		gameHttpService.ServiceUrl = serverUrl;

		// Resolved only so the singleton is created now; the returned instance is discarded.
		context.injectionBinder.GetInstance<Ball2kMessageHandler> ();
	}

	private TwoWayMessageMapping CreateTwoWayMessageMapping()
	{
		// Each AddMapping registers one opcode on both sides. The first class is what the client
		// sends, and the second is what it expects back.
		TwoWayMessageMapping twoWayMessageMapping = new TwoWayMessageMapping ();

		twoWayMessageMapping.AddMapping (MessageTypeEum.account_sign_in_social, typeof(CsAccountSignInSocial), typeof(ScAccountSignInSocial));
		twoWayMessageMapping.AddMapping (MessageTypeEum.system_keep_alive, typeof(CsSystem_keep_alive), typeof(ScSystem_keep_alive));

		// system_error has no client-side class. MessageMapping ignores the null, so this opcode
		// is only recognised in replies, and SendMessage cannot send it.
		twoWayMessageMapping.AddMapping (MessageTypeEum.system_error, null, typeof(ScSystemError));
		twoWayMessageMapping.AddMapping (MessageTypeEum.system_client_report, typeof(CsSystemClientReport), typeof(ScSystemClientReport));


		twoWayMessageMapping.AddMapping (MessageTypeEum.Ball_getMyEat, typeof(CsBallGetMyEat), typeof(ScBallGetMyEat));
		twoWayMessageMapping.AddMapping (MessageTypeEum.Ball_getBallState, typeof(CsBallGetBallState), typeof(ScBallGetBallState));
		twoWayMessageMapping.AddMapping (MessageTypeEum.Ball_openBall, typeof(CsBall_openBall), typeof(ScBall_openBall));


		twoWayMessageMapping.AddMapping (MessageTypeEum.Ball_Withdrawal, typeof(CsBallWithdrawal), typeof(ScBallWithdrawal));

		twoWayMessageMapping.AddMapping (MessageTypeEum.Ball_getKnapsackOrders, typeof(CsKnapsackOrdersHistory), typeof(ScKnapsackOrdersHistory));
		twoWayMessageMapping.AddMapping (MessageTypeEum.system_getGameOptionValue, typeof(CsSystem_VersionController), typeof(ScSystem_VersionController));

		return twoWayMessageMapping;
	}

}
