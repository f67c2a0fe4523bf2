// Stand-in for Unity IAP's product types: plain holders. The store itself is the game's IAPManager.
namespace UnityEngine.Purchasing
{
public enum ProductType { NonConsumable = 1 }

public class ProductMetadata
{
    public string localizedPriceString { get; set; }
}

public class Product
{
    public ProductMetadata metadata { get; set; } = new ProductMetadata();
}
}
