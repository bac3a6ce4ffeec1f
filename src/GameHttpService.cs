/*
 * Sends each client message as its own HTTP POST from a Unity coroutine and publishes the server's
 * replies as events. SendMessage finds the opcode for the message's runtime type in the
 * client-side mapping and wraps opcode and object in a MessageObj. It then starts _requestIt on a
 * MonoBehaviour taken from the context view. The body is a one-element JSON array. The reply is
 * read as a JSON array of type/data objects, and each data part is turned into the server-side
 * class registered for its type. Each reply is then dispatched on MessageDispatcher, with its type
 * as the event key.
 */
using UnityEngine;using System;using System.Collections;using System.Collections.Generic;using System.Threading;using strange.extensions.context.api;using strange.extensions.dispatcher.eventdispatcher.api;using UnityEngine.Networking;using LitJson;using System.Text;using Uzi.Unitoys.Networking;using System.Net;using System.Linq;
public class GameHttpService : IGameHttpService {

	[Inject(ContextKeys.CONTEXT_VIEW)]
	public GameObject ContextView
	{
		get;
		set;
	}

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
	/// Fetched again from the context view on every request. Coroutines on it stop if that object
	/// is destroyed or its GameObject is deactivated, and an unfinished request is then dropped.
	/// </summary>
	private MonoBehaviour _coroutineHost;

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
		// A type with no client-side class is dropped with a warning, and no request is made. For
		// example, system_error is registered with no client-side class.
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
		_coroutineHost = ContextView.GetComponent<MonoBehaviour>();
		_coroutineHost.StartCoroutine (_requestIt (messageData));
	}

	[Obsolete]
	private IEnumerator _requestIt(MessageObj messageData)
	{
		string token = AccessTokenHolder.AccessToken;
		// The real URL carries the token in its query string. loggedUrl leaves the token out, so
		// the log shows only the endpoint and the message type.
		string requestUrl = string.Format ("{0}?accessToken={1}&msgtype={2}", ServiceUrl, token, messageData.type);
		string loggedUrl = string.Format ("{0}?msgtype={1}", ServiceUrl, messageData.type);
		string forRequestData;
		byte[] payload;
		object[] dataPair = _marshal (messageData);
		forRequestData = (string) dataPair[0];
		payload = (byte[]) dataPair [1];
		Debug.LogFormat ("[HTTP] Request: {0} -- {1}", loggedUrl, forRequestData);

		// Put attaches the byte array as the upload body; the verb is switched to POST afterwards.
		UnityWebRequest www = UnityWebRequest.Put(requestUrl, payload);

		www.method = "POST";

		// Request and wait for the desired page.
		yield return www.Send();

		if(www.isHttpError) {
			Debug.LogError(www.error);
		}

		// Status and body are read before Dispose, because disposing releases the download
		// handler.
		long statusCode = www.responseCode;
		string body = www.downloadHandler.text;
		www.Dispose();
		Debug.LogFormat ("[HTTP] Response: {0} -- {1}", statusCode, body);

		// A non-2xx status is only logged; a non-empty body below is still parsed and dispatched.
		if (!(statusCode >= 200 && statusCode < 300)) {
			Debug.LogWarningFormat ("[HTTP] Response Error.");
		}

		if(body != "") {
			Debug.LogWarningFormat ("[HTTP] Response Error.");

			MessageObj[] resultMessages = _unmarshal(body);
			foreach (var item in resultMessages) {
				MessageDispatcher.Dispatch (item.type, item.data);
			}
		}
	}

	/// <summary>
	/// Returns a pair: index 0 is the JSON text, used for logging, and index 1 is its UTF-8 bytes,
	/// used as the body. For example, one message becomes a JSON array holding one object with type
	/// and data keys.
	/// </summary>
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
		// LitJson throws on malformed text, which ends the coroutine before anything is
		// dispatched.
		JsonData items = JsonMapper.ToObject (text);

		IList<MessageObj> result = new List<MessageObj> ();

		foreach (JsonData item in items) {
			// Only an object item with both keys is a message; any other item is skipped.
			if (item.IsObject && item.ContainsKey ("type") && item.ContainsKey ("data")) {
				MessageObj messageObj = new MessageObj ();
				string messageType = (string)item ["type"];
				JsonData messageDataJsonData = item ["data"];
				Type messageClass = TwoWayMessageMapping.ScMapping.GetMessageClass (messageType);
				messageObj.type = messageType;
				messageObj.data = messageDataJsonData;
				// An opcode with no server-side class is still dispatched, with data left as raw
				// JsonData.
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
