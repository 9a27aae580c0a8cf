// Stand-in for the app store's billing: every purchase comes back unpaid and nothing is restored.
using UnityEngine;

public class StoreManager : MonoBehaviour
{
	public void PurchasePackage(string package)
	{
		GameManager.Instance.PurchaseProductResult(package, false, "", "");
	}

	public void RestoreCompletedTransactions()
	{
		Debug.Log("Store: no purchases to restore");
	}
}
