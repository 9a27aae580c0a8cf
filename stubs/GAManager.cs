// Stand-in for the analytics service: prints each event with its values on one line instead of
// sending it.
using UnityEngine;

public class GAManager : MonoBehaviour
{
	public void LogDesignEvent(string eventName)
	{
		Debug.Log("Analytics design event: " + eventName);
	}

	public void LogResourceEvent(bool isSink, string currency, float amount, string itemType, string itemId)
	{
		Debug.Log("Analytics resource event: " + (isSink ? "spent " : "gained ") + amount + " " + currency + " for " + itemType + "/" + itemId);
	}

	public void LogBusinessEvent(int amount, string currency, string itemType, string receipt, string signature)
	{
		Debug.Log("Analytics business event: " + amount + " " + currency + " for " + itemType + ", receipt '" + receipt + "', signature '" + signature + "'");
	}
}
