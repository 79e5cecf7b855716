// Stand-in for the in-app billing asset (GSF_InAppController), not a store: it prints each request
// and answers unpaid, so nothing is granted and no pref is set.
using UnityEngine;

public class GSF_InAppController
{
	public static GSF_InAppController Instance { get; } = new GSF_InAppController();
	public void BuyInAppProduct(int productIndex) => Debug.Log("GSF_InAppController: BuyInAppProduct " + productIndex + ": not paid");
	public void RestorePurchases() => Debug.Log("GSF_InAppController: RestorePurchases: nothing was paid");
}
