namespace strange.examples.signals
{
	using System;
	using UnityEngine.Networking;
	using UnityEngine;
	using System.Collections;
	using UnityEngine.Assertions;
	using strange.extensions.context.api;

	/// Use a Service class to encapsulate interaction
	/// with the outside world, particularly a server.
	/// 
	/// In this case, we're using UnityWebRequest and a coroutine
	/// to post the message type to a server.
	public class Service : IService
	{
		private GameObject _contextView;

		[Inject(ContextKeys.CONTEXT_VIEW)]
		public GameObject contextView
		{
			get { return _contextView; }
			set { _contextView = value; }
		}

		private string upload_url = "http://upload-host.example/upload";

		public Service()
		{
		}

		public void Request(MessageData messageData)
		{
			// This is our hook into the MVCSContext's MonoBehaviour
			// since we need a MonoBehaviour to run the coroutine
			SignalsRoot rootView = contextView.GetComponent<SignalsRoot>();

			Debug.Log("测试数据" + upload_url);
			rootView.StartCoroutine(MUpload(messageData));
		}

		[Obsolete]
		IEnumerator MUpload(MessageData messageData)
		{
			// The body is a single form-style pair; a message type of 2 gives "messageType=2",
			// sent as UTF-8 bytes.
			string messageType = "messageType=" + messageData.messageType;
			byte[] postBytes = System.Text.Encoding.UTF8.GetBytes(messageType);

			// Put takes the raw byte body as it is, and the method is then switched to POST.
			UnityWebRequest www = UnityWebRequest.Put(upload_url, postBytes);
			www.method = "POST";

			yield return www.Send();

			if (www.isHttpError || www.isNetworkError)
			{

				Debug.Log(www.error);
			}
			else
			{
				Debug.Log("Upload complete!");
			}
			www.Dispose();

			// Dispatched whatever the upload outcome, so listeners also run after an HTTP error.
			GameSignalManager.getInstance().GC_WebServiceSignal.Dispatch(messageData);

		}
	}
}
