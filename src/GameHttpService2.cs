/*
 * An HTTP transport with the same SendMessage contract as GameHttpService, built on
 * HttpWebRequest's asynchronous Begin/End calls instead of a coroutine. The request-stream
 * callback writes the marshalled JSON array, then asks for the response. The response callback
 * reads the body and parses it only for a 2xx status. Listeners must run on Unity's main thread
 * rather than the callback's thread, so the dispatch loop is handed to Loom. The network
 * configuration binds GameHttpService to IGameHttpService, not this class.
 */
using UnityEngine;using System;using System.Collections;using System.Collections.Generic;using System.IO;using System.Threading;using strange.extensions.context.api;using strange.extensions.dispatcher.eventdispatcher.api;using UnityEngine.Networking;using LitJson;using System.Text;using Uzi.Unitoys.Networking;using System.Net;using System.Linq;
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

	[PostConstruct]
	public void Initialize() {
		// Loom is first called here, on the main thread, since its replies are queued to it from callbacks.
		Loom.GetInstance ();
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
		_startStreamingRequest (messageData);
	}

	private void _startStreamingRequest(MessageObj messageData)
	{
		string token = AccessTokenHolder.AccessToken;
		// Unlike GameHttpService, the opcode is not added to the URL; it travels only inside the
		// JSON body.
		Uri serverUri = new Uri (string.Format ("{0}?accessToken={1}", ServiceUrl, token));
		HttpWebRequest request = HttpWebRequest.Create (serverUri) as HttpWebRequest;
		request.Method = "POST";
		// Each request carries its own message to its callback, so a second send cannot overwrite it.
		request.BeginGetRequestStream (ar => CallbackForGetRequestStream (ar, messageData), request);
	}

	void CallbackForGetRequestStream(IAsyncResult ar, MessageObj messageData)
	{
		// AsyncState is the request object that was passed as state to BeginGetRequestStream.
		HttpWebRequest myRequest = (HttpWebRequest)ar.AsyncState;


		string forRequestData;
		byte[] payload;
		object[] dataPair = _marshal (messageData);
		forRequestData = (string) dataPair[0];
		payload = (byte[]) dataPair [1];
		Debug.LogFormat ("[HTTP] Request: {0} -- {1}", ServiceUrl, forRequestData);

		// Only a WebException is caught here. In that case the send is abandoned with a warning
		// and nothing is dispatched.
		try {
			Stream newStream = myRequest.EndGetRequestStream(ar);
			newStream.Write(payload, 0, payload.Length);
			newStream.Close();
		} catch (WebException e) {
			Debug.LogWarningFormat ("[HTTP] Request Error. {0}", e.Message);
			return;
		}

		// The response is requested only after the request stream has been written and closed, so
		// the body has been handed over first.
		myRequest.BeginGetResponse(CallbackForGetResponse, myRequest);
	}

	void CallbackForGetResponse(IAsyncResult ar)
	{
		HttpWebRequest request = (HttpWebRequest)ar.AsyncState;
		HttpWebResponse response;
		try {
			//从BeginGetResponse的结果中获取WebResponse对象相应
			response = (HttpWebResponse)request.EndGetResponse(ar);
		} catch (WebException e) {
			// A 4xx/5xx reply throws too and carries its response; a failed connection carries none.
			response = (HttpWebResponse)e.Response;
			if (response == null) {
				Debug.LogWarningFormat ("[HTTP] Response Error. {0}", e.Message);
				return;
			}
		}
		string result;
		int statusCode;
		try {
			Stream receiveStream = response.GetResponseStream();
			StreamReader readStream = new StreamReader(receiveStream);
			result = readStream.ReadToEnd();
			// The status is read inside this try, so if an IOException is thrown the method
			// returns before using it. The finally closes the response on both paths.
			statusCode = (int) response.StatusCode;
			receiveStream.Close();
			readStream.Close();
		} catch (IOException e) {
			Debug.LogWarningFormat ("[HTTP] Response Error. {0}", e.Message);
			return;
		} finally {
			response.Close();
		}

		Debug.LogFormat ("[HTTP] Response: {0} -- {1}", statusCode, result);

		// Unlike GameHttpService, a non-2xx reply stops here with nothing dispatched. This
		// includes an error reply recovered from a WebException.
		if (!(statusCode >= 200 && statusCode < 300)) {
			Debug.LogWarningFormat ("[HTTP] Response Error.");
			return;
		}

		// Parsing runs on the callback thread, and only the dispatch loop is queued to the main
		// thread.
		MessageObj[] resultMessages = _unmarshal(result);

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
		JsonData items = JsonMapper.ToObject (text);

		IList<MessageObj> result = new List<MessageObj> ();

		foreach (JsonData item in items) {
			// Array items that are not objects with both type and data keys are skipped. An item
			// whose type has no server-side class is kept with its raw JsonData.
			if (item.IsObject && item.ContainsKey ("type") && item.ContainsKey ("data")) {
				MessageObj messageObj = new MessageObj ();
				string messageType = (string)item ["type"];
				JsonData messageDataJsonData = item ["data"];
				Type messageClass = TwoWayMessageMapping.ScMapping.GetMessageClass (messageType);
				messageObj.type = messageType;
				messageObj.data = messageDataJsonData;
				if (messageClass != null) {
					messageObj.data = JsonMapper.ToObject (messageDataJsonData.ToJson (), messageClass);
				} else {
					Debug.LogWarningFormat ("[HTTP] Not found sc messageClass opCode = {0}", messageType);
				}
				result.Add (messageObj);
			}
		}

		return result.ToArray ();
	}

}
