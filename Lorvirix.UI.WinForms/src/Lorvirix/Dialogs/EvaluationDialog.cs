/*
 * Shows the evaluation splash view for a product. It can take a complete ProductInfo, shown
 * unowned or modal to an owner window, or it can start from the Product a new view already holds
 * and override only the optional values that are supplied.
 */
namespace Lorvirix.Dialogs
{
    #region Using Directives

    using System.Windows.Forms;

    #endregion

    /// <summary>
    /// EvaluationDialog - View
    /// </summary>
    public static class EvaluationDialog
    {
        /// <summary>
        /// Show Evaluation Dialog
        /// </summary>
        /// <param name="product">ProductInfo</param>
        public static void Show(ProductInfo product)
        {
            Guard.DenyNull(product, nameof(product));

            var dialog = new ProductSplashView
                             {
                                 Product = product
                             };

            dialog.ShowView();
        }

        /// <summary>
        /// Show Evaluation Dialog
        /// </summary>
        /// <param name="product">ProductInfo</param>
        /// <param name="owner">IWin32Window</param>
        public static void Show(ProductInfo product, IWin32Window owner)
        {
            Guard.DenyNull(product, nameof(product));

            var dialog = new ProductSplashView
                             {
                                 Product = product
                             };

            // With an owner, the view is shown modally through ShowModal, not through ShowView as
            // in the other overloads.
            dialog.ShowModal(owner);
        }

        /// <summary>
        /// Show Evaluation Dialog
        /// </summary>
        /// <param name="productLicense">ILicense</param>
        /// <param name="productName">string</param>
        /// <param name="productIcon">object</param>
        /// <param name="productRetailer">ProductRetailer</param>
        /// <param name="productVersion">System.Version</param>
        public static void Show(ILicense productLicense = null, string productName = null, object productIcon = null, ProductRetailer? productRetailer = null, System.Version productVersion = null)
        {
            var dialog = new ProductSplashView();
            var product = dialog.Product;
            // Each value falls back to the view's existing one when null; unlike the about dialog,
            // this overload has no partner value to set.
            product.License = productLicense ?? product.License;
            // A name that TrimToNull reduces to null keeps the view's default name.
            product.Name = productName.TrimToNull() ?? product.Name;
            product.Icon = productIcon ?? product.Icon;
            product.Retailer = productRetailer ?? product.Retailer;
            product.Version = productVersion ?? product.Version;

            dialog.ShowView();
        }

    }
}
