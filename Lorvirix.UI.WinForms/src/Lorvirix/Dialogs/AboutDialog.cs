/*
 * Shows the about form for a product. The first two overloads take a complete ProductInfo and show
 * the form either unowned or owned by a given window. The last overload starts from the Product
 * the new form already holds and overrides only the values that are supplied.
 */
namespace Lorvirix.Dialogs
{
    #region Using Directives

    using System.Windows.Forms;

    #endregion

    /// <summary>
    /// AboutDialog - View
    /// </summary>
    public static class AboutDialog
    {
        /// <summary>
        /// Show About Dialog
        /// </summary>
        /// <param name="product">ProductInfo</param>
        public static void Show(ProductInfo product)
        {
            Guard.DenyNull(product, nameof(product));

            var dialog = new AboutProductForm
                                  {
                                      Product = product
                                  };

            // With no owner given, the form is shown through ShowView rather than as an owned
            // dialog.
            dialog.ShowView();
        }

        /// <summary>
        /// Show About Dialog
        /// </summary>
        /// <param name="product">ProductInfo</param>
        /// <param name="owner">IWin32Window</param>
        public static void Show(ProductInfo product, IWin32Window owner)
        {
            Guard.DenyNull(product, nameof(product));

            var dialog = new AboutProductForm
                                  {
                                      Product = product
                                  };

            // The caller's window becomes the owner of the dialog.
            dialog.ShowOwnedDialog(owner);
        }

        /// <summary>
        /// Show About Dialog
        /// </summary>
        /// <param name="productLicense">ILicense</param>
        /// <param name="productName">string</param>
        /// <param name="productIcon">object</param>
        /// <param name="productRetailer">ProductRetailer</param>
        /// <param name="productVersion">System.Version</param>
        /// <param name="productPartner">string</param>
        public static void Show(ILicense productLicense = null, string productName = null, object productIcon = null, ProductRetailer? productRetailer = null, System.Version productVersion = null, string productPartner = null)
        {
            var dialog = new AboutProductForm();
            var product = dialog.Product;
            product.License = productLicense ?? product.License;
            // A name that TrimToNull reduces to null keeps the form's default name.
            product.Name = productName.TrimToNull() ?? product.Name;
            product.Icon = productIcon ?? product.Icon;
            // Unlike the other values, the partner does not fall back to the form's default; a
            // missing or blank partner becomes an empty string.
            product.Partner = productPartner.TrimToNull() ?? string.Empty;
            product.Retailer = productRetailer ?? product.Retailer;
            product.Version = productVersion ?? product.Version;

            dialog.ShowView();
        }

    }
}
