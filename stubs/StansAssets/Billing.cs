// Stand-in for Stan's Assets Ultimate Mobile billing (UM_InAppPurchaseManager and its client): a store that answers every
// purchase as not paid and knows no product as owned, unless a test marks it so.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class UM_InAppPurchaseManager
{
    static UM_InAppClient client = new UM_InAppClient();
    static readonly List<UM_InAppProduct> products = new List<UM_InAppProduct>();
    internal static readonly HashSet<string> owned = new HashSet<string>();
    internal static readonly HashSet<string> nextPurchasePaid = new HashSet<string>();

    public static UM_InAppClient Client { get { return client; } }

    /// <summary>The products known so far (asked for by id, purchased or marked owned).</summary>
    public static List<UM_InAppProduct> InAppProducts { get { return products; } }

    public static UM_InAppProduct GetProductById(string id)
    {
        UM_InAppProduct p = products.Find(x => x.id == id);
        if (p == null)
        {
            p = new UM_InAppProduct(id);
            products.Add(p);
        }
        return p;
    }

    /// <summary>Test-side only: the next purchase of this product is answered as paid.</summary>
    public static void MarkNextPurchasePaid(string productId)
    {
        GetProductById(productId);
        nextPurchasePaid.Add(productId);
    }

    /// <summary>Test-side only: the store reports this product as already owned.</summary>
    public static void MarkOwned(string productId)
    {
        GetProductById(productId);
        owned.Add(productId);
    }

    [System.Runtime.CompilerServices.ModuleInitializer]
    internal static void Init()
    {
        EngineHooks.Reset += () =>
        {
            client = new UM_InAppClient();
            products.Clear();
            owned.Clear();
            nextPurchasePaid.Clear();
        };
    }
}

public class UM_InAppClient
{
    public event Action<UM_PurchaseResult> OnPurchaseFinished;
    public event Action<UM_BillingConnectionResult> OnServiceConnected;

    public bool IsConnected { get; private set; }

    public void Connect()
    {
        Debug.Log("Billing: connecting");
        // The connection here always succeeds, one frame later, while the real client connects to
        // the platform store and can report a failed UM_BillingConnectionResult.
        StandIns.NextFrame.Run(() =>
        {
            IsConnected = true;
            Debug.Log("Billing: connected");
            OnServiceConnected?.Invoke(new UM_BillingConnectionResult(true));
        });
    }

    public void Purchase(string productId)
    {
        Debug.Log("Billing: purchase " + productId);
        UM_InAppProduct product = UM_InAppPurchaseManager.GetProductById(productId);
        StandIns.NextFrame.Run(() =>
        {
            UM_PurchaseResult result;
            if (UM_InAppPurchaseManager.nextPurchasePaid.Remove(productId))
            {
                UM_InAppPurchaseManager.owned.Add(productId);
                result = new UM_PurchaseResult(true, 0, product);
            }
            else if (UM_InAppPurchaseManager.owned.Contains(productId))
                result = new UM_PurchaseResult(false, UM_PurchaseResult.ItemAlreadyOwned, product);
            else
                result = new UM_PurchaseResult(false, UM_PurchaseResult.UserCanceled, product);
            Debug.Log("Billing: purchase of " + productId + " answered, paid: " + result.isSuccess + ", code " + result.ResponceCode);
            OnPurchaseFinished?.Invoke(result);
        });
    }

    public bool IsProductPurchased(string productId)
    {
        return UM_InAppPurchaseManager.owned.Contains(productId);
    }

    public bool IsProductPurchased(UM_InAppProduct product)
    {
        return product != null && IsProductPurchased(product.id);
    }
}

public class UM_InAppProduct
{
    public string id;
    /// <summary>
    /// Every product here starts with the same fixed price and currency, whereas in the real
    /// library these come from the store's product data.
    /// </summary>
    public string LocalizedPrice = "0.99 $";
    public string CurrencyCode = "USD";
    public float ActualPriceValue = 0.99f;

    public UM_InAppProduct(string id) { this.id = id; }
}

public class UM_PurchaseResult
{
    internal const int UserCanceled = 1;
    internal const int ItemAlreadyOwned = 7;

    public bool isSuccess;
    public int ResponceCode;
    public UM_InAppProduct product;

    public UM_PurchaseResult(bool isSuccess, int responceCode, UM_InAppProduct product)
    {
        this.isSuccess = isSuccess;
        ResponceCode = responceCode;
        this.product = product;
    }
}

public class UM_BillingConnectionResult
{
    public bool isSuccess;

    public UM_BillingConnectionResult(bool isSuccess) { this.isSuccess = isSuccess; }
}
