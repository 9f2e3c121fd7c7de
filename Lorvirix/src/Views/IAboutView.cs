namespace Lorvirix.Views
{
    /// <summary>
    /// Represents the view to show the application's about information.
    /// </summary>
    public interface IAboutView : IProductView
    {
        /// <summary>
        /// Shows the view..
        /// </summary>
        void ShowView();
    }
}
