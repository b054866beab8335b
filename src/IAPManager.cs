/*
 * Wraps the UM_InAppPurchaseManager billing client so the game can buy numbered card packs and
 * other store items. A single IAPManager in the scene connects on Start. Static methods reach it
 * through the lazily found Instance and reconnect it first if the client is offline. Each purchase
 * request subscribes a one-shot handler to OnPurchaseFinished, starts the purchase, and reports
 * the outcome through a bool callback. If CheckPurchases was called earlier, the connection
 * handler passes the numbers of card packs already owned to CharacterBank.DoublePurchase.
 */
using System;
using UnityEngine;
using System.Text.RegularExpressions;

public class IAPManager : MonoBehaviour
{
    public static bool isOnline
    {
        get { return UM_InAppPurchaseManager.Client.IsConnected; }
    }

    /// <summary>
    /// Read only in UM_IAPInitialized, so setting it has an effect only before the service reports
    /// a connection.
    /// </summary>
    static bool checkPurchases = false;
    public static void CheckPurchases()
    {
        checkPurchases = true;
    }

    public string localCurrency = "$";
    public string[] localPrices;

    string defaultPriceAndCurrency = "0.11 $";

    static IAPManager _instance;
    public static IAPManager Instance
    {
        get
        {
            // The instance is looked up once and then cached; while no IAPManager exists in the
            // scene, every call searches again and returns null.
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(IAPManager)) as IAPManager;
            }

            return _instance;
        }
    }

    public string GetPriceAndCurrencyItem (string item)
    {
        UM_InAppProduct p = UM_InAppPurchaseManager.GetProductById(item);
        if (p != null)
        {
            return p.LocalizedPrice;
        }

        return defaultPriceAndCurrency;
    }
    /// <summary>
    /// Falls back from the store's localized price to the local table, then to the fixed default.
    /// </summary>
    public string GetPriceAndCurrency(int characterClass)
    {
        UM_InAppProduct p = GetProduct(characterClass);
        if(p != null)
        {
            return p.LocalizedPrice;
        }

        // With localPrices {"0.99", "1.99"}, class 1 gives "1.99 $" and class 2 falls through to
        // the default.
        if (localPrices.Length > characterClass)
        {
            return localPrices[characterClass] + " " + "$";
        }

        return defaultPriceAndCurrency;
    }

    void Start()
    {
        Connect();
    }

    void Connect()
    {
        UM_InAppPurchaseManager.Client.OnServiceConnected += UM_IAPInitialized;
        UM_InAppPurchaseManager.Client.Connect();
    }

    void UM_IAPInitialized (UM_BillingConnectionResult result)
    {
        // Each call to Connect adds this handler again, so it removes itself on the first result
        // to avoid running once per reconnect.
        UM_InAppPurchaseManager.Client.OnServiceConnected -= UM_IAPInitialized;
        Debug.Log("IAP: um_iap initialized: " + result.isSuccess);

        if (checkPurchases)
        {
            // Matches ids like cardpack_0 or cardpack_12: the regex allows only digits after the
            // prefix and no leading zero.
            Regex packIdRegex = new Regex(@"^cardpack_([1-9][0-9]*|0)$");

            foreach (var node in UM_InAppPurchaseManager.InAppProducts)
            {
                if (packIdRegex.IsMatch(node.id))
                {
                    // "cardpack_" is 9 characters long, so "cardpack_12" yields "12" and then 12.
                    int number = int.Parse(node.id.Substring(9));
                    if (UM_InAppPurchaseManager.Client.IsProductPurchased(node))
                    {
                        CharacterBank.Instance.DoublePurchase(number);
                    }
                }
            }
        }

    }

    public static bool IsClassPurchased (int whichClass)
    {
        return UM_InAppPurchaseManager.Client.IsProductPurchased(GetPackId(whichClass));
    }

    public static void RequestClassPurchase (int whichClass, System.Action<bool> callback)
    {
        if (!isOnline)
        {
            // Connect only starts a connection; the purchase below is requested without waiting
            // for it.
            Instance.Connect();
        }

        // When this flag is set, the caller gets true at once and the store is never contacted.
        if(CHEATER.IAPOVERRIDE)
        {
            Debug.Log("CHEATER.IAPOVERRIDE TRUE ");
            callback(true);
            return;
        }

        Debug.Log("IAP: attempt to purchase the class " + whichClass);
        // The handler is first set to null so the delegate body can refer to itself when it
        // unsubscribes.
        System.Action<UM_PurchaseResult> successCallback = null;
        successCallback = delegate (UM_PurchaseResult result)
        {
            Debug.Log("IAP: response code: " + result.ResponceCode);
            // It unsubscribes on the first finished purchase it receives, whichever product that
            // was.
            UM_InAppPurchaseManager.Client.OnPurchaseFinished -= successCallback;

            if (result.isSuccess)
            {
                Debug.Log("IAP: purchase succeded");

                if (callback != null)
                {
                    AnalyticsManager.Instance.IAPEvent(result.product.CurrencyCode, (decimal)result.product.ActualPriceValue, "character_class_" + whichClass);
                    
                    callback(true);
                }
            } 
            else if (result.ResponceCode == 7)
            {
                // Response code 7 is not counted as a success, but the class is still passed to
                // CharacterBank before the callback gets false.
                Debug.Log("IAP: already purchased, Calling CharacterBank.Instance.DoublePurchase.");
                CharacterBank.Instance.DoublePurchase(whichClass);

                callback(false);
            }
            else
            {
                Debug.Log("IAP: Canceled purchase");
                callback(false);
            }
        };

            UM_InAppPurchaseManager.Client.OnPurchaseFinished += successCallback;
            UM_InAppPurchaseManager.Client.Purchase(GetPackId(whichClass));
    }


    public static void RequestItemPurchase(string whichItem, System.Action<bool> callback)
    {
        if (!isOnline)
        {
            Instance.Connect();
        }

        if (CHEATER.IAPOVERRIDE)
        {
            Debug.Log("CHEATER.IAPOVERRIDE TRUE ");
            callback(true);
            return;
        }

        Debug.Log("IAP: attempt to purchase item " + whichItem);
        System.Action<UM_PurchaseResult> successCallback = null;
        successCallback = delegate (UM_PurchaseResult result)
        {
            Debug.Log("IAP: response code: " + result.ResponceCode);
            UM_InAppPurchaseManager.Client.OnPurchaseFinished -= successCallback;

            if (result.isSuccess)
            {
                Debug.Log("IAP: purchase succeded");

                if (callback != null)
                {
                    // Every item purchase is reported to analytics under the same label, whichever
                    // item was bought.
                    AnalyticsManager.Instance.IAPEvent(result.product.CurrencyCode, (decimal)result.product.ActualPriceValue, "item_coindrop");

                    callback(true);
                }
            }
            else if (result.ResponceCode == 7)
            {
                callback(false);
                Debug.Log("IAP: already purchased, CONSUMABLES????");
            }
            else
            {
                callback(false);
                Debug.Log("IAP: Canceled purchase");
            }
        };

            UM_InAppPurchaseManager.Client.OnPurchaseFinished += successCallback;
            UM_InAppPurchaseManager.Client.Purchase(whichItem);
    }

    static string GetPackId(int whichClass)
    {
        // Gives the store id that GetProduct, IsClassPurchased and the startup scan all rely on,
        // e.g. class 3 maps to "cardpack_3".
        return "cardpack_" + whichClass;
    }

    UM_InAppProduct GetProduct (int whichClass)
    {
        return UM_InAppPurchaseManager.GetProductById(GetPackId(whichClass));
    }
}
