// Plays the engine's and the game's part: dotnet run --project example -- <Success|Failure|Cancelled> <gameId>...
using System;
using System.Collections.Generic;
using UnityEngine;

GameObject billingObject = new GameObject("Billing");
DummyBillingApi billing = billingObject.AddComponent<DummyBillingApi>();
// args[0] must name a DummyResult member exactly, or Enum.Parse throws.
billing.purchaseResult = Enum.Parse<DummyBillingApi.DummyResult>(args[0]);
billing.storeConnectedEvent += connected => Console.WriteLine("store connected: " + connected);
billing.productDataReceived += product => Console.WriteLine("product data received: " + product.productIdentifier);
billing.purchaseSucceededEvent += (productId, receipt, restored, transactionId) =>
    Console.WriteLine("purchase succeeded: " + productId + ", restored: " + restored + ", receipt: " + receipt + ", transactionId: " + transactionId);
billing.purchaseFailedEvent += error => Console.WriteLine("purchase failed: " + error);
billing.purchaseCancelledEvent += error => Console.WriteLine("purchase cancelled: " + error);
billing.transactionsRestoredEvent += () => Console.WriteLine("transactions restored");
billing.transactionRestoreFailedEvent += error => Console.WriteLine("transaction restore failed: " + error);

List<BillingItem> items = new List<BillingItem>();
// Every argument after the first becomes one item. With none, Init gets an empty list and nothing
// is bought.
for (int i = 1; i < args.Length; i++)
{
    BillingItem item = new BillingItem();
    item.gameId = args[i];
    // This sets productID from gameId, so it must run before Init and before PurchaseProduct reads
    // productID.
    billing.InitProductId(item);
    items.Add(item);
}
billing.Init(items);
foreach (BillingItem item in items)
{
    billing.PurchaseProduct(item.productID);
}
// Purchase results arrive only as game time advances. Passing one full delay lets every purchase
// report before the restore starts.
MonoBehaviour.AdvanceTime(billing.transactionDelay);
billing.RestoreTransactions();
MonoBehaviour.AdvanceTime(billing.transactionDelay);
Console.WriteLine("kept across scene loads: " + billingObject.keptAcrossSceneLoads);

// The identifier ends up in the backup call, so it is set first.
Application.identifier = "com.example.game";
AndroidBackup.DataChanged();
Console.WriteLine("backup: " + string.Join(", ", AndroidJavaObject.calls));
