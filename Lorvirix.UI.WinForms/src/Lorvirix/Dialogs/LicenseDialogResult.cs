namespace Lorvirix.Dialogs
{
    /// <summary>
    /// The result of <see cref="LicenseDialog.Show(ProductInfo)"/>: OK after a successful activation, else Cancel.
    /// </summary>
    public enum LicenseDialogResult
    {
        OK,
        Cancel
    }
}
