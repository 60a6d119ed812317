/*
 * Holds one purchasable product, with per-store product ids, a generic productID, a price in cents
 * and display details.
 */
using UnityEngine;

public class BillingItem {
	public string gameId;
	public string androidProductId;
	public string iosProductId;
	public string kindleFireProductId;
	public int priceInCents;
	public bool isEntitlement;
	
	public string productID;//androidProductId、iosProductId、kindleFireProductId以外の汎用ID
	public string description;
	public string title;
	public object customData;
	public bool availableInStore;
	public string localPrice;
}
