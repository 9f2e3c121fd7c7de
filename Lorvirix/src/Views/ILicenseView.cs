namespace Lorvirix.Views
{
    /// <summary>
    /// Represents the view to edit the license information.
    /// </summary>
    public interface ILicenseView : IProductView
    {
        /// <summary>
        /// Shows the view.
        /// </summary>
        /// <returns><c>true</c> if the insert was correctly</returns>
        bool ShowView();
    }
}
