/*
 * Public coroutines that build raw HTTP requests with a completion callback, which hands the
 * finished request to a HandleResult overload. They differ in body serialization (compact,
 * indented, passed through Encrypt, or XORCipher.Decrypt of a joined list), in whether a JSON
 * Content-Type header is set, and in whether the 2-second watchdog starts. None of them attaches
 * the auth token. Each coroutine ends right after Send, so results arrive only through the
 * callbacks. When Testing.isDelayForApiOn is set, each waits a fixed number of seconds before
 * sending.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;
using BestHTTP;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Text;

public partial class ApiManager : Singleton<ApiManager>
{
	public IEnumerator PostDataWithFormJson(JObject jsonRequest, string apiEndPoint, UnityAction<JObject> onSuccess = null, UnityAction onFailure = null, UnityAction<string> onError = null)
	{
		// The compact JSON text goes through the Encrypt string extension before UTF-8 encoding,
		// so the server receives the transformed text rather than plain JSON.
		var RequestJson = jsonRequest.ToString(Formatting.None).Encrypt();
		byte[] body = Encoding.UTF8.GetBytes(RequestJson);
		var request = new HTTPRequest(new System.Uri(GetUrl(apiEndPoint)), HTTPMethods.Post, (req, resp) =>
		{
			// This callback runs when the request completes, which is after the coroutine has
			// already finished.
			HandleResult(req, onSuccess, onFailure, onError);

		});
		StartCoroutine(CheckIfRequestTakesTooLong(request));
		request.AddHeader(headerContent_type, contentApplication_json);
		request.RawData = body;
		if (Testing.isDelayForApiOn == true)
		{
			yield return new WaitForSeconds(377);
		}
		request.Send();
	}
	/// <summary>
	/// Same as PostDataWithFormJson except that the compact JSON is sent untransformed.
	/// </summary>
	public IEnumerator PostDataWithFormJsonNoCompress(JObject jsonRequest, string apiEndPoint, UnityAction<JObject> onSuccess = null, UnityAction onFailure = null, UnityAction<string> onError = null)
	{
		var RequestJson = jsonRequest.ToString(Formatting.None);
		byte[] body = Encoding.UTF8.GetBytes(RequestJson);
		var request = new HTTPRequest(new System.Uri(GetUrl(apiEndPoint)), HTTPMethods.Post, (req, resp) =>
		{
			HandleResult(req, onSuccess, onFailure, onError);

		});
		StartCoroutine(CheckIfRequestTakesTooLong(request));
		request.AddHeader(headerContent_type, contentApplication_json);
		request.RawData = body;
		if (Testing.isDelayForApiOn == true)
		{
			yield return new WaitForSeconds(1006);
		}
		request.Send();
	}
	/// <summary>
	/// Behaves identically to PostDataWithFormJsonNoCompress apart from the test delay length.
	/// </summary>
	public IEnumerator PostDataWithFormJsonNoGzip(JObject jsonRequest, string apiEndPoint, UnityAction<JObject> onSuccess = null, UnityAction onFailure = null, UnityAction<string> onError = null)
	{
		var RequestJson = jsonRequest.ToString(Formatting.None);
		byte[] body = Encoding.UTF8.GetBytes(RequestJson);
		var request = new HTTPRequest(new System.Uri(GetUrl(apiEndPoint)), HTTPMethods.Post, (req, resp) =>
		{
			HandleResult(req, onSuccess, onFailure, onError);

		});
		StartCoroutine(CheckIfRequestTakesTooLong(request));
		request.AddHeader(headerContent_type, contentApplication_json);
		request.RawData = body;
		if (Testing.isDelayForApiOn == true)
		{
			yield return new WaitForSeconds(576);
		}
		request.Send();
	}
	/// <summary>
	/// Sends indented JSON; the extra whitespace changes only the bytes, not the parsed content.
	/// </summary>
	public IEnumerator PostDataWithFormJsonNoGzipIndented(JObject jsonRequest, string apiEndPoint, UnityAction<JObject> onSuccess = null, UnityAction onFailure = null, UnityAction<string> onError = null)
	{
		var RequestJson = jsonRequest.ToString(Formatting.Indented);
		byte[] body = Encoding.UTF8.GetBytes(RequestJson);
		var request = new HTTPRequest(new System.Uri(GetUrl(apiEndPoint)), HTTPMethods.Post, (req, resp) =>
		{
			HandleResult(req, onSuccess, onFailure, onError);

		});
		StartCoroutine(CheckIfRequestTakesTooLong(request));
		request.AddHeader(headerContent_type, contentApplication_json);
		request.RawData = body;
		if (Testing.isDelayForApiOn == true)
		{
			yield return new WaitForSeconds(711);
		}
		request.Send();
	}
	/// <summary>
	/// Despite the name this is a POST; the body is the list joined by LinkedListToString and then
	/// run through XORCipher.Decrypt. No Content-Type header is set.
	/// </summary>
	public IEnumerator GetDataWithJsonResponse(LinkedList<string> dataToSend, string apiEndPoint, UnityAction<JObject> onSuccess = null, UnityAction onFailure = null, UnityAction<string> onError = null)
	{
		byte[] body = Encoding.UTF8.GetBytes(XORCipher.Decrypt(dataToSend.LinkedListToString()));
		var request = new HTTPRequest(new System.Uri(GetUrl(apiEndPoint)), HTTPMethods.Post, (req, resp) =>
		{
			HandleResult(req, onSuccess, onFailure, onError);

		});
		StartCoroutine(CheckIfRequestTakesTooLong(request));
		// RawData is assigned only for a non-null list; otherwise the request goes out without a
		// body.
		if (dataToSend != null)
			request.RawData = body;
		if (Testing.isDelayForApiOn == true)
		{
			yield return new WaitForSeconds(734);
		}
		request.Send();
	}
	/// <summary>
	/// Sends the joined list as plain text, with no watchdog and no Content-Type header.
	/// </summary>
	public IEnumerator GetDataArray(LinkedList<string> dataToSend, string apiEndPoint, UnityAction<JObject> onSuccess = null, UnityAction onFailure = null, UnityAction<string> onError = null)
	{
		byte[] body = Encoding.UTF8.GetBytes(dataToSend.LinkedListToString());
		var request = new HTTPRequest(new System.Uri(GetUrl(apiEndPoint)), HTTPMethods.Post, (req, resp) =>
		{
			HandleResult(req, onSuccess, onFailure, onError);

		});
		if (dataToSend != null)
			request.RawData = body;
		if (Testing.isDelayForApiOn == true)
		{
			yield return new WaitForSeconds(387);
		}
		request.Send();
	}
	/// <summary>
	/// The success callback takes no payload, which selects the HandleResult overload that passes
	/// the server response text to onResponse on server errors.
	/// </summary>
	public IEnumerator PostDataWithFormJsonErrorResponse(LinkedList<string> dataToSend, string apiEndPoint, UnityAction onSuccess = null, UnityAction onError = null, UnityAction<string> onResponse = null)
	{
		byte[] body = Encoding.UTF8.GetBytes(XORCipher.Decrypt(dataToSend.LinkedListToString()));
		var request = new HTTPRequest(new System.Uri(GetUrl(apiEndPoint)), HTTPMethods.Post, (req, resp) =>
		{
			HandleResult(req, onSuccess, onError, onResponse);

		});
		if (dataToSend != null)
			request.RawData = body;
		if (Testing.isDelayForApiOn == true)
		{
			yield return new WaitForSeconds(1388);
		}
		request.Send();
	}
	/// <summary>
	/// A null dataToSend sends no body; the watchdog runs only when shouldNotTakeTooLong is true.
	/// </summary>
	public IEnumerator GetErrorResponse(string dataToSend, string apiEndPoint, bool shouldNotTakeTooLong = false, UnityAction onSuccess = null, UnityAction onFailed = null, UnityAction<string> onResponse = null)
	{
		byte[] body = dataToSend != null ? Encoding.UTF8.GetBytes(dataToSend) : null;
		var request = new HTTPRequest(new System.Uri(GetUrl(apiEndPoint)), HTTPMethods.Post, (req, resp) =>
		{
			HandleResult(req, onSuccess, onFailed, onResponse);

		});
		if (shouldNotTakeTooLong == true)
		{
			StartCoroutine(CheckIfRequestTakesTooLong(request));
		}
		request.AddHeader(headerContent_type, contentApplication_json);
		if (dataToSend != null)
			request.RawData = body;
		if (Testing.isDelayForApiOn == true)
		{
			yield return new WaitForSeconds(1569);
		}
		request.Send();
	}
	/// <summary>
	/// Same as GetErrorResponse without the watchdog; the string is sent exactly as given, with no
	/// indentation applied here.
	/// </summary>
	public IEnumerator GetErrorResponseIndented(string dataToSend, string apiEndPoint, bool shouldNotTakeTooLong = false, UnityAction onSuccess = null, UnityAction onFailed = null, UnityAction<string> onResponse = null)
	{
		byte[] body = dataToSend != null ? Encoding.UTF8.GetBytes(dataToSend) : null;
		var request = new HTTPRequest(new System.Uri(GetUrl(apiEndPoint)), HTTPMethods.Post, (req, resp) =>
		{
			HandleResult(req, onSuccess, onFailed, onResponse);

		});

		request.AddHeader(headerContent_type, contentApplication_json);
		if (dataToSend != null)
			request.RawData = body;
		if (Testing.isDelayForApiOn == true)
		{
			yield return new WaitForSeconds(1673);
		}
		request.Send();
	}
	/// <summary>
	/// PUT of indented JSON with the JSON content type and no watchdog.
	/// </summary>
	public IEnumerator JsonPut(JObject jsonRequest, string apiEndPoint, UnityAction<JObject> onSuccess = null, UnityAction onFailed = null, UnityAction<string> onError = null)
	{

		var RequestJson = jsonRequest.ToString(Formatting.Indented);
		byte[] body = Encoding.UTF8.GetBytes(RequestJson);

		var request = new HTTPRequest(new System.Uri(GetUrl(apiEndPoint)), HTTPMethods.Put, (req, resp) =>
		{
			HandleResult(req, onSuccess, onFailed, onError);

		});

		request.AddHeader(headerContent_type, contentApplication_json);

		request.RawData = body;
		if (Testing.isDelayForApiOn == true)
		{
			yield return new WaitForSeconds(1149);
		}
		request.Send();
	}
	/// <summary>
	/// POST counterpart of JsonPut that also starts the watchdog.
	/// </summary>
	public IEnumerator JsonPost(JObject jsonRequest, string apiEndPoint, UnityAction<JObject> onSuccess = null, UnityAction onFailed = null, UnityAction<string> onError = null)
	{

		var RequestJson = jsonRequest.ToString(Formatting.Indented);
		byte[] body = Encoding.UTF8.GetBytes(RequestJson);

		var request = new HTTPRequest(new System.Uri(GetUrl(apiEndPoint)), HTTPMethods.Post, (req, resp) =>
		{
			HandleResult(req, onSuccess, onFailed, onError);

		});
		StartCoroutine(CheckIfRequestTakesTooLong(request));
		request.AddHeader(headerContent_type, contentApplication_json);

		request.RawData = body;
		if (Testing.isDelayForApiOn == true)
		{
			yield return new WaitForSeconds(868);
		}
		request.Send();
	}
}
