namespace Lorvirix.Views
{
    /// <summary>
    /// Represents an view which holds product information.
    /// </summary>
    public interface IProductView
    {
        /// <summary>
        /// Gets or sets the product info for the license view.
        /// </summary>
        ProductInfo Product
        {
            // The implementing view shows whatever ProductInfo was last assigned here. This
            // contract sets no rule about null.
            get;
            set;
        }
    }
}
