/*
 * Buys or restores the non-consumable products through AppStore and grants them by index. Only
 * index 0 has an effect: it calls AdsManager.RemoveAds.
 */
using UnityEngine;
using Store;

public class IAPController : MonoBehaviour {

	/// <summary>
	/// Product 0 is "No Ads".
	/// </summary>
	[SerializeField]
	private string[] nonConsumableProductIds;

	private static IAPController _instance;

	public static IAPController SharedInstance{
		get{ return _instance; }
	}

	void Awake(){
		_instance = this;
	}

	public void PurchaseNonConsumableProduct(int index)
	{
		// The product is granted only when the store reports the purchase as paid.
		if (AppStore.Purchase (nonConsumableProductIds [index])) {
			GrantProduct (index);
		}
	}

	public void RestorePurchases()
	{
		foreach (string productId in AppStore.Restore (nonConsumableProductIds)) {
			// An id that is not in the list maps to -1, which grants nothing.
			GrantProduct (System.Array.IndexOf (nonConsumableProductIds, productId));
		}
	}

	void GrantProduct(int index)
	{
		if (index == 0) {
			AdsManager.SharedInstance.RemoveAds ();
		}
	}
}
