// In-app purchases over the Unity IAP stand-in. The store never initialises here, so nothing is
// sold: no products, every purchase fails and billing counts as disabled.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

namespace GamePurchasing
{
public class IAPManager
{
    readonly Dictionary<string, Product> _products = new Dictionary<string, Product>();

    /// <summary>True until the store has initialised.</summary>
    public bool billingDisabled { get { return _products.Count == 0; } }

    public Product GetProduct(string productIdentifier)
    {
        return productIdentifier != null && _products.TryGetValue(productIdentifier, out var p) ? p : null;
    }

    /// <summary>Starts a purchase; false when the store cannot sell the product.</summary>
    public bool PurchaseProduct(string productIdentifier)
    {
        if (GetProduct(productIdentifier) == null)
        {
            Debug.Log("Purchase not possible: " + productIdentifier);
            return false;
        }
        return true;
    }

    /// <summary>No mail client here: the mail is logged.</summary>
    public void SendMail(string subject, string body, string system, string ok, string cancel, string send)
    {
        Debug.Log("Mail: " + subject + "\n" + body + "\n" + system);
    }
}
}
