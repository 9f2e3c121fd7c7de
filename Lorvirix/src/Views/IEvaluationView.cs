namespace Lorvirix.Views
{
    /// <summary>
    /// Represents the view which is shown in an evaluation case.
    /// </summary>
    public interface IEvaluationView : IProductView
    {
        /// <summary>
        /// Shows the view.
        /// </summary>
        void ShowView();
    }
}
