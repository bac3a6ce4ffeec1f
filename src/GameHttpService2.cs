using UnityEngine;using System;using System.Collections;using System.Collections.Generic;using System.IO;using System.Threading;using strange.extensions.context.api;using strange.extensions.dispatcher.eventdispatcher.api;using UnityEngine.Networking;using LitJson;using System.Text;using Uzi.Unitoys.Networking;using System.Net;using System.Linq;
/// <summary>
/// Same message flow as GameHttpService on HttpWebRequest callbacks, which run off the Unity main
/// thread.
/// </summary>
public class GameHttpService2 : IGameHttpService {

	[Inject]
	public TwoWayMessageMapping TwoWayMessageMapping {
		get;
		set;
	}

	[Inject(Ball2kContextKeys.MESSAGE_DISPATCHER)]
	public IEventDispatcher MessageDispatcher {
		get;
		set;
	}

	private string _serviceUrl;

	public string ServiceUrl {
		get {
			return _serviceUrl;
		}
		set {
			_serviceUrl = value;
			Debug.LogFormat ("[HTTP] _serviceUrl = {0}", _serviceUrl);
		}
	}

	/// <summary>
	/// Holds only the latest message; a second send before the stream callback runs makes both
	/// requests write this one.
	/// </summary>
	private MessageObj _messageObj;

	[PostConstruct]
	public void Initialize() {
		
	}

	public void SendMessage(object messageData)
	{
		if (messageData == null) {
			return;
		}

		Type messageClass = messageData.GetType ();
		string messageType = TwoWayMessageMapping.CsMapping.GetMessageOpCode (messageClass);
		if (messageType == null) {
			Debug.LogWarningFormat ("[HTTP] not found cs opCode messageClass = {0}", messageClass);
			return;
		}

		MessageObj messageObj = new MessageObj ();
		messageObj.type = messageType;
		messageObj.data = messageData;

		_doRequest (messageObj);
	}

	private void _doRequest(MessageObj messageData)
	{
		_messageObj = messageData;

		_startStreamingRequest ();
	}

	private void _startStreamingRequest()
	{
		string token = AccessTokenHolder.AccessToken;
		// Unlike GameHttpService, no msgtype is added to the URL; the type travels only in the
		// body.
		Uri servierUri = new Uri (string.Format ("{0}?accessToken={1}", ServiceUrl, token));
		HttpWebRequest request = HttpWebRequest.Create (servierUri) as HttpWebRequest;
		request.Method = "POST";
		request.BeginGetRequestStream (CallbackFoGetRequestStream, request);
	}

	void CallbackFoGetRequestStream(IAsyncResult ar)
	{
		HttpWebRequest myRequest = (HttpWebRequest)ar.AsyncState;


		string forRequestData;
		byte[] payload;
		object[] dataPair = _marshal (_messageObj);
		forRequestData = (string) dataPair[0];
		payload = (byte[]) dataPair [1];
		Debug.LogFormat ("[HTTP] Request: {0} -- {1}", ServiceUrl, forRequestData);

		// The payload is written only after the request stream is ready in this callback.
		Stream newStream = myRequest.EndGetRequestStream(ar);
		newStream.Write(payload, 0, payload.Length);
		newStream.Close();

		myRequest.BeginGetResponse(CallbackFoGetResponse, myRequest);
	}

	void CallbackFoGetResponse(IAsyncResult ar)
	{
		HttpWebRequest request = (HttpWebRequest)ar.AsyncState;
		//从BeginGetResponse的结果中获取WebResponse对象相应
		HttpWebResponse response = (HttpWebResponse)request.EndGetResponse(ar);
		Stream receiveStream = response.GetResponseStream();
		StreamReader readStream = new StreamReader(receiveStream);
		string result = readStream.ReadToEnd();
		int statusCode = (int) response.StatusCode;
		receiveStream.Close();
		readStream.Close();
		response.Close();

		Debug.LogFormat ("[HTTP] Response: {0} -- {1}", statusCode, result);

		// Here a non-2xx reply is dropped without dispatching, unlike GameHttpService.
		if (!(statusCode >= 200 && statusCode < 300)) {
			Debug.LogWarningFormat ("[HTTP] Response Error.");
			return;
		}

		MessageObj[] resultMessages = _unmarshal(result);

		// Dispatch goes to the main thread because listeners may touch Unity objects.
		Loom.RunOnMainThread (() => {
			foreach (var item in resultMessages) {
				MessageDispatcher.Dispatch (item.type, item.data);
			}
		});
	}

	private object[] _marshal(MessageObj messageData)
	{
		string resultText;
		byte[] payload;
		IList<MessageObj> messageObjs = new List<MessageObj>(){ messageData };
		resultText = JsonMapper.ToJson(messageObjs);
		payload = System.Text.Encoding.UTF8.GetBytes(resultText);
		return new object[]{ resultText, payload };
	}

	private MessageObj[] _unmarshal(string text)
	{
		JsonData out1 = JsonMapper.ToObject (text);

		IList<MessageObj> result = new List<MessageObj> ();

		foreach (JsonData item1 in out1) {
			string itemJson = item1.ToJson ();
			if (itemJson.Contains ("type") && itemJson.Contains ("data")) {
				MessageObj messageObj = new MessageObj ();
				string messageType = (string)item1 ["type"];
				JsonData messageDataJsonData = item1 ["data"];
				Type messageClass = TwoWayMessageMapping.ScMapping.GetMessageClass (messageType);
				messageObj.type = messageType;
				messageObj.data = messageDataJsonData;
				if (messageClass != null) {
					var messageDataObject = JsonMapper.ToObject (messageDataJsonData.ToJson (), messageClass);
					messageObj.data = messageDataObject;
				} else {
					Debug.LogWarningFormat ("[HTTP] Not found sc messageClass opCode = {0}", messageType);
				}
				result.Add (messageObj);
			}
		}

		return result.ToArray ();
	}

}
