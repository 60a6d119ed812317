/*
 * Simulates a store backend, with inspector fields choosing whether the store connects, how
 * purchases and restores end, and how long each takes. Init, RestoreTransactions and
 * PurchaseProduct each defer their work through Delay and then raise the base class events.
 */
using System.Collections.Generic;
using System;
using System.Collections;
using UnityEngine;

public class DummyBillingApi : BillingApi
{
    public enum DummyResult
    {
        Success,
        Failure,
        Cancelled
    }

    public DummyResult purchaseResult;
    public DummyResult validationResult;

    public bool storeConnected = true;

    public bool restoresUnlimitedTurns = true;

    public int transactionDelay = 1;

    #region manager

    /// <summary>
    /// Init reports productID, so this must run on each item first, or Init reports whatever
    /// productID already held.
    /// </summary>
    public override void InitProductId(BillingItem item)
    {
        item.productID = item.gameId;
    }

    public override void Init(IList<BillingItem> products)
    {
        Delay(
            delegate ()
            {
                OnStoreConnected(storeConnected);
                foreach (BillingItem product in products)
                {
                    StoreKitProduct storeKitProduct = new StoreKitProduct();
                    storeKitProduct.productIdentifier = product.productID;
                    OnProductDataReceived(storeKitProduct);
                }
            }
        );
    }

    public override void RestoreTransactions()
    {
        // The flag is set before the delay, so the replayed "unlimited" purchase below reports
        // restored as true. It is cleared only after the callbacks run.
        IsRestoringTransactions = true;

        Delay(
            delegate ()
            {
                if (purchaseResult == DummyResult.Success)
                {
                    if (restoresUnlimitedTurns)
                    {
                        OnPurchaseSucceeded("unlimited", null, null);
                    }
                    OnTransactionsRestored();
                }
                else
                {
                    OnTransactionRestoreFailed("Failed to restore transactions");
                }
                IsRestoringTransactions = false;
            }
        );
    }

    public override void PurchaseProduct(string productId)
    {
        Delay(
            delegate ()
            {
                if (purchaseResult == DummyResult.Success)
                {
                    OnPurchaseSucceeded(productId, null, null);
                }
                else if (purchaseResult == DummyResult.Failure)
                {
                    // The product id is passed as the error text.
                    OnPurchaseFailed(productId);
                }
                else if (purchaseResult == DummyResult.Cancelled)
                {
                    OnPurchaseCancelled(productId);
                }
            }
        );
    }

    private void Delay(Action action)
    {
        // Zero runs the action synchronously inside the caller. Any other value makes a coroutine
        // wait that many seconds, so the default 1 delays about one second.
        if (transactionDelay == 0)
        {
            action();
        }
        else
        {
            StartCoroutine(DelayCoroutine(action));
        }
    }

    private IEnumerator DelayCoroutine(Action action)
    {
        yield return new WaitForSeconds(transactionDelay);
        action();
    }

    #endregion
}
