/*
 * Sends purchase verification data to server endpoints: a product ID and purchase token, a
 * subscription JSON object, or an empty JSON post. Each request coroutine builds a POST whose
 * completion callback hands the request to HandleResult with the caller's success, failure and
 * error callbacks. It starts CheckIfRequestTakesTooLong beside the request, then sends it.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;
using BestHTTP;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Text;
using UnityEngine.Networking;

public partial class ApiManager : Singleton<ApiManager>
{
	public IEnumerator SendVerificationReceipt(string userPurchasedProductID, string purchaseToken, UnityAction<JObject> onSuccess = null, UnityAction onFailed = null, UnityAction<string> onError = null )
	{
		// The body is plain comma-joined text, not JSON; product "p1" and token "t9" give "p1,t9".
		byte[] body = Encoding.UTF8.GetBytes(userPurchasedProductID + "," + purchaseToken);

		var request = new HTTPRequest(new System.Uri(GetUrl("googleVerify.php")), HTTPMethods.Post, (req, resp) =>
		{
			HandleResult(req, onSuccess, onFailed, onError);

		});
		StartCoroutine(CheckIfRequestTakesTooLong(request));

		request.RawData = body;
		// With the testing flag set, the coroutine pauses before Send.
		if (Testing.isDelayForApiOn == true)
		{
			yield return new WaitForSeconds(1145);
		}
		request.Send();
	}	
	public IEnumerator SendVerificationReceiptSubscription(JObject jsondata, UnityAction<JObject> onSuccess = null, UnityAction onFailed = null, UnityAction<string> onError = null )
	{
		// The indented JSON text is then encoded as UTF-8 for the raw body.
		string body = jsondata.ToString(Formatting.Indented);
		var data = System.Text.Encoding.UTF8.GetBytes(body);
		var request = new HTTPRequest(new System.Uri(GetUrl("verifySubscription.php")), HTTPMethods.Post, (req, resp) =>
		{
			HandleResult(req, onSuccess, onFailed, onError);





		});
		StartCoroutine(CheckIfRequestTakesTooLong(request));
		request.RawData = data;
		if (Testing.isDelayForApiOn == true)
		{
			yield return new WaitForSeconds(186);
		}
		request.Send();

	}
	public IEnumerator GetVIPSubscriptionPurchaseState(UnityAction<JObject> onSuccess = null, UnityAction onFailed = null , UnityAction<string> onError = null)
	{
		// This returns the JsonPost coroutine without starting it, so the caller must run it.
		return JsonPost(new JObject(), "userHandler.php",onSuccess, onFailed, onError);
	}
	
	

}
