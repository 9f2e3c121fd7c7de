namespace Lorvirix
{
    /// <summary>
    /// The retailer a product is sold by.
    /// </summary>
    public enum ProductRetailer
    {
        Lorvirix = 0,
        LorvirixWerk = 1
    }
}
