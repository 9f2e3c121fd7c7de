/*
 * Shows the license form for a product and turns its boolean outcome into a LicenseDialogResult.
 * It can take a complete ProductInfo, shown unowned or modal to an owner window, or it can start
 * from the Product a new form already holds and override only the optional values that are
 * supplied. Every overload maps the outcome the same way.
 */
namespace Lorvirix.Dialogs
{
    #region Using Directives

    using System.Windows.Forms;

    #endregion

    /// <summary>
    /// LicenseDialog - View
    /// </summary>
    public static class LicenseDialog
    {
        /// <summary>
        /// Show License Dialog
        /// </summary>
        /// <param name="product">ProductInfo</param>
        /// <returns>LicenseDialogResult</returns>
        public static LicenseDialogResult Show(ProductInfo product)
        {
            Guard.DenyNull(product, nameof(product));

            // The global:: prefix names a LicenseDialog form in the global namespace, not this
            // static class with the same name.
            var dialog = new global::LicenseDialog
                             {
                                 Product = product
                             };

            var result = dialog.ShowView();
            // A true result from ShowView maps to OK; false maps to Cancel.
            return result ? LicenseDialogResult.OK : LicenseDialogResult.Cancel;
        }

        /// <summary>
        /// Show License Dialog
        /// </summary>
        /// <param name="product">ProductInfo</param>
        /// <param name="owner">IWin32Window</param>
        /// <returns>LicenseDialogResult</returns>
        public static LicenseDialogResult Show(ProductInfo product, IWin32Window owner)
        {
            Guard.DenyNull(product, nameof(product));

            var dialog = new global::LicenseDialog
                             {
                                 Product = product
                             };

            // The form is shown modally to the owner, and its result is mapped the same way: true
            // is OK, false is Cancel.
            var result = dialog.ShowModal(owner);
            return result ? LicenseDialogResult.OK : LicenseDialogResult.Cancel;
        }

        /// <summary>
        /// Show License Dialog
        /// </summary>
        /// <param name="productLicense">ILicense</param>
        /// <param name="productName">string</param>
        /// <param name="productIcon">object</param>
        /// <param name="productRetailer">ProductRetailer</param>
        /// <param name="productVersion">System.Version</param>
        /// <returns>LicenseDialogResult</returns>
        public static LicenseDialogResult Show(ILicense productLicense = null, string productName = null, object productIcon = null, ProductRetailer? productRetailer = null, System.Version productVersion = null)
        {
            var dialog = new global::LicenseDialog();
            var product = dialog.Product;
            // A null argument keeps the form's existing value.
            product.License = productLicense ?? product.License;
            // A name that TrimToNull reduces to null keeps the form's default name.
            product.Name = productName.TrimToNull() ?? product.Name;
            product.Icon = productIcon ?? product.Icon;
            product.Retailer = productRetailer ?? product.Retailer;
            product.Version = productVersion ?? product.Version;

            var result = dialog.ShowView();
            return result ? LicenseDialogResult.OK : LicenseDialogResult.Cancel;
        }

    }
}
