// In-app purchases over the Unity IAP stand-in. The store never initialises here, so nothing is
// sold: no products, every purchase fails and billing counts as disabled.
using UnityEngine;
using UnityEngine.Purchasing;

namespace GamePurchasing
{
    public class IAPManager
    {
        /// <summary>True until the store has initialised, which it never does here.</summary>
        public bool billingDisabled => true;

        /// <summary>The store's product, or null: the store has none here.</summary>
        public Product GetProduct(string productIdentifier)
        {
            return null;
        }

        /// <summary>Starts a purchase; false when the store cannot sell the product, as always here.</summary>
        public bool PurchaseProduct(string productIdentifier)
        {
            Debug.Log("Purchase not possible: " + productIdentifier);
            return false;
        }

        /// <summary>No mail client here: the mail is logged.</summary>
        public void SendMail(string subject, string body, string system, string ok, string cancel, string send)
        {
            Debug.Log("Mail: " + subject + "\n" + body + "\n" + system);
        }
    }
}
