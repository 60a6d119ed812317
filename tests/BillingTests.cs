using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// One class, since the engine stand-in's game time is static.
/// </summary>
public class BillingTests
{
    /// <summary>
    /// Each event is logged as a string so tests can compare outcomes in order. Success and
    /// restore-finished entries also record IsRestoringTransactions at the moment of the event.
    /// </summary>
    private static DummyBillingApi NewBilling(DummyBillingApi.DummyResult result, List<string> log)
    {
        DummyBillingApi billing = new GameObject("Billing").AddComponent<DummyBillingApi>();
        billing.purchaseResult = result;
        billing.storeConnectedEvent += connected => log.Add("connected " + connected);
        billing.productDataReceived += product => log.Add("product " + product.productIdentifier);
        billing.purchaseSucceededEvent += (productId, receipt, restored, transactionId) =>
            log.Add("succeeded " + productId + " restored " + restored + " restoring " + billing.IsRestoringTransactions);
        billing.purchaseFailedEvent += error => log.Add("failed " + error);
        billing.purchaseCancelledEvent += error => log.Add("cancelled " + error);
        billing.transactionsRestoredEvent += () => log.Add("restored, restoring " + billing.IsRestoringTransactions);
        billing.transactionRestoreFailedEvent += error => log.Add("restore failed " + error);
        return billing;
    }

    [Fact]
    public void InitReportsConnectionAndEachProduct()
    {
        List<string> log = new List<string>();
        DummyBillingApi billing = NewBilling(DummyBillingApi.DummyResult.Success, log);
        billing.transactionDelay = 0;
        BillingItem item = new BillingItem();
        item.gameId = "coins";

        // No time is advanced, so Init reports connection and product data by itself.
        billing.InitProductId(item);
        billing.Init(new List<BillingItem> { item });

        Assert.Equal("coins", item.productID);
        Assert.Equal(new[] { "connected True", "product coins" }, log);
    }

    [Theory]
    [InlineData(DummyBillingApi.DummyResult.Success, "succeeded coins restored False restoring False")]
    [InlineData(DummyBillingApi.DummyResult.Failure, "failed coins")]
    [InlineData(DummyBillingApi.DummyResult.Cancelled, "cancelled coins")]
    public void PurchaseReportsOnlyItsResultAfterTheDelay(DummyBillingApi.DummyResult result, string expected)
    {
        List<string> log = new List<string>();
        DummyBillingApi billing = NewBilling(result, log);

        billing.PurchaseProduct("coins");
        // 0.5 s must leave the purchase unreported, while 0.5 + 0.5 = 1 s reports exactly one
        // outcome.
        MonoBehaviour.AdvanceTime(0.5f);
        Assert.Empty(log);
        MonoBehaviour.AdvanceTime(0.5f);

        Assert.Equal(new[] { expected }, log);
        // Purchasing marks the object as kept across scene loads.
        Assert.True(billing.gameObject.keptAcrossSceneLoads);
    }

    /// <summary>
    /// A successful restore reports the restored "unlimited" purchase before it finishes, both
    /// while still restoring. The flag is cleared afterwards.
    /// </summary>
    [Theory]
    [InlineData(DummyBillingApi.DummyResult.Success, true, "succeeded unlimited restored True restoring True", "restored, restoring True")]
    [InlineData(DummyBillingApi.DummyResult.Success, false, "restored, restoring True")]
    [InlineData(DummyBillingApi.DummyResult.Failure, true, "restore failed Failed to restore transactions")]
    public void RestoreReportsItsOutcome(DummyBillingApi.DummyResult result, bool restoresUnlimitedTurns, params string[] expected)
    {
        List<string> log = new List<string>();
        DummyBillingApi billing = NewBilling(result, log);
        billing.restoresUnlimitedTurns = restoresUnlimitedTurns;

        billing.RestoreTransactions();
        MonoBehaviour.AdvanceTime(1);

        Assert.Equal(expected, log);
        Assert.False(billing.IsRestoringTransactions);
    }

    [Fact]
    public void DataChangedTellsTheBackupManager()
    {
        Application.identifier = "com.example.game";

        AndroidBackup.DataChanged();

        // AndroidJavaObject.calls is shared across tests, so only the latest entry is checked.
        Assert.Equal("android.app.backup.BackupManager.dataChanged(com.example.game)", AndroidJavaObject.calls[AndroidJavaObject.calls.Count - 1]);
    }
}
