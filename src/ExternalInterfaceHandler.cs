/*
 * Hands requests (ads, store, rating, analytics, ...) to the phone's native side and gives its
 * answer, when there is one, to the request's callback.
 */
using UnityEngine;

public class ExternalInterfaceHandler
{
	public delegate void ReceivedCallBack(eEXTERNAL_REQ_TYPE eRequestType, string strRequestedData, string result);

	public static ExternalInterfaceHandler Instance = new ExternalInterfaceHandler();

	public void SendRequest(eEXTERNAL_REQ_TYPE peRequestType, string pstrData, ReceivedCallBack pCallBack)
	{
		NativeServices.Send(peRequestType.ToString(), pstrData, delegate(string pstrResult)
		{
			if (pCallBack != null)
			{
				pCallBack(peRequestType, pstrData, pstrResult);
			}
		});
	}
}
