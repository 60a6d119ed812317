/*
 * Defines the common shape of a store billing backend as a persistent MonoBehaviour. Subclasses
 * implement product setup, purchase and restore, then report outcomes through the protected On
 * helpers, which raise the matching public events. Each helper checks for subscribers first, so
 * reporting with nobody listening does nothing. A purchase success carries a restored flag read
 * from IsRestoringTransactions at the moment it is raised. An implementation must therefore set
 * that flag before replaying restored purchases and clear it after they finish.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public abstract class BillingApi : MonoBehaviour
{
    public event Action<bool> storeConnectedEvent;
    public event Action<StoreKitProduct> productDataReceived;
    /// <summary>
    /// The arguments are product id, receipt, restored flag and transaction id, in the order
    /// OnPurchaseSucceeded passes them.
    /// </summary>
    public event Action<string, string, bool, string> purchaseSucceededEvent;
    public event Action<string, string> purchaseAlreadySucceededEvent;
    public event Action<string> purchaseCancelledEvent;
    public event Action<string> purchaseRefundedEvent;
    public event Action<string> purchaseFailedEvent;
    public event Action transactionsRestoredEvent;
    public event Action<string> transactionRestoreFailedEvent;

    /// <summary>
    /// Subclasses set this around a restore; OnPurchaseSucceeded samples it for each success it
    /// reports.
    /// </summary>
    public bool IsRestoringTransactions { get; set; }

    #region manager

    public abstract void InitProductId(BillingItem item);
    public abstract void Init(IList<BillingItem> products);
    public abstract void RestoreTransactions();
    public abstract void PurchaseProduct(string productId);

    #endregion

    private void Start()
    {
        // Keeps the billing object, and with it every event subscription, alive across scene
        // changes. This happens in Start, so it does not apply until the first frame after the
        // object is enabled.
        DontDestroyOnLoad(gameObject);
    }

    protected void OnStoreConnected(bool connected)
    {

        if (storeConnectedEvent != null)
        {
            storeConnectedEvent(connected);
        }
    }

    protected void OnProductDataReceived(StoreKitProduct product)
    {
        if (productDataReceived != null)
        {
            productDataReceived(product);
        }
    }

    protected void OnPurchaseSucceeded(string productId, string receipt, string transactionId)
    {
        if (purchaseSucceededEvent != null)
        {
            // True for purchases replayed by a restore, while IsRestoringTransactions is held true.
            bool restored = IsRestoringTransactions;

            purchaseSucceededEvent(productId, receipt, restored, transactionId);
        }
    }

    protected void OnPurchaseAlreadySucceeded(string productId, string receipt)
    {
        if (purchaseAlreadySucceededEvent != null)
        {
            purchaseAlreadySucceededEvent(productId, receipt);
        }
    }

    protected void OnPurchaseCancelled(string error)
    {
        if (purchaseCancelledEvent != null)
        {
            purchaseCancelledEvent(error);
        }
    }

    protected void OnPurchaseRefunded(string productId)
    {
        if (purchaseRefundedEvent != null)
        {
            purchaseRefundedEvent(productId);
        }
    }

    protected void OnPurchaseFailed(string error)
    {
        if (purchaseFailedEvent != null)
        {
            purchaseFailedEvent(error);
        }
    }

    protected void OnTransactionsRestored()
    {
        if (transactionsRestoredEvent != null)
        {
            transactionsRestoredEvent();
        }
    }

    protected void OnTransactionRestoreFailed(string error)
    {
        if (transactionRestoreFailedEvent != null)
        {
            transactionRestoreFailedEvent(error);
        }
    }

}
